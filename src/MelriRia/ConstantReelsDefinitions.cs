using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRia
{
    /// <summary>
    /// The base reel strips of the machines whose reels are fixed. A VARIABLE cell shows one of the
    /// machine's variable symbols, chosen again for each spin.
    /// </summary>
    public static class ConstantReelsDefinitions
    {
        private const string VARIABLE_SYMBOL = "VARIABLE";

        private static readonly Dictionary<string, string[][]> baseReels = new Dictionary<string, string[][]>
        {
            {
                "LuckyLeprechaun", new string[][]
                {
                    new string[] { "CLOVER", "HAT", "VARIABLE", "COIN", "PIPE", "HORSESHOE", "WILD", "HAT", "COIN", "SCATTER" },
                    new string[] { "HAT", "COIN", "CLOVER", "VARIABLE", "HORSESHOE", "PIPE", "COIN", "WILD", "CLOVER", "HAT" },
                    new string[] { "PIPE", "SCATTER", "HAT", "CLOVER", "VARIABLE", "COIN", "HORSESHOE", "HAT", "WILD", "COIN" },
                    new string[] { "COIN", "HORSESHOE", "PIPE", "HAT", "CLOVER", "VARIABLE", "HAT", "COIN", "SCATTER", "PIPE" },
                    new string[] { "HORSESHOE", "CLOVER", "COIN", "WILD", "HAT", "PIPE", "VARIABLE", "CLOVER", "COIN", "HAT" }
                }
            }
        };

        private static readonly Dictionary<string, string[]> variableSymbols = new Dictionary<string, string[]>
        {
            { "LuckyLeprechaun", new string[] { "POT_OF_GOLD", "RAINBOW", "LEPRECHAUN" } }
        };

        /// <summary>
        /// A fresh copy of the machine's base strips.
        /// </summary>
        public static string[][] getConstantReelsDefinitions(string machineTag)
        {
            return baseReels[machineTag].Select(reel => (string[])reel.Clone()).ToArray();
        }

        /// <summary>
        /// Writes one of the machine's variable symbols, picked at random, into every VARIABLE cell.
        /// </summary>
        public static void assignVariableSymbols(string[][] reels, string machineTag)
        {
            string[] candidates = variableSymbols[machineTag];
            string chosen = candidates[UnityEngine.Random.Range(0, candidates.Length)];
            foreach (string[] reel in reels)
            {
                for (int i = 0; i < reel.Length; i++)
                {
                    if (reel[i] == VARIABLE_SYMBOL)
                    {
                        reel[i] = chosen;
                    }
                }
            }
        }

        /// <summary>
        /// True when the machine's strips hold VARIABLE cells, which a spin overwrites.
        /// </summary>
        public static bool ShouldResetReelAfterSpin(string machineTag)
        {
            return baseReels[machineTag].Any(reel => Array.IndexOf(reel, VARIABLE_SYMBOL) >= 0);
        }
    }
}
