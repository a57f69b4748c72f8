// Plays the engine's part, as Unity would: starts the game server stand-in, builds the prefabs and
// scene objects a Unity project keeps as assets, drives the engine loop and runs each job once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using MelriRia;
using SeventyOneSquared;
using TMPro;
using UnityEngine;

// Joins each reel's symbols with spaces and the reels with " | ", so the grid { { "A", "B" }, {
// "C", "D" } } prints "A B | C D".
Func<string[][], string> show = grid => string.Join(" | ", grid.Select(reel => string.Join(" ", reel)));

// Symbols
MachineSettings settings = new MachineSettings { MACHINE_TAG = "LuckyLeprechaun", QUANTITY_OF_SPECIAL_SYMBOLS = 1 };
// The four normal items each get weight 5, WILD 2 and SCATTER 6; setOddsForSymbol adds each entry
// because none exists yet.
OddsData odds = new OddsData();
foreach (string item in new[] { "CLOVER", "HAT", "COIN", "PIPE" })
{
    odds.setOddsForSymbol(OddsData.SYMBOLS.NORMAL, item, 5);
}
odds.setOddsForSymbol(OddsData.SYMBOLS.WILD, "WILD", 2);
odds.setOddsForSymbol(OddsData.SYMBOLS.SCATTER, "SCATTER", 6);
SymbolsGenerator generator = new SymbolsGenerator(settings);
string[][] grid = generator.generate(5, 3, new List<OddsData> { odds });
Console.WriteLine("Grid, at most one scatter: " + show(grid));
// Each item's symbol type is looked up by identifier in odds and cast to int, so each item on the
// grid needs an entry there.
ResultSymbolData[][] board = grid.Select(reel => reel.Select(item => new ResultSymbolData(item, (int)odds.odds.Find(entry => entry.itemIdentifier == item).symbolType)).ToArray()).ToArray();
// Nulled cells stand for cleared ones; the board overload of generate refills them, and
// cascadedSymbols lists what it put in.
board[1][0] = null;
board[3][2] = null;
CascadeGenerateResultContainer refill = generator.generate(board, new List<OddsData> { odds });
Console.WriteLine("Cascade refill of 2 cleared cells, new symbols: " + string.Join(", ", refill.cascadedSymbols.Select(symbol => symbol.symbolName)));
Console.WriteLine("Normal pick among HAT and COIN: " + generator.GetNormalSymbolByOdds(odds, new List<string> { "HAT", "COIN" }).itemIdentifier);
Console.WriteLine("Constant reels: " + show(new SymbolsGeneratorConstReel("LuckyLeprechaun").generate(5, 3, null)));

// Cascade spins: a first result, then its next cascade step with two cells changed
string[][] nextGrid = grid.Select(reel => (string[])reel.Clone()).ToArray();
// GOLD is not one of the odds' items, so these two cells always differ from grid, and all other
// cells match.
nextGrid[1][0] = "GOLD";
nextGrid[3][2] = "GOLD";
// Runs the same two results once for each cascade type: NORMAL, BURSTING and MATCH_ANY.
foreach (CascadeType type in Enum.GetValues<CascadeType>())
{
    // A fresh 5×3 reel system for each type keeps one type's moved symbols and items out of the
    // next run.
    ReelSystem reels = new ReelSystem(5, 3);
    CascadingSpinAnimator animator = new CascadingSpinAnimator(reels, new MachineSettings { MACHINE_TAG = "LuckyLeprechaun", CASCADE_TYPE = type });
    int stopped = 0;
    animator.onSymbolStoppedOnReel = symbol => stopped++;
    animator.onAnimationEnd = () => { };
    foreach (string[][] symbols in new[] { grid, nextGrid })
    {
        // The count restarts for each result, so each line reports one step only.
        stopped = 0;
        // The reference test makes hasCascade true only for the first result, marking that another
        // step follows it.
        animator.animateSpin(new CascadingSpinResult { hasCascade = symbols == grid, resultSet = new ResultSet { actualSymbolsArray = symbols } }, SPIN_SPEED_SETTINGS.NORMAL);
        // Drives engine frames until the animator reports it is idle; the returned time is printed
        // in seconds.
        float time = EngineLoop.Run(10, () => !animator.IsAnimatingSpin());
        Console.WriteLine(type + " cascade: " + stopped + " symbols stopped in " + time.ToString("0.00") + " s, reels show " + show(reels.reelsList.Select(reel => reel.symbolList.Select(symbol => symbol.itemIdentifier).ToArray()).ToArray()));
    }
}

