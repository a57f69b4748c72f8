// Stand-in for UnityEngine.AssetBundle, part of a plain stand-in for the Unity engine. Stand-in
// format: UTF-8 text, one asset name a line; it loads no assets.
using System;
using System.Text;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        private readonly string[] assetNames;

        internal AssetBundle(string name, byte[] bytes)
        {
            this.name = name;
            assetNames = Encoding.UTF8.GetString(bytes).Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }

        public string[] GetAllAssetNames()
        {
            return assetNames;
        }

        /// <summary>
        /// The stand-in holds no loaded assets, so there is nothing to free.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }
}
