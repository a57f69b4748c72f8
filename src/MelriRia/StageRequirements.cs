using System.Collections.Generic;

namespace MelriRia
{
    /// <summary>
    /// A stage and the asset bundles it needs.
    /// </summary>
    public class StageRequirements
    {
        public string stageName;
        public List<string> requiredAssetBundles = new List<string>();

        public List<string> getRequiredAssetBundles()
        {
            return requiredAssetBundles;
        }
    }
}
