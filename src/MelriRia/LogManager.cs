/*
 * One shared instance writes every message through Unity's Debug. The tagged overload prefixes the
 * tag, so Log("spin", "Reels") prints "Reels: spin".
 */
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Writes the game's log through Debug.
    /// </summary>
    public class LogManager
    {
        public static readonly LogManager sharedManager = new LogManager();

        public void Log(string message)
        {
            Debug.Log(message);
        }

        public void Log(string message, string tag)
        {
            Debug.Log(tag + ": " + message);
        }

        public void LogError(string message)
        {
            Debug.LogError(message);
        }
    }
}
