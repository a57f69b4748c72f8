namespace MelriRia
{
    /// <summary>
    /// The item identifiers a spin shows, actualSymbolsArray[reel][row].
    /// </summary>
    public class ResultSet
    {
        public string[][] actualSymbolsArray;
    }
}
