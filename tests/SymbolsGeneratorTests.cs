/*
 * Unit tests that check how SymbolsGenerator and SymbolsGeneratorConstReel fill a reel grid. Each
 * test builds MachineSettings and OddsData, calls a generate overload, and asserts on the
 * resulting grid, the board or the odds list. Several tests work from counts: a 5 by 3 grid has 15
 * cells, so fixed counts of special symbols leave the rest to the normal symbol. Tests that depend
 * on random picks either repeat the call many times or use weights heavy enough that the outcome
 * is forced.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRia;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SymbolsGeneratorTests
{
    /// <summary>
    /// Builds one reel's odds from (type, id, weight) tuples, added in order through
    /// setOddsForSymbol.
    /// </summary>
    private static OddsData odds(params (OddsData.SYMBOLS type, string id, int probability)[] entries)
    {
        OddsData oddsData = new OddsData();
        foreach (var entry in entries)
        {
            oddsData.setOddsForSymbol(entry.type, entry.id, entry.probability);
        }
        return oddsData;
    }

    private static int count(string[] cells, string id)
    {
        return cells.Count(cell => cell == id);
    }

    [Fact]
    public void GeneratesAGridOfWeightedPicksWithSpecialsCapped()
    {
        // Two of each special type fit in 15 cells, so with weight 100 against 1 every special
        // hits the cap: 2 S, 2 B and 2 J leave 9 cells of A.
        MachineSettings settings = new MachineSettings { QUANTITY_OF_SPECIAL_SYMBOLS = 2 };
        OddsData reelOdds = odds((OddsData.SYMBOLS.NORMAL, "A", 1), (OddsData.SYMBOLS.SCATTER, "S", 100), (OddsData.SYMBOLS.BONUS, "B", 100), (OddsData.SYMBOLS.JACKPOT, "J", 100));
        List<OddsData> oddsList = new List<OddsData> { reelOdds };

        // Grid indexing is reel first, then row, so grid[i] is reel i with 3 cells.
        string[][] grid = new SymbolsGenerator(settings).generate(5, 3, oddsList);

        Assert.Equal(5, grid.Length);
        Assert.All(grid, reel => Assert.Equal(3, reel.Length));
        string[] cells = grid.SelectMany(reel => reel).ToArray();
        Assert.Equal(2, count(cells, "S"));
        Assert.Equal(2, count(cells, "B"));
        Assert.Equal(2, count(cells, "J"));
        Assert.Equal(9, count(cells, "A"));
        // A single odds entry is expanded to one entry per reel. The scatter weight stays at 100,
        // so the caps don't lower the caller's stored weights.
        Assert.Equal(5, oddsList.Count);
        Assert.Equal(100, reelOdds.odds.Single(entry => entry.itemIdentifier == "S").probability);
    }

    [Fact]
    public void OneSpecialOfEachTypeAReelWhenLimited()
    {
        // The cap of 15 would allow a scatter in every cell, but the per-reel limit leaves exactly
        // one S on each reel.
        MachineSettings settings = new MachineSettings { QUANTITY_OF_SPECIAL_SYMBOLS = 15, LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL = true };
        List<OddsData> oddsList = new List<OddsData> { odds((OddsData.SYMBOLS.NORMAL, "A", 1), (OddsData.SYMBOLS.SCATTER, "S", 1000)) };

        string[][] grid = new SymbolsGenerator(settings).generate(5, 3, oddsList);

        Assert.All(grid, reel => Assert.Equal(1, count(reel, "S")));
    }

    [Fact]
    public void TallWildFillsTheCellsAboveIt()
    {
        MachineSettings settings = new MachineSettings();
        settings.HEIGHT_CONFIGURATION.useTallWilds = true;
        settings.HEIGHT_CONFIGURATION.symbolDimensions.Add(new SymbolDimensions { itemIdentifier = "W", width = 1, height = 2 });
        List<OddsData> oddsList = new List<OddsData> { odds((OddsData.SYMBOLS.NORMAL, "A", 1), (OddsData.SYMBOLS.WILD, "W", 1)) };
        SymbolsGenerator generator = new SymbolsGenerator(settings);

        List<string> reels = new List<string>();
        for (int spin = 0; spin < 100; spin++)
        {
            reels.AddRange(generator.generate(5, 3, oddsList).Select(reel => string.Join("", reel)));
        }

        Assert.DoesNotContain("AWA", reels);
        Assert.Contains("WWA", reels);
    }

    [Fact]
    public void CascadeRefillsOnlyEmptyCellsAndCountsSpecialsOnTheBoard()
    {
        // The board already holds one scatter, which uses up the cap of 1. Every refilled cell
        // must therefore be normal even though S has weight 1000.
        MachineSettings settings = new MachineSettings { QUANTITY_OF_SPECIAL_SYMBOLS = 1 };
        ResultSymbolData scatter = new ResultSymbolData("S", (int)OddsData.SYMBOLS.SCATTER);
        ResultSymbolData normal = new ResultSymbolData("A", (int)OddsData.SYMBOLS.NORMAL);
        ResultSymbolData[][] board =
        {
            new ResultSymbolData[] { null, scatter, null },
            new ResultSymbolData[] { normal, null, normal }
        };
        List<OddsData> oddsList = new List<OddsData> { odds((OddsData.SYMBOLS.NORMAL, "A", 1), (OddsData.SYMBOLS.SCATTER, "S", 1000)) };

        CascadeGenerateResultContainer result = new SymbolsGenerator(settings).generate(board, oddsList);

        Assert.Same(scatter, result.resultSymbols[0][1]);
        Assert.Same(normal, result.resultSymbols[1][0]);
        // cascadedSymbols lists the refilled cells reel by reel, top to bottom. It is compared
        // with board after the call, so the new symbols are written into the passed board, while
        // the existing cells keep their original objects.
        Assert.Equal(new[] { board[0][0], board[0][2], board[1][1] }, result.cascadedSymbols);
        Assert.All(result.cascadedSymbols, symbol => Assert.Equal((int)OddsData.SYMBOLS.NORMAL, symbol.symbolIdentifier));
    }

    [Fact]
    public void NormalSymbolIsPickedOnlyAmongTheListedItems()
    {
        OddsData reelOdds = odds((OddsData.SYMBOLS.NORMAL, "A", 100), (OddsData.SYMBOLS.NORMAL, "B", 1), (OddsData.SYMBOLS.WILD, "W", 100));
        SymbolsGenerator generator = new SymbolsGenerator(new MachineSettings());

        for (int pick = 0; pick < 20; pick++)
        {
            // The allowed list holds only B, so A and the wild are excluded despite their weight
            // of 100. Twenty picks all return B.
            Assert.Equal("B", generator.GetNormalSymbolByOdds(reelOdds, new List<string> { "B" }).itemIdentifier);
        }
    }

    [Fact]
    public void ConstantReelsShowConsecutiveStripCellsWithOneVariableSymbol()
    {
        string[][] strips = ConstantReelsDefinitions.getConstantReelsDefinitions("LuckyLeprechaun");
        SymbolsGeneratorConstReel generator = new SymbolsGeneratorConstReel("LuckyLeprechaun");

        for (int spin = 0; spin < 50; spin++)
        {
            string[][] grid = generator.generate(5, 3, null);
            HashSet<string> variables = new HashSet<string>();
            for (int i = 0; i < 5; i++)
            {
                string[] strip = strips[i];
                // For each reel, finds the first offset where three wrapping strip cells match the
                // grid. A VARIABLE strip cell matches any symbol that is not on that strip.
                int start = Enumerable.Range(0, strip.Length).First(first => Enumerable.Range(0, 3).All(j =>
                {
                    string cell = strip[(first + j) % strip.Length];
                    return cell == grid[i][j] || (cell == "VARIABLE" && !strip.Contains(grid[i][j]));
                }));
                variables.UnionWith(Enumerable.Range(0, 3).Where(j => strip[(start + j) % strip.Length] == "VARIABLE").Select(j => grid[i][j]));
            }
            // The symbols shown at VARIABLE positions must be at most one distinct symbol across
            // all reels. reelArray must still equal the strip definitions after each spin.
            Assert.True(variables.Count <= 1);
            Assert.Equal(strips, generator.reelArray);
        }
    }
}
