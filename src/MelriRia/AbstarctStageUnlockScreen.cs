/*
 * Base class for the stage-unlock screen. Create always instantiates the StageUnlockedScreen
 * prefab through the resource manager, finds the concrete subclass on it and passes the stage
 * name, player and close callback to Construct. Subclasses also receive notices that a stage
 * download has started, how far it has progressed and that it has completed, each keyed by stage
 * name.
 */
using UnityEngine;
using System;

namespace MelriRia
{
    public abstract class AbstarctStageUnlockScreen : MonoBehaviour
    {
        public Action onCloseCallback;
        /// <summary>
        /// Carries a stage name together with the player, and this base class never invokes it.
        /// </summary>
        public Action<String, Player> OnMachinePress;

        protected Screen screen;
        protected string stageName;
        public abstract void Construct(String stageName, Player player, Action onClose);
        public abstract void onStageDownloadStarted(string stageName);
        public abstract void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string downloadResultString);
        public abstract void setStageDownloadProgress(string stageName, float progress);
        public abstract void CloseScreen();
        public abstract void Reset();
        public abstract bool CanChangeStage { get;  }

        public static void Create(string stageName, Player player, string resourceRequestTag, Action onCloseCallback)
        {
            GameObject prefab = ResourceManager.sharedManager.LoadPrefab("StageUnlockedScreen",resourceRequestTag);
            GameObject screenObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
            AbstarctStageUnlockScreen screen = screenObject.GetComponent<AbstarctStageUnlockScreen>();
            screen.Construct(stageName, player, onCloseCallback);
        }
    }
}
