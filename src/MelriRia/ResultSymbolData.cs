namespace MelriRia
{
    /// <summary>
    /// A symbol on a cascade board; symbolIdentifier is its OddsData.SYMBOLS type.
    /// </summary>
    public class ResultSymbolData
    {
        public string symbolName;
        public int symbolIdentifier;

        public ResultSymbolData(string symbolName, int symbolIdentifier)
        {
            this.symbolName = symbolName;
            this.symbolIdentifier = symbolIdentifier;
        }
    }
}