// Line-win amount
GameObject lineWin = new GameObject("LineWinWithAmount");
// The prefab carries a TextMeshPro for the amount and a delay of 0.2 s before the amount shows.
lineWin.AddComponent<TextMeshPro>();
lineWin.AddComponent<TextMeshProText>();
lineWin.AddComponent<LineWinGainAnimationData>().DelayBeforeDisplayingLineWin = 0.2f;
Resources.Add("LineWinWithAmount", lineWin);
LineWinGainAnimator lineWins = new LineWinGainAnimator(new Vector3(0, 4, 0), "LuckyLeprechaun");
// Unity names instantiated copies with "(Clone)", which is how the sound callback finds the shown
// amount.
lineWins.OnPlayLineWinSound = () => Console.WriteLine("Line-win sound plays, the amount reads " + GameObject.Find("LineWinWithAmount(Clone)").GetComponent<TextMeshPro>().text);
// A zero win is run as well, to show what gets reported when nothing was won.
foreach (long win in new long[] { 1250, 0 })
{
    // Stays null until the end callback fires, and the loop below runs until it does.
    long? reported = null;
    lineWins.ShowLineWinGain(win, amount => reported = amount);
    EngineLoop.Run(3, () => reported != null);
    Console.WriteLine("Line win of " + win + " reported " + reported);
}

// Animated win line
AnimatedLineDrawer line = new GameObject("WinLine").AddComponent<AnimatedLineDrawer>();
line.movingObject = new GameObject("Spark").transform;
line.particleSystem = line.movingObject.gameObject.AddComponent<PDUnity>();
// Three points make two segments; at 0.2 s each, the spark's run lasts about 0.4 s.
line.SetMovementPoints(new[] { new Vector3(0, 0, 0), new Vector3(2, -1, 0), new Vector3(4, 0, 0) });
line.SetMovementSpeedPerSegment(0.2f);
bool lineDone = false;
line.onAnimationComplete = () => lineDone = true;
line.startMoving();
EngineLoop.Run(3, () => lineDone);
Console.WriteLine("Win line ends at " + line.movingObject.position);

// Free-spin background
string[] parts = { "MainBackground", "ReelsBackground", "LineIndicatorLeft", "LineIndicatorRight" };
GameObject machine = new GameObject("Machine");
foreach (string part in parts)
{
    GameObject child = new GameObject(part);
    child.transform.parent = machine.transform;
    // Both line indicators start with the same sprite name, so the printout shows which ones were
    // swapped.
    child.AddComponent<SpriteRenderer>().sprite = new Sprite { name = part.StartsWith("Line") ? "LineIndicator" : part };
}
LuckyLeprechaunFreeSpinBackgroundChanger changer = machine.AddComponent<LuckyLeprechaunFreeSpinBackgroundChanger>();
changer.backgroundImageToPut = new Sprite { name = "FreeSpinBackground" };
changer.reelsBackgroundToPut = new Sprite { name = "FreeSpinReels" };
changer.lineIndicatorToPut = new Sprite { name = "FreeSpinLineIndicator" };
// Reads each part's current sprite name by child name, in the order of parts.
Func<string> sprites = () => string.Join(", ", parts.Select(part => machine.transform.FindChild(part).GetComponent<SpriteRenderer>().sprite.name));
Console.WriteLine("Background before free spins: " + sprites());
// ChangeBackground is called first, and RestoreBackground after it, as around a free-spin feature.
changer.ChangeBackground();
Console.WriteLine("Background during free spins: " + sprites());
changer.RestoreBackground();
Console.WriteLine("Background after free spins: " + sprites());

// Level-up screen
GameObject levelUp = new GameObject("LevelUpScreen");
levelUp.AddComponent<LevelUpScreen>();
Resources.Add("LevelUpScreen", levelUp);
AbstarctLevelUpScreen.Create(false, 12, 25000, "LuckyLeprechaun", () => Console.WriteLine("Level-up screen closed"));
LevelUpScreen levelUpScreen = GameObject.Find("LevelUpScreen(Clone)").GetComponent<LevelUpScreen>();
// NewLevel and BonusAmount read back what Construct stored on the instantiated screen.
Console.WriteLine("Level-up screen: level " + levelUpScreen.NewLevel + ", bonus " + Tools.getNumericFormatString(levelUpScreen.BonusAmount));
// Close runs the close callback first and then destroys the screen's object.
levelUpScreen.Close();

