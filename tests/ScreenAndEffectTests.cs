/*
 * Exercises the line win animator, the animated line drawer, the free spin background changer, and
 * the level up and stage unlock screens in the engine loop. Prefabs are registered with
 * Resources.Add under paths such as LineWinWithAmount or LuckyLeprechaun/LevelUpScreen. Shown
 * objects are then found in the scene by their clone name, the name plus (Clone). Timing is
 * checked by running set spans of engine time and asserting what has happened at each point.
 */
using System.Collections.Generic;
using MelriRia;
using SeventyOneSquared;
using TMPro;
using UnityEngine;
using Xunit;

public class ScreenAndEffectTests
{
    /// <summary>
    /// Adds LineWinGainAnimationData with that delay only when it is above 0; a delay of 0 leaves
    /// the component out. Registering the prefab also takes it out of the scene.
    /// </summary>
    private static GameObject lineWinPrefab(string path, float delay)
    {
        GameObject prefab = new GameObject("LineWinWithAmount");
        prefab.AddComponent<TextMeshPro>();
        prefab.AddComponent<TextMeshProText>();
        if (0 < delay)
        {
            prefab.AddComponent<LineWinGainAnimationData>().DelayBeforeDisplayingLineWin = delay;
        }
        Resources.Add(path, prefab);
        return prefab;
    }

    [Fact]
    public void LineWinShowsTheAmountThenReportsIt()
    {
        lineWinPrefab("LineWinWithAmount", 0.5f);
        // No LuckyLeprechaun/LineWinWithAmount prefab is registered, so the test expects the plain
        // LineWinWithAmount prefab to be cloned.
        LineWinGainAnimator animator = new LineWinGainAnimator(new Vector3(0, 3, 0), "LuckyLeprechaun");
        int sounds = 0;
        animator.OnPlayLineWinSound = () => sounds++;
        List<long> reported = new List<long>();

        animator.ShowLineWinGain(1250, reported.Add);
        // With a 0.5 second delay, no sound has played at 0.4 seconds and one has by 0.6. The
        // amount is already shown with a thousands separator: 1250 reads 1,250.
        EngineLoop.Run(0.4f);
        Assert.Equal(0, sounds);
        GameObject shown = GameObject.Find("LineWinWithAmount(Clone)");
        Assert.Equal("1,250", shown.GetComponent<TextMeshPro>().text);
        EngineLoop.Run(0.2f);
        Assert.Equal(1, sounds);
        EngineLoop.Run(2, () => reported.Count == 1);

        Assert.Equal(new long[] { 1250 }, reported);
        // Once the amount is reported, the clone is gone from the scene.
        Assert.Null(GameObject.Find("LineWinWithAmount(Clone)"));
    }

    [Fact]
    public void LineWinsReportInOrderAndResetOrZeroReportNothingWon()
    {
        lineWinPrefab("LineWinWithAmount", 0.5f);
        // Tag Fast finds its own prefab, Fast/LineWinWithAmount, with no delay, so the two wins
        // below must both report in under 1.2 engine seconds.
        lineWinPrefab("Fast/LineWinWithAmount", 0);
        LineWinGainAnimator animator = new LineWinGainAnimator(Vector3.zero, "Fast");
        List<long> reported = new List<long>();

        // Zero is reported at once, without running the engine loop.
        animator.ShowLineWinGain(0, reported.Add);
        Assert.Equal(new long[] { 0 }, reported);

        animator.ShowLineWinGain(100, reported.Add);
        animator.ShowLineWinGain(200, reported.Add);
        float time = EngineLoop.Run(3, () => reported.Count == 3);
        Assert.Equal(new long[] { 0, 100, 200 }, reported);
        Assert.True(time < 1.2f);

        animator.ShowLineWinGain(300, reported.Add);
        // Reset while a win is pending still reports it, but as 0 instead of 300.
        animator.Reset();
        EngineLoop.Run(3, () => reported.Count == 4);
        Assert.Equal(0, reported[3]);
    }

