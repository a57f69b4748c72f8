using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Builds the requests the game sends to its server.
    /// </summary>
    public static class Reporter
    {
        /// <summary>
        /// A request on an object of its own, carrying the player's id and the parameters.
        /// </summary>
        public static ServerRequest getStandardServerRequestWithParameters(IPlayer player, Dictionary<string, string> parameters)
        {
            ServerRequest request = new GameObject("ServerRequest").AddComponent<ServerRequest>();
            request.addField("player_id", player.playerId);
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                request.addField(parameter.Key, parameter.Value);
            }
            return request;
        }
    }
}
