using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

namespace MelriRia
{
    public class AssetBundleManager : MonoBehaviour
    {
        readonly string DEFAULT_KEY = "DEFAULT";
        public class AssetBundleHolder
        {
            List<string> HolderKeys = new List<string>();
            AssetBundle _bundle;
            public AssetBundleHolder(AssetBundle assetBundle, string holderKey)
            {
                AddHolderKey(holderKey);
                bundle = assetBundle;
            }
            public AssetBundle bundle {
		get { return _bundle; }
		private set { _bundle = value; }
	}
            public int HolderCount
            {
                get
                {
                    return HolderKeys.Count;
                }
            }
            public void AddHolderKey(string holderKey)
            {
                if (!HolderKeys.Contains(holderKey))
                    HolderKeys.Add(holderKey);
            }
            public void RemoveHolderKey(string holderKey)
            {
                HolderKeys.Remove(holderKey);
#if UNITY_EDITOR
                Debug.LogError("ASSETBUNDLE: " + bundle.name + "  remove keys: " + holderKey + " num status: " + HolderKeys.Count);
#endif
            }
        }
        static AssetBundleManager SINGLETON;
        public static bool wasDestroyed = false;
        Dictionary<string, AssetBundleDownloadProcess> DownloadProcesses = new Dictionary<string, AssetBundleDownloadProcess>();
        public Dictionary<string, AssetBundleHolder> loadedAssetBundles = new Dictionary<string, AssetBundleHolder>();
        public static AssetBundleManager instance
        {
            get
            {
                if (SINGLETON == null && !wasDestroyed)
                {
                    SINGLETON = AssetBundleManager.Create();
                }
                return SINGLETON;
            }
        }

        static AssetBundleManager Create()
        {
            GameObject go = new GameObject("AssetBundleManager");
            AssetBundleManager assetBundleManager = go.AddComponent<AssetBundleManager>();
            return assetBundleManager;
        }
        void OnDestroy()
        {
            wasDestroyed = true;
        }

        IPlayer player;
        public void SetPlayer(IPlayer player)
        {
            this.player = player;
        }
        public bool isStagesAssetBundleLoaded(StageRequirements requirements)
        {
            return isAssetBundlesLoaded(requirements.getRequiredAssetBundles());
        }

        List<AssetBundleConfiguration> preloadBundle;

        private bool isAssetBundlesLoaded(List<string> assetBundles)
        {
            foreach (var assetBundleName in assetBundles)
            {
                if (isAssetBundleLoaded(assetBundleName) == false)
                    return false;
            }
            return true;
        }
        // Use this for initialization
        void Start()
        {
            StartCoroutine(StartPreload());
        }

        IEnumerator StartPreload()
        {
            yield return new WaitForSeconds(1);
            preloadBundle = GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS.FindAll(a => { return a.preload; });
            if (0 < preloadBundle.Count)
            {
                AssetBundleConfiguration preloadInformation = preloadBundle[0];
                PreloadBundle(preloadInformation.name);
            }
        }

        void PreloadBundle(string preloadBundleName)
        {
            var PRELOAD_KEY = "PRELOAD";
            Action<string, float> reportProgress = (bundleName, progress) =>
            {
            };
            DownloadAssetBundle(preloadBundleName, PRELOAD_KEY, reportProgress, (bundleName, info) =>
            {
                UnloadAssetBundle(bundleName, PRELOAD_KEY);
                OnComplete();
            });
        }

        void OnComplete()
        {
            if (0 < preloadBundle.Count)
                preloadBundle.RemoveAt(0);
            if (0 < preloadBundle.Count)
            {
                AssetBundleConfiguration preloadInformation = preloadBundle[0];
                PreloadBundle(preloadInformation.name);
            }
        }

        public event Action<string, float> onDownloadProgressChange;
        public event Action<string, DownloadCompletionInfo> onDownloadCompleted;

        public enum DownloadCompletionResult
        {
            DownloadSucceeded = 0,
            DownloadFailed = 1,
        }

        public struct DownloadCompletionInfo
        {
            public string bundleName;
            public string stageName;
            public bool localDownload;
            public DownloadCompletionResult result;
        }