    /// <summary>
    /// Set by the drawer's completion callback; xUnit makes a new class instance for each test, so
    /// it starts false.
    /// </summary>
    private bool lineCompleted;

    /// <summary>
    /// Starts a line through four points, a tenth of a second each.
    /// </summary>
    private AnimatedLineDrawer startLine(out Transform mover, out PDUnity particles)
    {
        AnimatedLineDrawer drawer = new GameObject("Line").AddComponent<AnimatedLineDrawer>();
        mover = new GameObject("Spark").transform;
        mover.parent = drawer.transform;
        particles = mover.gameObject.AddComponent<PDUnity>();
        drawer.movingObject = mover;
        drawer.particleSystem = particles;
        // Three segments at 0.1 seconds each, so the mover should reach the last point, (4, 1, 0),
        // after 0.3 seconds.
        drawer.SetMovementPoints(new[] { new Vector3(0, 0, 0), new Vector3(1, 1, 0), new Vector3(2, 0, 0), new Vector3(4, 1, 0) });
        drawer.SetMovementSpeedPerSegment(0.1f);
        drawer.onAnimationComplete = () => lineCompleted = true;
        drawer.startMoving();
        return drawer;
    }

    [Fact]
    public void LineDrawerMovesThroughThePointsThenStopsAndGoes()
    {
        Transform mover;
        PDUnity particles;
        startLine(out mover, out particles);

        EngineLoop.Run(0.2f);
        // At 0.2 seconds, two segments in, x is expected between 1 and 2.5.
        Assert.InRange(mover.position.x, 1f, 2.5f);
        Assert.False(lineCompleted);
        // Half a second in total covers all three segments.
        EngineLoop.Run(0.3f);

        Assert.True(lineCompleted);
        Assert.False(particles.isPlaying);
        Assert.Equal(new Vector3(4, 1, 0), mover.position);
        Assert.NotNull(GameObject.Find("Line"));
        // After completing, the line object stays in the scene and is gone after another 1.1
        // seconds.
        EngineLoop.Run(1.1f);
        Assert.Null(GameObject.Find("Line"));
    }

    [Fact]
    public void LineDrawerFinishesAtOnce()
    {
        Transform mover;
        PDUnity particles;
        // Completes without running the engine loop and puts the mover on the last point.
        startLine(out mover, out particles).FinishMovementNow();

        Assert.True(lineCompleted);
        Assert.Equal(new Vector3(4, 1, 0), mover.position);
    }

    [Fact]
    public void FreeSpinBackgroundIsPutOnAndTakenOff()
    {
        GameObject machine = new GameObject("Machine");
        Sprite line = new Sprite { name = "line" };
        Dictionary<string, SpriteRenderer> renderers = new Dictionary<string, SpriteRenderer>();
        // Both line indicators share one sprite, so their restore is checked by identity; each
        // background gets its own sprite named after its part, checked by name.
        foreach (string part in new[] { "MainBackground", "ReelsBackground", "LineIndicatorLeft", "LineIndicatorRight" })
        {
            GameObject child = new GameObject(part);
            child.transform.parent = machine.transform;
            renderers[part] = child.AddComponent<SpriteRenderer>();
            renderers[part].sprite = part.StartsWith("Line") ? line : new Sprite { name = part };
        }
        // The changer is added to the parent of the four named children whose sprites it swaps.
        LuckyLeprechaunFreeSpinBackgroundChanger changer = machine.AddComponent<LuckyLeprechaunFreeSpinBackgroundChanger>();
        changer.backgroundImageToPut = new Sprite();
        changer.reelsBackgroundToPut = new Sprite();
        changer.lineIndicatorToPut = new Sprite();

        changer.ChangeBackground();
        Assert.Same(changer.backgroundImageToPut, renderers["MainBackground"].sprite);
        Assert.Same(changer.reelsBackgroundToPut, renderers["ReelsBackground"].sprite);
        Assert.Same(changer.lineIndicatorToPut, renderers["LineIndicatorLeft"].sprite);
        Assert.Same(changer.lineIndicatorToPut, renderers["LineIndicatorRight"].sprite);

        changer.RestoreBackground();
        // Restored backgrounds are checked only by sprite name; the line indicators are checked by
        // identity.
        Assert.Equal("MainBackground", renderers["MainBackground"].sprite.name);
        Assert.Equal("ReelsBackground", renderers["ReelsBackground"].sprite.name);
        Assert.Same(line, renderers["LineIndicatorLeft"].sprite);
        Assert.Same(line, renderers["LineIndicatorRight"].sprite);
    }

