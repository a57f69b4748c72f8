using System.Collections.Generic;

namespace MelriRia
{
    /// <summary>
    /// Produces a reel result of item identifiers, one array a reel.
    /// </summary>
    public interface ISymbolsGenerator
    {
        string[][] generate(int columns, int rows, List<OddsData> oddsList);
    }
}
