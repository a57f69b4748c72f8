/*
 * Passes integer preferences straight to Unity's PlayerPrefs. GetInt returns 0 for a missing key,
 * so callers check HasKey to tell a stored 0 from no value.
 */
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// The game's saved preferences, on PlayerPrefs.
    /// </summary>
    public static class PlayerPreferencesWriter
    {
        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }
    }
}