    [Fact]
    public void LevelUpScreenComesFromTheMachinePrefabOrTheScene()
    {
        // A shared prefab at LevelUpScreen and the machine's own at LuckyLeprechaun/LevelUpScreen;
        // with false, the machine's one is expected to be cloned.
        GameObject shared = new GameObject("SharedLevelUp");
        shared.AddComponent<LevelUpScreen>();
        Resources.Add("LevelUpScreen", shared);
        GameObject own = new GameObject("MachineLevelUp");
        own.AddComponent<LevelUpScreen>();
        Resources.Add("LuckyLeprechaun/LevelUpScreen", own);
        int closed = 0;

        AbstarctLevelUpScreen.Create(false, 7, 5000, "LuckyLeprechaun", () => closed++);
        LevelUpScreen screen = GameObject.Find("MachineLevelUp(Clone)").GetComponent<LevelUpScreen>();
        Assert.Equal(7, screen.NewLevel);
        Assert.Equal(5000, screen.BonusAmount);
        // Closing runs the callback once and removes the clone from the scene.
        screen.Close();
        Assert.Equal(1, closed);
        Assert.Null(GameObject.Find("MachineLevelUp(Clone)"));

        // With true, Create is expected to fill this existing scene object named LevelUpScreen
        // instead of cloning a prefab.
        LevelUpScreen sceneScreen = new GameObject("LevelUpScreen").AddComponent<LevelUpScreen>();
        AbstarctLevelUpScreen.Create(true, 8, 6000, "LuckyLeprechaun", () => closed++);
        Assert.Equal(8, sceneScreen.NewLevel);
        sceneScreen.Close();
        Assert.Equal(2, closed);
    }

    [Fact]
    public void StageUnlockScreenFollowsItsOwnStageDownload()
    {
        GameObject prefab = new GameObject("StageUnlockedScreen");
        prefab.AddComponent<StageUnlockScreen>();
        Resources.Add("StageUnlockedScreen", prefab);
        Player player = new Player { playerId = "7" };
        int closed = 0;

        AbstarctStageUnlockScreen.Create("Forest", player, "LuckyLeprechaun", () => closed++);
        StageUnlockScreen screen = GameObject.Find("StageUnlockedScreen(Clone)").GetComponent<StageUnlockScreen>();
        Assert.Equal("Forest", screen.StageName);
        Assert.Same(player, screen.player);

        // Progress and completion for River must be ignored; only events for the screen's own
        // stage, Forest, change its state.
        screen.onStageDownloadStarted("Forest");
        screen.setStageDownloadProgress("Forest", 0.5f);
        screen.setStageDownloadProgress("River", 0.9f);
        screen.onStageDownloadCompleted("River", true, "DownloadSucceeded");
        Assert.True(screen.isDownloading);
        Assert.Equal(0.5f, screen.downloadProgress);
        Assert.False(screen.CanChangeStage);

        screen.onStageDownloadCompleted("Forest", true, "DownloadSucceeded");
        Assert.False(screen.isDownloading);
        Assert.True(screen.CanChangeStage);
        // Reset takes back the permission to change stage granted by Forest's completion.
        screen.Reset();
        Assert.False(screen.CanChangeStage);

        // Closing runs the callback once and removes the clone from the scene.
        screen.CloseScreen();
        Assert.Equal(1, closed);
        Assert.Null(GameObject.Find("StageUnlockedScreen(Clone)"));
    }
}