// Stage asset bundles from the game server stand-in, each followed on a stage-unlock screen
string folder = Directory.CreateTempSubdirectory().FullName;
// Only forest has a file in the served folder; desert has none.
File.WriteAllText(Path.Combine(folder, "forest_BUNDLE"), "assets/forest/background.png\nassets/forest/reels.png\n");
// The using block disposes the server before its folder is deleted at the end.
using (GameServerStandIn server = new GameServerStandIn(folder))
{
    GameConfig.data.SERVER_URL = server.url;
    // Both versions are nonzero; version 0 would mean the bundle ships with the game.
    GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS.Add(new AssetBundleConfiguration { name = "forest", version = 2 });
    GameConfig.data.ASSET_BUNDLE_CONFIGURATIONS.Add(new AssetBundleConfiguration { name = "desert", version = 1 });
    StageRequirements forest = new StageRequirements { stageName = "Forest", requiredAssetBundles = { "forest" } };
    StageRequirements desert = new StageRequirements { stageName = "Desert", requiredAssetBundles = { "desert" } };
    Player player = new Player { playerId = "1" };
    AssetBundleManager bundles = AssetBundleManager.instance;
    bundles.SetPlayer(player);
    GameObject unlockPrefab = new GameObject("StageUnlockedScreen");
    unlockPrefab.AddComponent<StageUnlockScreen>();
    Resources.Add("StageUnlockedScreen", unlockPrefab);
    // Forest is requested twice, the second time after it was unloaded, and desert comes last.
    foreach (StageRequirements stage in new[] { forest, forest, desert })
    {
        AbstarctStageUnlockScreen.Create(stage.stageName, player, "LuckyLeprechaun", () => Console.WriteLine("Stage-unlock screen closed"));
        StageUnlockScreen unlock = GameObject.Find("StageUnlockedScreen(Clone)").GetComponent<StageUnlockScreen>();
        List<string> progress = new List<string>();
        // Forwards each progress value to the screen and records it to two decimals for the
        // printout.
        Action<string, float> onProgress = (stageName, value) =>
        {
            unlock.setStageDownloadProgress(stageName, value);
            progress.Add(value.ToString("0.00"));
        };
        // The handler is added just for this stage and removed after it. Otherwise handlers would
        // pile up, and later stages would log into earlier lists.
        bundles.onDownloadProgressChange += onProgress;
        unlock.onStageDownloadStarted(stage.stageName);
        bool done = false;
        bundles.DownloadAssetBundlesForStage(stage, (stageName, info) =>
        {
            done = true;
            // The screen is told success only for DownloadSucceeded, and the result's name is
            // passed as its text.
            unlock.onStageDownloadCompleted(stageName, info.result == AssetBundleManager.DownloadCompletionResult.DownloadSucceeded, info.result.ToString());
            // localDownload is the negation of the downloaded flag that the download process
            // reported.
            Console.WriteLine(stageName + ": progress [" + string.Join(", ", progress) + "], " + info.result + ", local " + info.localDownload);
        });
        EngineLoop.Run(10, () => done);
        bundles.onDownloadProgressChange -= onProgress;
        Console.WriteLine("Stage-unlock screen for " + unlock.StageName + ": " + unlock.downloadResult + ", can change stage " + unlock.CanChangeStage);
        unlock.CloseScreen();
        // Forest is unloaded after each stage, so the next forest request cannot reuse a loaded
        // bundle.
        bundles.UnloadAssetBundle("forest");
    }
}
Directory.Delete(folder, true);

// Music volume and a new ad
AudioSourceTweenHelper music = new AudioSourceTweenHelper(new GameObject("Music").AddComponent<AudioSource>());
// Setting volumeProp writes through to the wrapped AudioSource's volume, which the next line reads
// back.
music.volumeProp = 0.25f;
Console.WriteLine("Music volume set through AudioSourceTweenHelper: " + music._audioSource.volume);
AdData ad = new AdData();
Console.WriteLine("New ad: image '" + ad.ImageURL + "', link '" + ad.AdURL + "', " + ad.Duration_Sec + " s");
