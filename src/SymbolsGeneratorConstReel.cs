/*
 * Produces spin grids from fixed reel strips for a machine tag instead of from odds. Each column
 * picks a start position on its strip by weight and copies consecutive entries, wrapping to the
 * start of the strip at its end. The strips are loaded by tag on construction and passed to
 * assignVariableSymbols before every draw. They are reloaded afterwards when the definitions say
 * the reel should reset.
 */
using UnityEngine;
using System.Collections.Generic;
using MelriRia;

public class SymbolsGeneratorConstReel : ISymbolsGenerator
{
    public string[][] reelArray;
    public int[][] reelWeights;

    private string machineTag;

    public SymbolsGeneratorConstReel(string machineTag)
    {
        this.machineTag = machineTag;
        resetReelToOriginalReel();
        setWeightArrayUniform();
    }

    /// <summary>
    /// The oddsList argument is not read here.
    /// </summary>
    public string[][] generate(int columns, int rows, List<OddsData> oddsList)
    {
        ConstantReelsDefinitions.assignVariableSymbols(reelArray, machineTag);
        string[][] result = new string[columns][];
        int index_start = 0;
        for (int i = 0; i < columns; i++)
        {
            result[i] = new string[rows];
            index_start = getStartRow(i);
            for (int j = rows - 1; j >= 0; j--)
            {
                if ((j + index_start) < reelArray[i].Length)
                {
                    result[i][j] = reelArray[i][j + index_start];
                }
                else
                {
                    // The wrapped index equals j + index_start minus the strip length. For
                    // example, a 10-entry strip with start 8 and 3 rows gives strip positions 8, 9
                    // and 0.
                    result[i][j] = reelArray[i][j - 1 - (reelArray[i].Length - index_start - 1)];
                }
            }
        }
        if (ConstantReelsDefinitions.ShouldResetReelAfterSpin(machineTag) == true)
        {
            resetReelToOriginalReel();
        }
        return result;
    }

    private int getStartRow(int reelnumber)
    {
        int total = 0;
        for (int i = 0; i < reelWeights[reelnumber].Length; i++)
        {
            total = total + reelWeights[reelnumber][i];
        }
        // Draws from 1 to total inclusive and subtracts weights until the value reaches zero or
        // below. For example, weights 1, 1 and 1 with a draw of 2 reach zero at index 1.
        int random = UnityEngine.Random.Range(1, total + 1);
        // Find random index using weights in reelWeights
        for (int i = 0; i < reelWeights[reelnumber].Length; i++)
        {
            random = random - reelWeights[reelnumber][i];
            if (random <= 0)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Gives one weight per strip entry, all equal to 1, so every start position is equally likely.
    /// The array is sized from the strips loaded at the time of the call.
    /// </summary>
    public void setWeightArrayUniform()
    {
        reelWeights = new int[reelArray.Length][];

        for (int i = 0; i < reelArray.Length; i++)
        {
            reelWeights[i] = new int[reelArray[i].Length];

            for (int j = 0; j < reelArray[i].Length; j++)
            {
                reelWeights[i][j] = 1;
            }
        }
    }

    public static string[][] GetConstantReelsDefinitionsByMachineTag(string machineTag)
    {
        return ConstantReelsDefinitions.getConstantReelsDefinitions(machineTag);
    }

    public void SetConstantReelsDefinitionsByTag(string Tag)
    {
        reelArray = ConstantReelsDefinitions.getConstantReelsDefinitions(Tag);
    }

    public void resetReelToOriginalReel()
    {
        reelArray = ConstantReelsDefinitions.getConstantReelsDefinitions(machineTag);
    }
}
