/*
 * Callers set the resource tag and the delay factor first, then drop either every symbol or only
 * the changed ones. onSymbolStopped runs for each landed symbol, and onDone runs once at the end.
 */
using System;

namespace MelriRia
{
    /// <summary>
    /// Drops symbols into the reels for a cascade spin.
    /// </summary>
    public interface ICascadingAnimatorComponent
    {
        void setResourceRequestTag(string resourceRequestTag);
        float setDelayFactor { set; }
        void CascadeAllSymbols(ReelSystem reelSystem, MachineSettings settings, ISpinResult spinResult, Action<Symbol> onSymbolStopped, Action onDone);
        void CascadeCollapsingSymbols(ReelSystem reelSystem, MachineSettings settings, ISpinResult lastSpinResult, ISpinResult nextSpinResult, Action<Symbol> onSymbolStopped, Action onDone);
    }
}
