namespace MelriRia
{
    /// <summary>
    /// The weight of one item on a reel.
    /// </summary>
    public class SymbolOddsData
    {
        public OddsData.SYMBOLS symbolType;
        public string itemIdentifier;
        public int probability;
    }
}
