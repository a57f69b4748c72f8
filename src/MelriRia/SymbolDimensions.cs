namespace MelriRia
{
    /// <summary>
    /// How many cells an item covers, across reels and down rows.
    /// </summary>
    public class SymbolDimensions
    {
        public string itemIdentifier;
        public int width;
        public int height;
    }
}
