using System;

namespace MelriRia
{
    /// <summary>
    /// The stage-unlock screen: shows its stage's download and lets the player change to the stage
    /// once it downloaded.
    /// </summary>
    public class StageUnlockScreen : AbstarctStageUnlockScreen
    {
        public Player player;
        public bool isDownloading;
        public float downloadProgress;
        public bool downloadSucceeded;
        public string downloadResult;

        public string StageName
        {
            get { return stageName; }
        }

        /// <summary>
        /// True only after this screen's own stage finished downloading successfully.
        /// </summary>
        public override bool CanChangeStage
        {
            get { return downloadSucceeded; }
        }

        public override void Construct(String stageName, Player player, Action onClose)
        {
            this.stageName = stageName;
            this.player = player;
            onCloseCallback = onClose;
        }

        public override void onStageDownloadStarted(string stageName)
        {
            // Every screen hears events for all stages; those for another stage are ignored.
            if (stageName == this.stageName)
            {
                isDownloading = true;
            }
        }

        public override void setStageDownloadProgress(string stageName, float progress)
        {
            if (stageName == this.stageName)
            {
                downloadProgress = progress;
            }
        }

        public override void onStageDownloadCompleted(string stageName, bool downloadSucceeded, string downloadResultString)
        {
            if (stageName == this.stageName)
            {
                isDownloading = false;
                this.downloadSucceeded = downloadSucceeded;
                downloadResult = downloadResultString;
            }
        }

        /// <summary>
        /// Clears the download state only; the stage name and player stay.
        /// </summary>
        public override void Reset()
        {
            isDownloading = false;
            downloadProgress = 0;
            downloadSucceeded = false;
            downloadResult = null;
        }

        public override void CloseScreen()
        {
            // The callback runs before Destroy; it is set in Construct, and invoking it while null
            // throws.
            onCloseCallback();
            Destroy(gameObject);
        }
    }
}