        #region public Download Functions -- UNITY ONLY
        public bool isAssetBundleLoaded(string bundleName)
        {
            var config = getAssetBundleConfigurations(bundleName);
            if (0 < config.getVersion())
            {
                if (loadedAssetBundles.ContainsKey(bundleName) == false)
                    return false;
            }
            return true;
        }

        public AssetBundleConfiguration getAssetBundleConfigurations(string bundleName)
        {
            foreach (var entry in GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS)
            {
                if (entry.name == bundleName)
                    return entry;
            }
            return null;
        }

        public bool needToDownloadStage(StageRequirements requirement)
        {
            foreach (string assetBundleName in requirement.getRequiredAssetBundles())
            {
                if (needToDownloadAssetBundle(assetBundleName))
                    return true;
            }
            return false;
        }

        public bool needToDownloadAssetBundle(string assetBundleName)
        {
            AssetBundleConfiguration config = getAssetBundleConfigurations(assetBundleName);
            if (config.getVersion() == 0)
                return false;
            int storedVersion = 0;
            if (PlayerPreferencesWriter.HasKey(assetBundleName + "_VERSION"))
                storedVersion = PlayerPreferencesWriter.GetInt(assetBundleName + "_VERSION");
            bool needsDownload = !Caching.IsVersionCached(assetBundleName + "_BUNDLE", config.getVersion()) || (storedVersion != config.getVersion());
            return needsDownload;
        }

        public void DownloadAssetBundlesForStage(StageRequirements requirements)
        {
            startDownloadForBundleInStage(requirements, 0, !needToDownloadStage(requirements), null);
        }

        public void DownloadAssetBundlesForStage(StageRequirements requirements, Action<string, DownloadCompletionInfo> OnComplete)
        {
            startDownloadForBundleInStage(requirements, 0, !needToDownloadStage(requirements), OnComplete);
        }

        void startDownloadForBundleInStage(StageRequirements requirements, int bundleIndex, bool isLocalDownload, Action<string, DownloadCompletionInfo> OnComplete)
        {
            if (bundleIndex < requirements.getRequiredAssetBundles().Count)
            {
                string currentDownloadingBundleName = requirements.getRequiredAssetBundles()[bundleIndex];
                Action<string, float> reportDurationProgress = (bundleName, progress) =>
                {
                    int allAssetBundlesCount = requirements.getRequiredAssetBundles().Count;
                    int currentProgressIndex = requirements.getRequiredAssetBundles().IndexOf(bundleName);
                    float durationProgress = (currentProgressIndex / (float)allAssetBundlesCount + progress / allAssetBundlesCount);
                    if (onDownloadProgressChange != null)
                        onDownloadProgressChange(requirements.stageName, durationProgress);
                };
                DownloadAssetBundle(currentDownloadingBundleName, DEFAULT_KEY, reportDurationProgress, (bundleName, info) =>
                {
                    if (info.result == DownloadCompletionResult.DownloadFailed)
                    {
                        info.stageName = requirements.stageName;
                        if (onDownloadCompleted != null)
                            onDownloadCompleted(requirements.stageName, info);
                        if (OnComplete != null)
                            OnComplete(requirements.stageName, info);
                        return;
                    }
                    int nextBundleIndex = requirements.getRequiredAssetBundles().IndexOf(bundleName) + 1;
                    startDownloadForBundleInStage(requirements, nextBundleIndex, isLocalDownload && info.localDownload, OnComplete);
                });
            }
            else
            {
                DownloadCompletionInfo info = new DownloadCompletionInfo();
                info.stageName = requirements.stageName;
                info.result = DownloadCompletionResult.DownloadSucceeded;
                info.localDownload = isLocalDownload;
                if (onDownloadCompleted != null)
                    onDownloadCompleted(requirements.stageName, info);
                if (OnComplete != null)
                    OnComplete(requirements.stageName, info);
            }
        }
        public void DownloadAssetBundle(string bundleName, Action<float> onProgress, Action onDownloadComplete, Action onDownloadFailed)
        {
            DownloadAssetBundle(bundleName, DEFAULT_KEY, onProgress, onDownloadComplete, onDownloadFailed);
        }
        public void DownloadAssetBundle(string bundleName, string HolderKey, Action<float> onProgress, Action onDownloadComplete, Action onDownloadFailed)
        {
            DownloadAssetBundle(bundleName, HolderKey, (downloadedBundleName, progress) =>
            {
                if (onProgress != null)
                    onProgress(progress);
            }, (downloadedBundleName, completionInfo) =>
            {
                if (downloadedBundleName == bundleName)
                {
                    if (completionInfo.result == DownloadCompletionResult.DownloadSucceeded)
                    {
                        onDownloadComplete();
                    }
                    else
                    {
                        onDownloadFailed();
                    }
                }
            });
        }

