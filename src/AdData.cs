/*
 * Plain settable holder for two URL strings and a whole-second duration, with strings starting
 * empty.
 */
using UnityEngine;

public class AdData
{
    public AdData()
    {
        ImageURL = string.Empty;
        AdURL = string.Empty;
        Duration_Sec = 5; // Default to 5 seconds
    }

    public string ImageURL { get; set; }
    public string AdURL { get; set; }
    public int Duration_Sec { get; set; }
}
