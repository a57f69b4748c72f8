using System.Collections.Generic;

namespace MelriRia
{
    /// <summary>
    /// The game's configuration: its server and the asset bundles it knows.
    /// </summary>
    public class GameConfig
    {
        public static GameConfig data = new GameConfig();

        public List<AssetBundleConfiguration> ASSET_BUNDLE_CONFIGURATIONS = new List<AssetBundleConfiguration>();
        /// <summary>
        /// Address of the game's server, ending in a slash.
        /// </summary>
        public string SERVER_URL = string.Empty;
    }
}