        void DownloadAssetBundle(string bundleName, string HolderKey, Action<string, float> reportProgress, Action<string, DownloadCompletionInfo> OnComplete)
        {
            if (isAssetBundleCurrentlyLoading(bundleName))
            {
                LogManager.sharedManager.Log("DOWNLOADING DEBUG: Bundle is currently downloading");
                var currentProcess = DownloadProcesses[bundleName];
                currentProcess.AddHolderKey(HolderKey);
                currentProcess.reportProgress += reportProgress;
                currentProcess.OnDownloadComplete += OnComplete;
                return;
            }
            if (isAssetBundleLoaded(bundleName))
            {
                LogManager.sharedManager.Log("DOWNLOADING DEBUG: bundle is already loaded");
                reportProgress(bundleName, 1.0f);
                DownloadCompletionInfo info = new DownloadCompletionInfo();
                info.result = DownloadCompletionResult.DownloadSucceeded;
                info.bundleName = bundleName;
                info.localDownload = true;
                OnComplete(bundleName, info);
                return;
            }

            var assetBundleConfiguration = getAssetBundleConfigurations(bundleName);
            bool needsDownload = needToDownloadAssetBundle(bundleName);

            AssetBundleDownloadProcess downloadProcess = new AssetBundleDownloadProcess(bundleName);
            downloadProcess.reportProgress += reportProgress;
            downloadProcess.OnDownloadComplete += OnComplete;
            DownloadProcesses.Add(bundleName, downloadProcess);
            if (needsDownload)
            {
                if (assetBundleConfiguration.name == bundleName)
                {
                    if (assetBundleConfiguration.getVersion() != 0)
                    {
                        Dictionary<string, string> parameters = new Dictionary<string, string>() { { "assetbundle_name", bundleName } };
                        ServerRequest registerServerRequest = Reporter.getStandardServerRequestWithParameters(player, parameters);
                        registerServerRequest.addField("assetbundle_version", assetBundleConfiguration.getVersion());
                        registerServerRequest.sendRequest("stages/artwork_url", (www) =>
                        {
                            JSONObject root = new JSONObject(www.text);
                            if (root)
                            {
                                string url = root.GetField("url").str;
                                LogManager.sharedManager.Log("DOWNLOADING DEBUG: Loading AssetBundle from URL for version specific: \n" + url);
                                RemovePreviousAssetBundleVersions(bundleName + "_BUNDLE", assetBundleConfiguration.getVersion());
                                StartCoroutine(loadAssetBundle(url, bundleName, HolderKey, assetBundleConfiguration.getVersion(), false));
                            }
                            else
                            {
                                DownloadProcesses[bundleName].reportFailure(false);
                                DownloadProcesses.Remove(bundleName);
                            }
                        }, (www) =>
                        {
                            DownloadProcesses[bundleName].reportFailure(false);
                            DownloadProcesses.Remove(bundleName);
                        });
                    }
                }
            }
            else
            {
                StartCoroutine(loadAssetBundle(bundleName + "_BUNDLE", bundleName, HolderKey, assetBundleConfiguration.getVersion(), true));
            }
        }
        #endregion

        #region load bundle
        public void unloadOldStageAndKeepNewStage(StageRequirements oldStageRequirements, StageRequirements newStageRequirement)
        {
            foreach (string refreshAssetBundle in oldStageRequirements.getRequiredAssetBundles())
            {
                bool found = newStageRequirement.getRequiredAssetBundles().Contains(refreshAssetBundle);
                if (found == false)
                    UnloadAssetBundle(refreshAssetBundle);
            }
        }
        public void UnloadAssetBundle(string bundleName, string HolderKey = "DEFAULT")
        {
            if (loadedAssetBundles.ContainsKey(bundleName))
            {
                var holder = loadedAssetBundles[bundleName];
                holder.RemoveHolderKey(HolderKey);
                if (holder.HolderCount == 0)
                {
                    holder.bundle.Unload(true);
                    loadedAssetBundles.Remove(bundleName);
                }
            }
        }

