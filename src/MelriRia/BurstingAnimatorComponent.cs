/*
 * Clears a cascade step in two stages. Every symbol whose item changes between the last and the
 * next result shrinks to zero at the same time. Then a CascadingMatchAnyAnimatorComponent drops
 * the new symbols on all reels at once. The delay factor and the resource tag pass straight
 * through to that drop animator, so both stages run at one speed. A full cascade skips the burst
 * and goes straight to the drop.
 */
using System;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Bursts the cleared symbols, then drops the new ones in on all reels together.
    /// </summary>
    public class BurstingAnimatorComponent : ICascadingAnimatorComponent
    {
        /// <summary>
        /// Scaled by the delay factor: a factor of 2 makes the burst last 0.5 s.
        /// </summary>
        private const float BURST_TIME = 0.25f;

        private float delayFactor = 1f;
        /// <summary>
        /// Its reel delay is zero, so the drop starts on all reels together.
        /// </summary>
        private CascadingMatchAnyAnimatorComponent dropAnimator = new CascadingMatchAnyAnimatorComponent();

        public void setResourceRequestTag(string resourceRequestTag)
        {
            dropAnimator.setResourceRequestTag(resourceRequestTag);
        }

        public float setDelayFactor
        {
            set
            {
                delayFactor = value;
                dropAnimator.setDelayFactor = value;
            }
        }

        public void CascadeAllSymbols(ReelSystem reelSystem, MachineSettings settings, ISpinResult spinResult, Action<Symbol> onSymbolStopped, Action onDone)
        {
            dropAnimator.CascadeAllSymbols(reelSystem, settings, spinResult, onSymbolStopped, onDone);
        }

        /// <summary>
        /// Each cleared symbol shrinks to nothing and hides, its scale put back; then the drop
        /// follows.
        /// </summary>
        public void CascadeCollapsingSymbols(ReelSystem reelSystem, MachineSettings settings, ISpinResult lastSpinResult, ISpinResult nextSpinResult, Action<Symbol> onSymbolStopped, Action onDone)
        {
            string[][] last = lastSpinResult.resultSet.actualSymbolsArray;
            string[][] next = nextSpinResult.resultSet.actualSymbolsArray;
            // Every burst is inserted at time 0 of one flow, so all run in parallel and the flow
            // ends with the last one.
            GoTweenFlow bursts = new GoTweenFlow();
            for (int i = 0; i < reelSystem.reelsList.Count; i++)
            {
                for (int j = 0; j < reelSystem.reelsList[i].symbolList.Count; j++)
                {
                    // Cells are compared by item string; a cell whose item is unchanged neither
                    // bursts nor drops.
                    if (last[i][j] != next[i][j])
                    {
                        Symbol symbol = reelSystem.reelsList[i].symbolList[j];
                        // The scale is saved before the tween so it can be restored once the
                        // symbol is hidden. Otherwise it would still be at zero scale when the
                        // drop shows it again.
                        Vector3 scale = symbol.transform.localScale;
                        bursts.insert(0, symbol.transform.scaleTo(BURST_TIME * delayFactor, Vector3.zero).setOnCompleteHandler(tween =>
                        {
                            symbol.gameObject.SetActive(false);
                            symbol.transform.localScale = scale;
                        }));
                    }
                }
            }
            // The drop starts only after every burst has ended, and it compares the same two
            // results, so exactly the burst cells drop back in.
            bursts.setOnCompleteHandler(tween => dropAnimator.CascadeCollapsingSymbols(reelSystem, settings, lastSpinResult, nextSpinResult, onSymbolStopped, onDone));
            bursts.play();
        }
    }
}
