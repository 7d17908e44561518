/*
 * Keeps one background music player across scenes. Through the static First flag, the first
 * instance loads five clips, plays a random one and is kept alive across scene loads, while later
 * instances destroy their GameObject. Each frame while "Music" is 1, it starts a different random
 * clip once playback ends; any other stored value stops playback.
 */
using UnityEngine;
using System.Collections.Generic;

public class MusicPlayer : MonoBehaviour 
{
	List<AudioClip> songs;
	AudioSource songSource;
	int lastSong;

	static bool First = true;
	void Start ()
	{
		// Seeds Unity's random generator with the current millisecond, 0 to 999.
		Random.seed = System.DateTime.Now.Millisecond;
		if(First)
		{
			First = false;
			songs = new List<AudioClip>();
			songs.Add(Resources.Load("Music/designed-to-inspire") as AudioClip);
			songs.Add(Resources.Load("Music/early-dew") as AudioClip);
			songs.Add(Resources.Load("Music/inspirational-piano-background") as AudioClip);
			songs.Add(Resources.Load("Music/lasting-memoriese") as AudioClip);
			songs.Add(Resources.Load("Music/the-secret-place") as AudioClip);
	
			songSource = gameObject.AddComponent("AudioSource") as AudioSource;
		
			lastSong = Random.Range(0,songs.Count);
			songSource.clip = songs[lastSong];
			songSource.loop = false;
			songSource.Play();
			DontDestroyOnLoad(songSource);
		}
		else
		{
			Destroy(gameObject);
			enabled = false;
		}
	}
	// Update is called once per frame
	void Update ()
	{
		// With no "Music" key, Update does nothing, so only the first clip plays.
		if(PlayerPrefs.HasKey("Music"))
		{
			if(PlayerPrefs.GetInt("Music") == 1)
			{
				if(!songSource.isPlaying)
				{
					int newSong = Random.Range(0,songs.Count);
					// Rerolls until the pick differs from the last clip, which needs at least two
					// clips; there are five here.
					while(lastSong == newSong)
					{
						newSong = Random.Range(0,songs.Count);
					}
					lastSong = newSong;
					songSource.clip = songs[lastSong];
					songSource.loop = false;
					songSource.Play();
				}
			}
			else
			{
				songSource.Stop();
			}
		}
	}
}
