/*
 * Tests the asset bundle manager against a GameServerStandIn that serves files from a temporary
 * folder. The tests cover downloading, caching, failure, unloading and preloading. Each test
 * builds stages with stage(), which adds bundle configurations to GameConfig.data and writes the
 * files the server should hold. It then runs the engine loop until the manager's callbacks report.
 * The constructor installs a fresh GameConfig pointing at this server before taking the manager
 * instance and giving it the player. Dispose stops the server and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using MelriRia;
using UnityEngine;
using Xunit;
using CompletionInfo = MelriRia.AssetBundleManager.DownloadCompletionInfo;

public class AssetBundleManagerTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own temporary folder, so bundle files written by one test are
    /// never seen by another.
    /// </summary>
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;
    private readonly GameServerStandIn server;
    private readonly Player player = new Player { playerId = "7" };
    private AssetBundleManager manager;

    public AssetBundleManagerTests()
    {
        server = new GameServerStandIn(folder);
        // Replaced before the manager is fetched, so each test starts with an empty configuration
        // list for stage() to append to and this server's url.
        GameConfig.data = new GameConfig { SERVER_URL = server.url };
        manager = AssetBundleManager.instance;
        manager.SetPlayer(player);
    }

    public void Dispose()
    {
        server.Dispose();
        // Deleted recursively because stage() writes bundle files into it.
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// A stage of those bundles, each configured and, when onServer, a file the server holds.
    /// </summary>
    private StageRequirements stage(string name, params (string bundle, int version, bool onServer)[] bundles)
    {
        StageRequirements requirements = new StageRequirements { stageName = name };
        foreach (var bundle in bundles)
        {
            GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS.Add(new AssetBundleConfiguration { name = bundle.bundle, version = bundle.version });
            // A bundle with onServer false is configured but has no file, so the server cannot
            // serve it; the Desert test relies on that to get a failure.
            if (bundle.onServer)
            {
                // The file name is the bundle name plus _BUNDLE and holds one asset path line; for
                // example, bundle forest gives forest_BUNDLE containing assets/forest.png, the
                // same naming the Meadow test checks in Caching.
                File.WriteAllText(Path.Combine(folder, bundle.bundle + "_BUNDLE"), "assets/" + bundle.bundle + ".png\n");
            }
            requirements.requiredAssetBundles.Add(bundle.bundle);
        }
        return requirements;
    }

    private CompletionInfo downloadStage(StageRequirements requirements)
    {
        // Completions are collected in a list, so the run can stop at the first one and Single()
        // fails if more than one has arrived by then.
        List<CompletionInfo> completed = new List<CompletionInfo>();
        manager.DownloadAssetBundlesForStage(requirements, (stageName, info) => completed.Add(info));
        // Runs at most 10 engine seconds, stopping as soon as the stage reports completion.
        EngineLoop.Run(10, () => completed.Count == 1);
        Assert.Equal(requirements.stageName, completed.Single().stageName);
        return completed[0];
    }

    [Fact]
    public void StageBundlesDownloadThenLoadFromTheCache()
    {
        StageRequirements forest = stage("Forest", ("forest", 3, true), ("forestMusic", 2, true));
        List<float> progress = new List<float>();
        Action<string, float> onProgress = (stageName, value) => progress.Add(value);
        // The handler is removed before the cached download, so progress holds only the first
        // download's values.
        manager.onDownloadProgressChange += onProgress;
        CompletionInfo downloaded = downloadStage(forest);
        manager.onDownloadProgressChange -= onProgress;

        Assert.Equal(AssetBundleManager.DownloadCompletionResult.DownloadSucceeded, downloaded.result);
        Assert.False(downloaded.localDownload);
        Assert.True(manager.isStagesAssetBundleLoaded(forest));
        Assert.Equal(3, PlayerPreferencesWriter.GetInt("forest_VERSION"));
        // Progress must reach the halfway mark, stay between 0 and 0.99, and never fall, since the
        // list must equal its own sorted order.
        Assert.Contains(progress, value => 0.5f <= value);
        Assert.All(progress, value => Assert.InRange(value, 0f, 0.99f));
        Assert.Equal(progress.OrderBy(value => value), progress);

        manager.UnloadAssetBundle("forest");
        manager.UnloadAssetBundle("forestMusic");
        Assert.False(manager.isStagesAssetBundleLoaded(forest));
        // With the server's files deleted, the second download can only succeed from the cache,
        // which localDownload true confirms.
        foreach (string file in Directory.GetFiles(folder))
        {
            File.Delete(file);
        }
        CompletionInfo cached = downloadStage(forest);
        Assert.Equal(AssetBundleManager.DownloadCompletionResult.DownloadSucceeded, cached.result);
        Assert.True(cached.localDownload);
        Assert.True(manager.isStagesAssetBundleLoaded(forest));
    }

    [Fact]
    public void VersionZeroBundleCountsAsLoaded()
    {
        StageRequirements builtIn = stage("BuiltIn", ("builtIn", 0, false));
        bool completed = false;

        // Version 0 with no server file: completion is checked without running the engine loop, so
        // it must fire during the call itself.
        manager.DownloadAssetBundle("builtIn", null, () => completed = true, null);

        Assert.True(completed);
        Assert.True(manager.isStagesAssetBundleLoaded(builtIn));
        Assert.False(manager.needToDownloadStage(builtIn));
    }

    [Fact]
    public void BundleTheServerLacksFailsTheStageAndOthersStillDownload()
    {
        StageRequirements desert = stage("Desert", ("desert", 1, false));
        // Lake is on the server, showing that Desert's failure does not stop another bundle from
        // downloading.
        stage("Lake", ("lake", 1, true));

        Assert.Equal(AssetBundleManager.DownloadCompletionResult.DownloadFailed, downloadStage(desert).result);
        Assert.False(manager.isStagesAssetBundleLoaded(desert));

        string outcome = null;
        manager.DownloadAssetBundle("desert", null, () => outcome = "complete", () => outcome = "failed");
        EngineLoop.Run(10, () => outcome != null);
        Assert.Equal("failed", outcome);
        // Reset so the next run waits on Lake's own outcome rather than stopping on Desert's.
        outcome = null;
        manager.DownloadAssetBundle("lake", null, () => outcome = "complete", () => outcome = "failed");
        EngineLoop.Run(10, () => outcome != null);
        Assert.Equal("complete", outcome);
    }

    [Fact]
    public void NewStageKeepsOnlyTheBundlesItNeeds()
    {
        StageRequirements oldStage = stage("Hills", ("hills", 1, true), ("hillsShared", 1, true));
        // Valley shares only hillsShared with Hills and adds no configuration of its own; the test
        // expects hills unloaded and hillsShared kept.
        StageRequirements newStage = new StageRequirements { stageName = "Valley", requiredAssetBundles = { "hillsShared" } };
        downloadStage(oldStage);

        manager.unloadOldStageAndKeepNewStage(oldStage, newStage);

        Assert.False(manager.isAssetBundleLoaded("hills"));
        Assert.True(manager.isStagesAssetBundleLoaded(newStage));
    }

    [Fact]
    public void BundleJoinedWhileDownloadingStaysUntilEveryHolderLetsGo()
    {
        stage("Cave", ("cave", 1, true));
        int completed = 0;

        // Two holders, the PRELOAD tag and an untagged call, join the same download; releasing the
        // tag must leave the bundle loaded until the untagged holder lets go too.
        manager.DownloadAssetBundle("cave", "PRELOAD", null, () => completed++, null);
        manager.DownloadAssetBundle("cave", null, () => completed++, null);
        EngineLoop.Run(10, () => completed == 2);
        manager.UnloadAssetBundle("cave", "PRELOAD");

        Assert.True(manager.isAssetBundleLoaded("cave"));
        manager.UnloadAssetBundle("cave");
        Assert.False(manager.isAssetBundleLoaded("cave"));
    }

    [Fact]
    public void FlaggedBundleIsPreloadedASecondAfterStartThenUnloaded()
    {
        UnityEngine.Object.Destroy(manager.gameObject);
        // The old manager is destroyed and wasDestroyed cleared so that instance is expected to
        // give a new manager, which sees meadow's preload flag.
        AssetBundleManager.wasDestroyed = false;
        stage("Meadow", ("meadow", 4, true));
        // Index 0 is meadow, the only configuration added to this test's fresh config.
        GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS[0].preload = true;
        manager = AssetBundleManager.instance;
        manager.SetPlayer(player);

        // Nothing is cached at 0.9 engine seconds, just before the second the test name gives for
        // the preload.
        EngineLoop.Run(0.9f);
        Assert.False(Caching.IsVersionCached("meadow_BUNDLE", 4));
        EngineLoop.Run(10, () => PlayerPreferencesWriter.HasKey("meadow_VERSION"));

        Assert.True(Caching.IsVersionCached("meadow_BUNDLE", 4));
        // A preloaded bundle ends up cached but not left loaded.
        Assert.False(manager.isAssetBundleLoaded("meadow"));
    }
}
