/*
 * Exposes only a player's identifier, read-only to callers.
 */
namespace MelriRia
{
    public interface IPlayer
    {
        string playerId { get; }
    }
}
