using System.Collections.Generic;
using System.Linq;

namespace MelriRia
{
    /// <summary>
    /// Sizes of the symbols that cover more than one cell.
    /// </summary>
    public class HeightConfiguration
    {
        public bool useTallWilds;
        public List<SymbolDimensions> symbolDimensions = new List<SymbolDimensions>();

        /// <summary>
        /// The tallest listed height, 1 when none is listed.
        /// </summary>
        public int getMaxSymbolHeight()
        {
            return symbolDimensions.Count == 0 ? 1 : symbolDimensions.Max(dimensions => dimensions.height);
        }

        /// <summary>
        /// The listed size of the item, else 1 by 1.
        /// </summary>
        public SymbolDimensions getSymbolDimensionByItemId(string itemIdentifier)
        {
            SymbolDimensions listed = symbolDimensions.Find(dimensions => dimensions.itemIdentifier == itemIdentifier);
            return listed ?? new SymbolDimensions { itemIdentifier = itemIdentifier, width = 1, height = 1 };
        }
    }
}
