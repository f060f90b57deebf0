/*
 * Plays clips by name through one AudioSource. instance is set in Awake, so it is null before
 * then; every clip with a matching name plays, and an unknown name plays nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;
	public List<AudioClip> clips = new List<AudioClip>();
	public AudioSource audioSource;

	void Awake()
	{
		instance = this;
	}

	public void playSound(string name, float volume)
	{
		for(int i = 0; i < clips.Count; i++)
		{
			if(clips[i].name == name) audioSource.PlayOneShot(clips[i], volume);
		}
	}
}
