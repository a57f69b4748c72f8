using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// Drops symbols into their places from one reel height above, reel after reel; every time is
    /// scaled by the delay factor.
    /// </summary>
    public class CascadingAnimatorComponent : ICascadingAnimatorComponent
    {
        private const float DROP_TIME = 0.3f;
        private const float REEL_DELAY = 0.1f;

        private float delayFactor = 1f;
        private string resourceRequestTag = string.Empty;

        public void setResourceRequestTag(string resourceRequestTag)
        {
            this.resourceRequestTag = resourceRequestTag;
        }

        public float setDelayFactor
        {
            set { delayFactor = value; }
        }

        /// <summary>
        /// Time between one reel's drop and the next one's.
        /// </summary>
        protected virtual float reelDelay
        {
            get { return REEL_DELAY; }
        }

        public void CascadeAllSymbols(ReelSystem reelSystem, MachineSettings settings, ISpinResult spinResult, Action<Symbol> onSymbolStopped, Action onDone)
        {
            dropSymbols(reelSystem, null, spinResult.resultSet.actualSymbolsArray, onSymbolStopped, onDone);
        }

        /// <summary>
        /// Drops in only the cells whose item differs between the two results; onDone at once when
        /// none does.
        /// </summary>
        public void CascadeCollapsingSymbols(ReelSystem reelSystem, MachineSettings settings, ISpinResult lastSpinResult, ISpinResult nextSpinResult, Action<Symbol> onSymbolStopped, Action onDone)
        {
            dropSymbols(reelSystem, lastSpinResult.resultSet.actualSymbolsArray, nextSpinResult.resultSet.actualSymbolsArray, onSymbolStopped, onDone);
        }

        /// <summary>
        /// Hides each dropping symbol and gives it its next item; it shows again when its drop
        /// begins. Without last, every symbol drops.
        /// </summary>
        private void dropSymbols(ReelSystem reelSystem, string[][] last, string[][] next, Action<Symbol> onSymbolStopped, Action onDone)
        {
            int dropping = 0;
            for (int i = 0; i < reelSystem.reelsList.Count; i++)
            {
                List<Symbol> symbols = reelSystem.reelsList[i].symbolList;
                for (int j = 0; j < symbols.Count; j++)
                {
                    if (last != null && last[i][j] == next[i][j])
                    {
                        continue;
                    }
                    Symbol symbol = symbols[j];
                    Vector3 place = symbol.transform.position;
                    symbol.gameObject.SetActive(false);
                    symbol.itemIdentifier = next[i][j];
                    dropping++;
                    AbstractGoTween drop = symbol.transform.positionTo(DROP_TIME * delayFactor, place).setOnBeginHandler(tween =>
                    {
                        symbol.transform.position = place + new Vector3(0, symbols.Count, 0);
                        symbol.gameObject.SetActive(true);
                    });
                    new GoTweenChain().appendDelay(i * reelDelay * delayFactor).append(drop).setOnCompleteHandler(tween =>
                    {
                        onSymbolStopped(symbol);
                        if (--dropping == 0)
                        {
                            onDone();
                        }
                    }).play();
                }
            }
            if (dropping == 0)
            {
                onDone();
            }
        }
    }
}