        IEnumerator loadAssetBundle(String url, string bundleName, string holderKey, int version, bool localDownload)
        {
            uint crc = 0;
            
            if(Caching.IsVersionCached(url, version))
            {
                RemoveAssetBundleFromCache(url, version);
            }

            WWW www = WWW.LoadFromCacheOrDownload(url, version, crc);
            #if UNITY_EDITOR
            string report = "DOWNLOADING DEBUG: load bundle from: " + www.url + "\n cache complete: ";
            if (www.progress == 1.000000191461493f)
                report += true;
            else
                report += "(!!)" + false;
            LogManager.sharedManager.Log(report);

            #endif

            while (!www.isDone)
            {
                Action<string, float> reportProgress = DownloadProcesses[bundleName].reportProgress;
                if (reportProgress != null)
                    reportProgress(bundleName, www.progress);
                yield return null;
            }

            if (!string.IsNullOrEmpty(www.error))
            {
                #if UNITY_EDITOR
                Debug.LogError("ERROR DOWNLOADING DEBUG: error getting assetbundle for: " + bundleName + " \n " + www.error);
                #endif
                LogManager.sharedManager.Log("DEBUG DOWNLOADING DEBUG: Reporting a asset bundle loading issue :(" + www.url + "):\n\n" + www.error, "DOWNLOADING DEBUG");
                DownloadProcesses[bundleName].reportFailure(false);
                DownloadProcesses.Remove(bundleName);
            }
            else
            {
                AssetBundle assetBundle = www.assetBundle;

                if (loadedAssetBundles.ContainsKey(bundleName))
                {
#if UNITY_EDITOR
                    Debug.LogError("DEBUG DOWNLOADING DEBUG error already loaded: " + bundleName + " from " + www.url);
#endif
                    assetBundle.Unload(true);
                }
                else
                {
                    AssetBundleHolder holder = new AssetBundleHolder(assetBundle, holderKey);
                    loadedAssetBundles.Add(bundleName, holder);
                    
                    AssetBundleDownloadProcess downloadProcess = DownloadProcesses[bundleName];
                    downloadProcess.HolderKeys.ForEach(holder.AddHolderKey);
                    DownloadProcesses.Remove(bundleName);
                    downloadProcess.reportSuccess(!localDownload);
                    PlayerPreferencesWriter.SetInt(bundleName + "_VERSION", version);
                    var assetsDebugString = "DOWNLOADING DEBUG: loaded assets from asset bundle: '" + assetBundle.name + "' ->";
					foreach (string containedAssetName in assetBundle.GetAllAssetNames())
                        assetsDebugString += "\n  " + containedAssetName;
                    assetsDebugString += "<-\n";
                    LogManager.sharedManager.Log(assetsDebugString);
                }
            }
            www.Dispose();
            yield return www;
        }
        void RemovePreviousAssetBundleVersions(String url, int version)
        {
            for (int i = 0; i < version; i++)
            {
                RemoveAssetBundleFromCache(url, i);
            }
        }
        void RemoveAssetBundleFromCache(String url, int version)
        {
            uint crc = 0;
            if (Caching.IsVersionCached(url, version))
            {
                WWW www = WWW.LoadFromCacheOrDownload(url, version, crc);
                www.Dispose();
            }
        }
        #endregion
        #region status related
        public bool isStageCurrentlyLoading(StageRequirements requirements)
        {
            var bundles = requirements.getRequiredAssetBundles();
            foreach (string assetBundle in bundles)
            {
                if (isAssetBundleCurrentlyLoading(assetBundle))
                    return true;
            }
            return false;
        }

        bool isAssetBundleCurrentlyLoading(string bundleName)
        {
            return DownloadProcesses.ContainsKey(bundleName);
        }
        #endregion
    }
}
