namespace MelriRia
{
    /// <summary>
    /// An asset bundle the game knows; version 0 means the bundle ships with the game.
    /// </summary>
    public class AssetBundleConfiguration
    {
        public string name;
        public bool preload;
        public int version;

        public int getVersion()
        {
            return version;
        }
    }
}
