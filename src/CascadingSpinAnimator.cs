/*
 * Drives the on-screen animation of cascade spin results for one machine. The constructor picks
 * one animator component from the machine's cascade type and tags its resource requests with the
 * machine tag. animateSpin then either drops a fresh grid in or collapses the previous grid into
 * the new one, depending on whether the previous result reported a cascade. Both paths end in a
 * completion delegate that shows the symbols, clears isSpinning and raises onAnimationEnd.
 * lastSpinResult is the state that links one call to the next.
 */
using UnityEngine;
using System;
using MelriRia;

public class CascadingSpinAnimator : ISpinAnimator 
{
    private ReelSystem reelSystem;
    /// <summary>
    /// Result from the previous animateSpin call; it decides whether the next call collapses from
    /// it or starts over.
    /// </summary>
    private CascadingSpinResult lastSpinResult;   
    /// <summary>
    /// True from the start of a cascade animation until its completion delegate runs.
    /// </summary>
    private bool isSpinning = false;

    private string machineTag = string.Empty;
    private ICascadingAnimatorComponent animator;
    private MachineSettings settings;
    private Action _onAnimationEnd;
    private Action<Symbol> _onSymbolStoppedOnReel;

    public CascadingSpinAnimator(ReelSystem reelSystem, MachineSettings machineSettings)
    {
        this.reelSystem = reelSystem;
        this.machineTag = machineSettings.MACHINE_TAG;
        settings = machineSettings;
        // The normal, bursting and match-any cascade types each get their own animator component,
        // and the chosen one is used for every spin of this instance.
        if (machineSettings.CASCADE_TYPE == CascadeType.NORMAL)
        {
            animator = new CascadingAnimatorComponent();
        }
        else if (machineSettings.CASCADE_TYPE == CascadeType.BURSTING)
        {
            animator = new BurstingAnimatorComponent();
        }
        else if (machineSettings.CASCADE_TYPE == CascadeType.MATCH_ANY)
        {
            animator = new CascadingMatchAnyAnimatorComponent();
        }
        animator.setResourceRequestTag(machineTag);   
    }

    public Action onAnimationEnd
    {
        get { return _onAnimationEnd; }
        set{_onAnimationEnd = value; }
    }
    
    public Action<Symbol> onSymbolStoppedOnReel
    {
        get
        {
            return _onSymbolStoppedOnReel;
        }
        set
        {
            _onSymbolStoppedOnReel = value;
        }
    }

    public void animateSpin(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed)
    {
        // Quick speed sets the factor to 0.75 for the normal and match-any components and to 0.5
        // otherwise. Any other speed resets it to 1, so a factor from an earlier quick spin never
        // carries over.
        if (speed.Equals(SPIN_SPEED_SETTINGS.QUICK))
        {
            if (animator is CascadingAnimatorComponent || animator is CascadingMatchAnyAnimatorComponent)
            {
                animator.setDelayFactor = .75f;
            }
            else
            {
                animator.setDelayFactor = .5f;
            }
        }
        else
        {
            animator.setDelayFactor = 1f;
        }
        // Only cascade results are animated. Any other type is logged and returns without touching
        // isSpinning or raising onAnimationEnd.
        if (spinResult.spinResultType == SPIN_RESULT_TYPE.CASCADE)
        {
            this.isSpinning = true;

            CascadingSpinResult cascadingResult = (CascadingSpinResult) spinResult;
            // When the previous result had a cascade, the reels still hold its symbols. The
            // animator collapses from that result to the new one, and the new symbols are loaded
            // only once the animation finishes.
            if (lastSpinResult != null && lastSpinResult.hasCascade)
            {
                cascadeCollapsingSymbols(lastSpinResult, spinResult);
            }
            else
            {
                // On a fresh spin the new grid is loaded and every strip is rewound before
                // animating, so the full drop starts from the new symbols.
                this.reelSystem.loadSymbols(spinResult.resultSet.actualSymbolsArray);
                resetReelSlotPositions();
                cascadeAllSymbols(spinResult);
            }
            // Stored as soon as the animation starts rather than when it ends, so the next call
            // compares against this result.
            lastSpinResult = cascadingResult;
        }
        else
        {
            LogManager.sharedManager.LogError("We need to switch to cascade type spin result");
        }
    }

    public void handleInitialresultSetData(ResultSet resultSet)
    {

    }

    /// <summary>
    /// Shared tail of both animation paths. It invokes onAnimationEnd directly, so that callback is
    /// expected to be set before a spin is animated.
    /// </summary>
    private void onAnimationDone()
    {
        isSpinning = false;
        onAnimationEnd();
    }
    private void cascadeAllSymbols(ISpinResult spinResult)
    {
        // The completion delegate shows all symbols before signalling the end, so the grid is
        // fully visible when onAnimationEnd fires.
        animator.CascadeAllSymbols(this.reelSystem, this.settings, spinResult, onSymbolStoppedOnReel, delegate 
                                        {
                                            showAllSymbols();
                                            onAnimationDone();
                                        });
    }
    private void cascadeCollapsingSymbols(ISpinResult lastSpinResult, ISpinResult nextSpinResult)
    {
        animator.CascadeCollapsingSymbols(this.reelSystem, this.settings, lastSpinResult, nextSpinResult, onSymbolStoppedOnReel, delegate 
                                           {
                                                // Loading the new grid and rewinding the strips
                                                // waits until the collapse finishes, because the
                                                // reels hold the previous result's symbols while it
                                                // runs.
                                                this.reelSystem.loadSymbols(nextSpinResult.resultSet.actualSymbolsArray);
                                                resetReelSlotPositions();
                                                showAllSymbols();
                                                onAnimationDone();
                                           });
    }

    /// <summary>
    /// Sets every symbol GameObject on every reel active, so none stays hidden once an animation
    /// completes.
    /// </summary>
    private void showAllSymbols()
    {
        foreach (Reel reel in this.reelSystem.reelsList)
        {
            foreach (Symbol symbol in reel.symbolList)
            {
                symbol.gameObject.SetActive(true);
            }
        }
    }
    private void resetReelSlotPositions()
    {
        const int _firstVisibleSymbolOnReelIndex = 0;       //Since we're re-arranging the symbols, all reels need to go back to "first" symbol
        for (int reelIndex = 0; reelIndex < this.reelSystem.reelsList.Count; reelIndex++)
        {
            this.reelSystem.populateStrip(reelIndex, _firstVisibleSymbolOnReelIndex);
        }
    }
    

    public void StopReelAnimation(int reelIndex, int currentFirstVisibleSymbolOnReel)
    {
        
    }

    /// <summary>
    /// Cascade animations are not stopped reel by reel: this always reports false, and
    /// StopReelAnimation does nothing.
    /// </summary>
    public bool CanStopReelAnimation(int reelIndex)
    {
        return false;
    }

    public bool IsAnimatingSpin()
    {
        return isSpinning;
    }
    

    
}
