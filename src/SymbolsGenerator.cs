/*
 * Builds random symbol grids for a slot machine from weighted odds for each reel. The grid
 * overload fills each column top to bottom, with extra rows above the visible area so that
 * multi-cell symbols can hang into view. It caps scatter, bonus and jackpot symbols by the machine
 * settings, then trims the extra rows and can lay out tall wilds. The cascade overload fills only
 * the empty cells of an existing grid under the same caps. Both exclude a symbol type by setting
 * its odds to zero in a per-column copy, which pickSymbol then never selects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using MelriRia;



public class SymbolsGenerator : ISymbolsGenerator
{
    private MachineSettings settings;

    public SymbolsGenerator(MachineSettings settings)
    {
        this.settings = settings;
    }

    /// <summary>
    /// Returns a columns-by-rows array of item identifiers, and may extend oddsList in place.
    /// </summary>
    public string[][] generate(int columns, int rows, List<OddsData> oddsList)
    {
        int maxHeight = settings.HEIGHT_CONFIGURATION.getMaxSymbolHeight();
        // For example, 3 rows with a tallest symbol of 2 give 5 working rows; rows 0 and 1 are a
        // buffer that is dropped at the end.
        int actualRows = rows + maxHeight;
        string[][] generatedSymbols = new string[columns][];
        for (int i = 0; i < columns; i++)
        {
            generatedSymbols[i] = new string[actualRows];
            for (int j = 0; j < actualRows; j++)
            {
                generatedSymbols[i][j] = null;
            }
        }

        // A list shorter than the column count is padded by cloning the previous entry. With 3
        // odds entries and 5 columns, columns 3 and 4 reuse column 2's odds. This changes the
        // caller's list.
        for (int j = 0; j < columns; j++)
        {
            if (oddsList.Count == j)
            {
                oddsList.Add(oddsList[j - 1].Clone());
            }
        }

        // These counts run across all columns, so QUANTITY_OF_SPECIAL_SYMBOLS caps the whole grid,
        // not each reel.
        int bonuses = 0;
        int jackpots = 0;
        int scatters = 0;
        for (int i = 0; i < columns; i++)
        {
            // Each column works on its own copy, so zeroed odds never leak into oddsList or into
            // other columns. The grid-wide caps are applied again to each new copy at every empty
            // cell.
            OddsData clonedOdds = oddsList[i].Clone();
            for (int j = 0; j < actualRows; j++)
            {
                // Cells already covered by an earlier multi-cell symbol are skipped.
                if (generatedSymbols[i][j] == null)
                {
					// Once a count reaches the cap, that type's odds are zero for every later pick
					// in the grid.
					if(settings.QUANTITY_OF_SPECIAL_SYMBOLS <= bonuses)
					{
						clonedOdds.setOddForSymbol(OddsData.SYMBOLS.BONUS, 0);
					}

					if(settings.QUANTITY_OF_SPECIAL_SYMBOLS <= jackpots)
					{
						clonedOdds.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 0);
					}
				
					if(settings.QUANTITY_OF_SPECIAL_SYMBOLS <= scatters)
					{
						clonedOdds.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 0);
					}
                    SymbolOddsData chosenSymbol = pickSymbol(clonedOdds);

                    SymbolDimensions dimen = settings.HEIGHT_CONFIGURATION.getSymbolDimensionByItemId(chosenSymbol.itemIdentifier);

                    OddsData.SYMBOLS type = chosenSymbol.symbolType;
                    // Only picks in the visible rows count toward the caps and the one-per-reel
                    // rule; picks in the buffer rows do not.
                    if (maxHeight <= j)
                    {
                        if (type == OddsData.SYMBOLS.SCATTER)
                        {
                            scatters++;
							// With the one-per-reel rule, the type is zeroed for the rest of this
							// column only, since the next column starts from a fresh copy.
							if(settings.LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL)
							{
								clonedOdds.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 0);
							}
                        }
                        else if (type == OddsData.SYMBOLS.BONUS)
                        {
                            bonuses++;
							if(settings.LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL)
							{
								clonedOdds.setOddForSymbol(OddsData.SYMBOLS.BONUS, 0);
							}
                        }
                        else if (type == OddsData.SYMBOLS.JACKPOT)
                        {
                            jackpots++;
							if(settings.LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL)
							{
								clonedOdds.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 0);
							}
                        }
                    }

                    generatedSymbols[i][j] = chosenSymbol.itemIdentifier;

                    // Without tall wilds, a symbol with dimensions claims a block of width by
                    // height cells, running right and downward from its cell. The block is clipped
                    // at the grid edges and never overwrites a filled cell. Only the anchor cell
                    // counts toward the caps, and a null dimension leaves a single cell.
                    if (!settings.HEIGHT_CONFIGURATION.useTallWilds)
                    {
                        if (dimen != null)
                        {
                            for (int k = 0; k < dimen.height; k++)
                            {
                                for (int l = 0; l < dimen.width; l++)
                                {
                                    int column = l + i;
                                    int row = j + k;
                                    if (column < columns && row < actualRows)
                                    {
                                        if (generatedSymbols[column][row] == null)
                                        {
                                            generatedSymbols[column][row] = chosenSymbol.itemIdentifier;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        string[][] result = new string[columns][];
        for (int i = 0; i < columns; i++)
        {
            result[i] = new string[rows];
            for (int j = 0; j < rows; j++)
            {
                // Visible row j comes from working row j + maxHeight, so a block that started in
                // the buffer shows only its lower part.
                result[i][j] = generatedSymbols[i][j + maxHeight];
            }
        }
        if(settings.HEIGHT_CONFIGURATION.useTallWilds)
        {
            result = fixTallWilds(result, settings.HEIGHT_CONFIGURATION);
        }
        return result;
    }

    /// <summary>
    /// Stretches each symbol upward over its height in rows. In each column the bottom run of equal
    /// identifiers is left as it is. Above that run, each pass takes the symbol at r, writes it
    /// over height cells from r upward, then continues above them.
    /// </summary>
    private string[][] fixTallWilds(string[][] reelArray, HeightConfiguration config)
    {
        int cols = reelArray.Length;
        int rows = reelArray[0].Length;

        for (int col = 0; col < cols; col++)
        {
            int r = rows - 2;

            // For example, take the column A, W, B, C where W is two cells high and the others
            // one. B and C differ, so r starts at 2: B keeps row 2, and W fills rows 1 and 0,
            // replacing A.
            while (0 <= r && reelArray[col][r] == reelArray[col][r + 1])
            {
                r--;
            }

            while (0 <= r)
            {
                string val = reelArray[col][r];
                // Every identifier in the grid needs a dimension entry for this lookup.
                int height = config.getSymbolDimensionByItemId(val).height;
                for (; 0 < height && 0 <= r; r--, height--)
                {
                    reelArray[col][r] = val;
                }
            }
        }

        return reelArray;
    }

    /// <summary>
    /// Fills the null cells of an existing cascade grid in place. It returns both the filled grid
    /// and the list of newly created symbols.
    /// </summary>
    public CascadeGenerateResultContainer generate(ResultSymbolData[][] existingResult, List<OddsData> oddsList)
    {
        for (int j = 0; j < existingResult.Length; j++)
        {
            if (oddsList.Count == j)
            {
                oddsList.Add(oddsList[j - 1].Clone());
            }
        }

        // Special symbols already on the grid count toward the caps before any new pick.
        int priorBonusCount = 0;
        int priorJackpotCount = 0;
        int priorScatterCount = 0;
        for (int i = 0; i < existingResult.Length; i++)
        {
            for (int j = 0; j < existingResult[i].Length; j++)
            {
                if (existingResult[i][j] != null)
                {
                    OddsData.SYMBOLS resultSymbolType = (OddsData.SYMBOLS)existingResult[i][j].symbolIdentifier;
                    if (resultSymbolType == OddsData.SYMBOLS.SCATTER)
                    {
                        priorScatterCount++;
                    }
                    else if (resultSymbolType == OddsData.SYMBOLS.BONUS)
                    {
                        priorBonusCount++;
                    }
                    else if (resultSymbolType == OddsData.SYMBOLS.JACKPOT)
                    {
                        priorJackpotCount++;
                    }
                }
            }
        }

        CascadeGenerateResultContainer finalResult = new CascadeGenerateResultContainer();
        finalResult.cascadedSymbols = new List<ResultSymbolData>();
        for (int i = 0; i < existingResult.Length; i++)
        {
            // Per column, types already present in the column are zeroed when the one-per-reel
            // rule is on, so a refill cannot add a second one.
            OddsData clonedOddsForColumn = oddsList[i].Clone();

            for (int j = 0; j < existingResult[i].Length; j++)
            {
                if (existingResult[i][j] != null)
                {
                    OddsData.SYMBOLS resultSymbolType = (OddsData.SYMBOLS)existingResult[i][j].symbolIdentifier;
                    if (resultSymbolType == OddsData.SYMBOLS.SCATTER)
                    {
                        if(settings.LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL)
						{
							clonedOddsForColumn.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 0);
						}
                    }
                    else if (resultSymbolType == OddsData.SYMBOLS.BONUS)
                    {
                        if(settings.LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL)
						{
							clonedOddsForColumn.setOddForSymbol(OddsData.SYMBOLS.BONUS, 0);
						}
                    }
                    else if (resultSymbolType == OddsData.SYMBOLS.JACKPOT)
                    {
                        if(settings.LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL)
						{
							clonedOddsForColumn.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 0);
						}
                    } 
                }
            }

          
                for (int j = 0; j < existingResult[i].Length; j++)
                {
                    if (existingResult[i][j] == null)
                    {
						// These are the same grid-wide caps as in the grid overload, checked
						// before every pick with counts that include earlier refills.
						if(settings.QUANTITY_OF_SPECIAL_SYMBOLS <= priorBonusCount)
						{
							clonedOddsForColumn.setOddForSymbol(OddsData.SYMBOLS.BONUS, 0);
						}

						if(settings.QUANTITY_OF_SPECIAL_SYMBOLS <= priorJackpotCount)
						{
							clonedOddsForColumn.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 0);
						}
						
						if(settings.QUANTITY_OF_SPECIAL_SYMBOLS <= priorScatterCount)
						{
							clonedOddsForColumn.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 0);
						}

                        SymbolOddsData newResultSymbol = pickSymbol(clonedOddsForColumn);
                        OddsData.SYMBOLS newSymbolType = newResultSymbol.symbolType;
                        
                        if (newSymbolType == OddsData.SYMBOLS.SCATTER)
                        {
                            priorScatterCount++;

                            if(settings.LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL)
							{
								clonedOddsForColumn.setOddForSymbol(OddsData.SYMBOLS.SCATTER, 0);
							}
                        }
                        else if (newSymbolType == OddsData.SYMBOLS.BONUS)
                        {
                            priorBonusCount++;

                            if(settings.LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL)
							{
								clonedOddsForColumn.setOddForSymbol(OddsData.SYMBOLS.BONUS, 0);
							}
                        }
                        else if (newSymbolType == OddsData.SYMBOLS.JACKPOT)
                        {
                            priorJackpotCount++;

                            if(settings.LIMIT_SPECIAL_SYMBOLS_TO_ONE_PER_REEL)
							{
								clonedOddsForColumn.setOddForSymbol(OddsData.SYMBOLS.JACKPOT, 0);
							}
                        }

                        // New cells carry the symbol type's name and numeric value, not the item
                        // identifier picked from the odds.
                        ResultSymbolData data = new ResultSymbolData(newResultSymbol.symbolType.ToString(), (int)newResultSymbol.symbolType);
				    	// Added column by column, top to bottom within each column.
				    	finalResult.cascadedSymbols.Add(data);
                    	existingResult[i][j] = data;

                    }
                }
            
        }
        // The returned grid is the same array that was passed in, now with every null cell filled.
        finalResult.resultSymbols = existingResult;
        return finalResult;
    }

    /// <summary>
    /// Weighted pick: draws an integer in [0, total) and returns the first entry whose running sum
    /// exceeds the draw. For example, probabilities 5, 3 and 2 with a draw of 6 give running sums
    /// of 5 and then 8, so the second entry wins. A zero-probability entry never raises the sum, so
    /// it is never chosen.
    /// </summary>
    private SymbolOddsData pickSymbol(OddsData oddsData)
    {
        int totalProbability = 0;
        for (int i = 0; i < oddsData.odds.Count; i++)
        {
            totalProbability += oddsData.odds[i].probability;
        }
        int random = UnityEngine.Random.Range(0, totalProbability);

        int curRange = 0;
        for (int i = 0; i < oddsData.odds.Count; i++)
        {
            curRange += oddsData.odds[i].probability;
            if (random < curRange)
            {
                return oddsData.odds[i];
            }
        }

        // Reached only when no running sum exceeds the draw.
        return oddsData.odds[0];
    }
    
    /// <summary>
    /// Keeps only the entries whose item identifier is in the given list, with their probabilities,
    /// and picks among those.
    /// </summary>
    public SymbolOddsData GetNormalSymbolByOdds(OddsData oddsData, List<string> m_PossibleSymbolsToReplace)
    {
        OddsData clone = new OddsData();

        for (int i = 0; i < oddsData.odds.Count; i++)
        {
            SymbolOddsData oddsForSymbol = oddsData.odds[i];

            if (m_PossibleSymbolsToReplace.Contains(oddsForSymbol.itemIdentifier))
            {
                clone.setOddsForSymbol(oddsForSymbol.symbolType, oddsForSymbol.itemIdentifier, oddsForSymbol.probability);
            }
        }
        return pickSymbol(clone);
    }
    
}
