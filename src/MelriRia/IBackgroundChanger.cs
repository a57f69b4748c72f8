namespace MelriRia
{
    /// <summary>
    /// Swaps a machine's background for a feature and puts it back.
    /// </summary>
    public interface IBackgroundChanger
    {
        void ChangeBackground();
        void RestoreBackground();
    }
}
