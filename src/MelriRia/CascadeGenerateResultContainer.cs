using System.Collections.Generic;

namespace MelriRia
{
    /// <summary>
    /// A refilled cascade board and the symbols that were new on it.
    /// </summary>
    public class CascadeGenerateResultContainer
    {
        public ResultSymbolData[][] resultSymbols;
        public List<ResultSymbolData> cascadedSymbols;
    }
}
