using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    /// <summary>
    /// The reels of a machine and the strips they show; symbol (reel i, row j) stands at (i, -j).
    /// </summary>
    public class ReelSystem
    {
        public List<Reel> reelsList = new List<Reel>();
        private string[][] strips;

        public ReelSystem(int reels, int rows)
        {
            for (int i = 0; i < reels; i++)
            {
                Reel reel = new Reel();
                for (int j = 0; j < rows; j++)
                {
                    Symbol symbol = new GameObject("Symbol").AddComponent<Symbol>();
                    symbol.transform.position = new Vector3(i, -j, 0);
                    reel.symbolList.Add(symbol);
                }
                reelsList.Add(reel);
            }
        }

        public void loadSymbols(string[][] symbols)
        {
            strips = symbols;
        }

        /// <summary>
        /// Gives the reel's symbols the strip's item identifiers from that index on, wrapping at
        /// the strip's end.
        /// </summary>
        public void populateStrip(int reelIndex, int firstVisibleSymbolIndex)
        {
            List<Symbol> symbols = reelsList[reelIndex].symbolList;
            string[] strip = strips[reelIndex];
            for (int j = 0; j < symbols.Count; j++)
            {
                symbols[j].itemIdentifier = strip[(firstVisibleSymbolIndex + j) % strip.Length];
            }
        }
    }
}
