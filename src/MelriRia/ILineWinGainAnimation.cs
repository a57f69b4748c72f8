using System;

namespace MelriRia
{
    /// <summary>
    /// Shows the amount a line won and reports it back once shown.
    /// </summary>
    public interface ILineWinGainAnimation
    {
        void Reset();
        Action OnPlayLineWinSound { get; set; }
        void ShowLineWinGain(long win, Action<long> onWinGainEnd);
    }
}
