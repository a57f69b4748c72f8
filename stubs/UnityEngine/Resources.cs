// Stand-in for UnityEngine.Resources, part of a plain stand-in for the Unity engine: the assets a
// Unity project keeps in its Resources folders are put here by the host with Add.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            return assets.TryGetValue(path, out asset) ? asset as T : null;
        }

        /// <summary>
        /// The stand-in's own call: keeps an asset under that path. A GameObject becomes a prefab
        /// and leaves the scene.
        /// </summary>
        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
            GameObject prefab = asset as GameObject;
            if (prefab != null)
            {
                foreach (GameObject part in prefab.hierarchy())
                {
                    EngineLoop.scene.Remove(part);
                }
            }
        }
    }
}
