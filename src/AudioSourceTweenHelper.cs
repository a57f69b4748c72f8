/*
 * Exposes a stored AudioSource's volume as one float property, reading and writing the source
 * directly on each access.
 */
using UnityEngine;

public class AudioSourceTweenHelper {
	public AudioSource _audioSource;

	public AudioSourceTweenHelper(AudioSource audioSource){
		_audioSource = audioSource;
	}
	
	public float volumeProp
	{
		get { return _audioSource.volume; }
		set { _audioSource.volume = value; }
	}
}
