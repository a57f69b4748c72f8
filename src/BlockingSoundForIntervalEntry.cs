using UnityEngine;
using System;

/// <summary>
/// Blocking sound for interval entry.
/// </summary>
public class BlockingSoundForIntervalEntry
{
	public string entryTag;
	public float secondsInterval;
	/// <summary>
	/// Set at construction, so the first interval counts from when the entry is created.
	/// </summary>
	public DateTime lastPlayed;

	public BlockingSoundForIntervalEntry(string tag, float interval)
	{
		entryTag = tag;
		secondsInterval = interval;
		lastPlayed = DateTime.Now;
	}
}
