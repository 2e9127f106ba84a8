/*
 * Wraps the option screen's audio sources, keyed by their order under the given object, and
 * records each source's starting volume as its maximum.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class OptionSoundManager
{
	private Dictionary<int, AudioSource> indexToAudioSource;
	private Dictionary<AudioSource, float> audioSourceMaxVolume;

	public OptionSoundManager(GameObject soundSourcesObject)
	{
		List<AudioSource> audioSources = soundSourcesObject.GetComponentsInChildren<AudioSource>().ToList();
		indexToAudioSource = audioSources.ToDictionary(item => (audioSources.IndexOf(item)), item => item);
		audioSourceMaxVolume = indexToAudioSource.ToDictionary(item => (item.Value), item => item.Value.volume);
	}

	public void chooseMusicStyle(int musicNumber)
	{
		// Style 0 enables source 0 and disables source 1, style 1 does the reverse, and any other
		// value changes nothing.
		switch (musicNumber)
		{
			case 0:
				setMusicStyle(musicNumber, 1);
				break;

			case 1:
				setMusicStyle(musicNumber, 0);
				break;
		}
	}

	private void setMusicStyle(int clean, int crushers)
	{
		indexToAudioSource[clean].enabled = true;
		indexToAudioSource[crushers].enabled = false;
	}

	public void setVolume(float volume)
	{
		// Volume is a percentage of each source's recorded maximum; for example, 50 turns a 0.8
		// source into 0.4.
		float temp = volume / 100;
		foreach (AudioSource audioSource in indexToAudioSource.Values)
		{
			audioSource.volume = audioSourceMaxVolume[audioSource] * temp;
		}
	} 
}
