/*
 * Animates a spin result on the reels. Callers set both callbacks before calling animateSpin, then
 * poll IsAnimatingSpin until it returns false.
 */
using System;

namespace MelriRia
{
    /// <summary>
    /// Animates spins on the reels.
    /// </summary>
    public interface ISpinAnimator
    {
        Action onAnimationEnd { get; set; }
        Action<Symbol> onSymbolStoppedOnReel { get; set; }
        void animateSpin(ISpinResult spinResult, SPIN_SPEED_SETTINGS speed);
        void handleInitialresultSetData(ResultSet resultSet);
        void StopReelAnimation(int reelIndex, int currentFirstVisibleSymbolOnReel);
        bool CanStopReelAnimation(int reelIndex);
        bool IsAnimatingSpin();
    }
}
