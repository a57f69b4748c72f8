// Stand-in for UnityEngine.Caching, part of a plain stand-in for the Unity engine: downloaded asset
// bundles kept in memory for the run, keyed by the url's file name and the version.
using System.Collections.Concurrent;

namespace UnityEngine
{
    public static class Caching
    {
        private static readonly ConcurrentDictionary<string, byte[]> bundles = new ConcurrentDictionary<string, byte[]>();

        public static bool IsVersionCached(string url, int version)
        {
            return bundles.ContainsKey(key(url, version));
        }

        internal static byte[] get(string url, int version)
        {
            byte[] bytes;
            bundles.TryGetValue(key(url, version), out bytes);
            return bytes;
        }

        internal static void store(string url, int version, byte[] bytes)
        {
            bundles[key(url, version)] = bytes;
        }

        internal static string fileName(string url)
        {
            return url.Substring(url.LastIndexOf('/') + 1);
        }

        private static string key(string url, int version)
        {
            return fileName(url) + "#" + version;
        }
    }
}
