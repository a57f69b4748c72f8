using System.Collections.Generic;

namespace MelriRia
{
    /// <summary>
    /// Weighted odds of the symbols one reel can show.
    /// </summary>
    public class OddsData
    {
        public enum SYMBOLS
        {
            NORMAL,
            WILD,
            SCATTER,
            BONUS,
            JACKPOT
        }

        public List<SymbolOddsData> odds = new List<SymbolOddsData>();

        /// <summary>
        /// Deep copy: changing the clone's odds never changes these.
        /// </summary>
        public OddsData Clone()
        {
            OddsData clone = new OddsData();
            foreach (SymbolOddsData entry in odds)
            {
                clone.odds.Add(new SymbolOddsData { symbolType = entry.symbolType, itemIdentifier = entry.itemIdentifier, probability = entry.probability });
            }
            return clone;
        }

        /// <summary>
        /// Sets the probability of every entry of that symbol type.
        /// </summary>
        public void setOddForSymbol(SYMBOLS symbolType, int probability)
        {
            foreach (SymbolOddsData entry in odds)
            {
                if (entry.symbolType == symbolType)
                {
                    entry.probability = probability;
                }
            }
        }

        /// <summary>
        /// Sets the probability of that item, adding its entry when absent.
        /// </summary>
        public void setOddsForSymbol(SYMBOLS symbolType, string itemIdentifier, int probability)
        {
            SymbolOddsData entry = odds.Find(odd => odd.itemIdentifier == itemIdentifier);
            if (entry == null)
            {
                entry = new SymbolOddsData { itemIdentifier = itemIdentifier };
                odds.Add(entry);
            }
            entry.symbolType = symbolType;
            entry.probability = probability;
        }
    }
}
