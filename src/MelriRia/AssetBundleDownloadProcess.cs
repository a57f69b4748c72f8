using System;
using System.Collections.Generic;

namespace MelriRia
{
    /// <summary>
    /// A bundle download under way: whoever waits for it adds its progress and completion
    /// callbacks and its holder key.
    /// </summary>
    public class AssetBundleDownloadProcess
    {
        public Action<string, float> reportProgress;
        public Action<string, AssetBundleManager.DownloadCompletionInfo> OnDownloadComplete;
        public List<string> HolderKeys = new List<string>();
        private string bundleName;

        public AssetBundleDownloadProcess(string bundleName)
        {
            this.bundleName = bundleName;
        }

        /// <summary>
        /// Kept for the loaded bundle's holder, which counts each key once.
        /// </summary>
        public void AddHolderKey(string holderKey)
        {
            HolderKeys.Add(holderKey);
        }

        public void reportSuccess(bool downloaded)
        {
            report(AssetBundleManager.DownloadCompletionResult.DownloadSucceeded, downloaded);
        }

        public void reportFailure(bool downloaded)
        {
            report(AssetBundleManager.DownloadCompletionResult.DownloadFailed, downloaded);
        }

        private void report(AssetBundleManager.DownloadCompletionResult result, bool downloaded)
        {
            AssetBundleManager.DownloadCompletionInfo info = new AssetBundleManager.DownloadCompletionInfo();
            info.bundleName = bundleName;
            info.result = result;
            info.localDownload = !downloaded;
            if (OnDownloadComplete != null)
            {
                OnDownloadComplete(bundleName, info);
            }
        }
    }
}
