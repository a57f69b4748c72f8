/*
 * Checks the cascading spin animator on a 5 by 3 reel system. A full spin drops all 15 symbols, a
 * following collapse drops only the cells that changed, and quick speed finishes sooner than
 * normal. spin() resets the counters, starts the animation and runs the engine loop until the
 * animator stops, returning the engine time taken for the speed comparisons. A result that is not
 * a cascade must be refused with an error message and leave the reels empty.
 */
using System;
using System.IO;
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;

public class CascadingSpinAnimatorTests
{
    /// <summary>
    /// A spin result of type NORMAL, used to hand the animator a result that is not a cascade.
    /// </summary>
    private class NormalSpinResult : ISpinResult
    {
        public SPIN_RESULT_TYPE spinResultType
        {
            get { return SPIN_RESULT_TYPE.NORMAL; }
        }

        public ResultSet resultSet { get; set; }
    }

    private readonly ReelSystem reels = new ReelSystem(5, 3);
    /// <summary>
    /// Counted by the animator's callbacks and zeroed by spin() before each run.
    /// </summary>
    private int stopped;
    private int ended;

    private CascadingSpinAnimator animator(CascadeType type)
    {
        CascadingSpinAnimator spinAnimator = new CascadingSpinAnimator(reels, new MachineSettings { MACHINE_TAG = "LuckyLeprechaun", CASCADE_TYPE = type });
        spinAnimator.onAnimationEnd = () => ended++;
        spinAnimator.onSymbolStoppedOnReel = symbol => stopped++;
        return spinAnimator;
    }

    private static CascadingSpinResult result(bool hasCascade, string changedCell = "A")
    {
        // Every reel reads A, B, C; changedCell replaces reel 2 row 1 and reel 4 row 0, so
        // result(false, "D") differs from result(true) in exactly two cells, matching the expected
        // stopped count of 2.
        string[][] symbols = Enumerable.Range(0, 5).Select(i => new[] { "A", "B", "C" }).ToArray();
        symbols[2][1] = changedCell;
        symbols[4][0] = changedCell;
        return new CascadingSpinResult { hasCascade = hasCascade, resultSet = new ResultSet { actualSymbolsArray = symbols } };
    }

    /// <summary>
    /// Animates the spin to its end; returns the engine time it took.
    /// </summary>
    private float spin(CascadingSpinAnimator spinAnimator, ISpinResult spinResult, SPIN_SPEED_SETTINGS speed = SPIN_SPEED_SETTINGS.NORMAL)
    {
        stopped = 0;
        ended = 0;
        spinAnimator.animateSpin(spinResult, speed);
        Assert.True(spinAnimator.IsAnimatingSpin());
        // Runs at most 10 engine seconds until the animation ends; exactly one end callback must
        // have fired.
        float time = EngineLoop.Run(10, () => !spinAnimator.IsAnimatingSpin());
        Assert.Equal(1, ended);
        return time;
    }

    private void assertReelsShow(ISpinResult spinResult)
    {
        Assert.Equal(spinResult.resultSet.actualSymbolsArray, reels.reelsList.Select(reel => reel.symbolList.Select(symbol => symbol.itemIdentifier).ToArray()).ToArray());
        Assert.All(reels.reelsList.SelectMany(reel => reel.symbolList), symbol => Assert.True(symbol.gameObject.activeSelf));
        // The cell at reel 4, row 2 is expected at (4, -2, 0).
        Assert.Equal(new Vector3(4, -2, 0), reels.reelsList[4].symbolList[2].transform.position);
    }

    [Fact]
    public void CascadeSpinDropsEverySymbolThenOnlyTheChangedOnes()
    {
        CascadingSpinAnimator spinAnimator = animator(CascadeType.NORMAL);
        CascadingSpinResult first = result(true);
        spin(spinAnimator, first);
        Assert.Equal(15, stopped);
        assertReelsShow(first);

        CascadingSpinResult next = result(false, "D");
        spin(spinAnimator, next);
        Assert.Equal(2, stopped);
        assertReelsShow(next);

        // The previous result had hasCascade false, so this spin starts afresh and drops all 15
        // symbols even though its symbols are the same.
        spin(spinAnimator, result(false, "D"));
        Assert.Equal(15, stopped);
    }

    [Theory]
    [InlineData(CascadeType.NORMAL)]
    [InlineData(CascadeType.BURSTING)]
    [InlineData(CascadeType.MATCH_ANY)]
    public void EachCascadeTypeCollapsesAndQuickSpinsTakeLessTime(CascadeType type)
    {
        CascadingSpinAnimator spinAnimator = animator(type);
        float normalTime = spin(spinAnimator, result(true));
        CascadingSpinResult next = result(false, "D");
        float normalCollapseTime = spin(spinAnimator, next);
        Assert.Equal(2, stopped);
        assertReelsShow(next);
        // Every cascade type must leave the symbols at normal scale after the collapse.
        Assert.All(reels.reelsList.SelectMany(reel => reel.symbolList), symbol => Assert.Equal(Vector3.one, symbol.transform.localScale));

        Assert.True(spin(spinAnimator, result(true), SPIN_SPEED_SETTINGS.QUICK) < normalTime);
        Assert.True(spin(spinAnimator, next, SPIN_SPEED_SETTINGS.QUICK) < normalCollapseTime);
    }

    [Fact]
    public void NonCascadeResultIsRefused()
    {
        CascadingSpinAnimator spinAnimator = animator(CascadeType.NORMAL);
        StringWriter errors = new StringWriter();
        TextWriter console = Console.Error;
        // Console.Error is redirected to capture the refusal message and restored in finally, so a
        // throw cannot leave it redirected for other tests.
        Console.SetError(errors);
        try
        {
            spinAnimator.animateSpin(new NormalSpinResult { resultSet = result(false).resultSet }, SPIN_SPEED_SETTINGS.NORMAL);
        }
        finally
        {
            Console.SetError(console);
        }
        // One engine second is run to show that no animation starts afterwards.
        EngineLoop.Run(1);

        Assert.Contains("We need to switch to cascade type spin result", errors.ToString());
        Assert.False(spinAnimator.IsAnimatingSpin());
        Assert.Equal(0, stopped);
        // A null itemIdentifier on every symbol means nothing was placed on the reels.
        Assert.All(reels.reelsList.SelectMany(reel => reel.symbolList), symbol => Assert.Null(symbol.itemIdentifier));
    }
}
