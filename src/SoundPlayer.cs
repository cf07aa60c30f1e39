/*
 * Keeps a scene-wide registry of clips from the Sounds resources folder, keyed by clip name, and
 * plays them as one-shot or looping sounds. Awake must run before any static PlaySound call, since
 * it creates the dictionaries. A forced sound mutes the music for the clip's length, and Update
 * counts that time down before unmuting.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundPlayer : MonoBehaviour
{

	public static bool Enabled = true;
	public static SoundPlayer instance;
	static Dictionary<string,AudioClip> sounds;
	static Dictionary<string, AudioSource> soundsLooped;

	void Awake()
	{
		instance = this;
		sounds = new Dictionary<string, AudioClip>();
		soundsLooped = new Dictionary<string, AudioSource>();

		LoadSounds();
	}

	void LoadSounds()
	{
		Object[] soundsObjs = Resources.LoadAll("Sounds");
		foreach(Object soundObj in soundsObjs)
		{
			AudioClip clip = (AudioClip)soundObj;
			// If two clips share a name, the first one loaded is kept.
			if(sounds.ContainsKey(clip.name))
				continue;
			sounds.Add(clip.name, clip);
		}
	}

	void Update()
	{
		if (MusicPlayer.Enabled && muteMusicMode) {
			// A zero deltaTime would stall the countdown, so time scale is set back to 1 first.
			if (Time.deltaTime == 0f)
				Time.timeScale = 1f;
			if (muteMusic > 0) {
				muteMusic -= Time.deltaTime;
			}
			else {
				// When the countdown ends, the time scale is set to 0 and the music is unmuted.
				Time.timeScale = 0f;
				MusicPlayer.Instance.GetComponent<AudioSource>().mute = false;
				muteMusicMode = false;
			}
		}
	}

	public bool PlayLoopSound(string name)
	{
		if(Enabled)
		{
			if(!soundsLooped.ContainsKey(name))
			{
				// Each loop name gets its own AudioSource on this object the first time it is
				// used. Later calls reuse that source and return false while it is still playing.
				soundsLooped.Add(name, gameObject.AddComponent<AudioSource>());
				soundsLooped[name].clip = sounds[name];
				soundsLooped[name].loop = true;
				soundsLooped[name].Play();
				return true;
			}
			else
			{
				if(!soundsLooped[name].isPlaying)
				{
					soundsLooped[name].loop = true;
					soundsLooped[name].Play();
					return true;
				}
				else
				{
					return false;
				}
			}
		}
		else
			return false;
	}

	static bool muteMusicMode = false;
	static float muteMusic = 0f;

	public static void PlaySound(string name, bool forced, Vector3 point)
	{
		if(Enabled)
		{
			try
			{
				// A name with no exact clip is treated as a substring: a random clip whose name
				// contains it is used, so "hit" may play "hit1" or "hit2".
				if(!sounds.ContainsKey(name))
					name = GetRandomSound(name);
				if(forced)
				{
					// Forcing resets the time scale to 1 and mutes the music for the clip's
					// length; Update counts this down.
					Time.timeScale = 1f;
					muteMusicMode = true;
					muteMusic = sounds[name].length;
					MusicPlayer.Instance.GetComponent<AudioSource>().mute = true;
				}
				AudioSource.PlayClipAtPoint(sounds[name], point);
			}
			catch(System.Exception e)
			{
				Debug.Log("No sound founded: " + name + "\n" + e.StackTrace);
			}
		}
	}

	public static void PlaySound(string name, bool forced)
	{
		PlaySound(name, forced, Vector3.zero);
	}

	public static void PlaySound(string name, Vector3 point)
	{
		PlaySound (name, false, point);
	}

	public static void PlaySound(string name)
	{
		PlaySound(name, false, Vector3.zero);
	}

	static string GetRandomSound(string name)
	{
		List<string> soundsNames = new List<string>();
		foreach(KeyValuePair<string, AudioClip> pair in sounds)
		{
			if(pair.Key.Contains(name))
				soundsNames.Add(pair.Key);
		}

		// Scaling Random.value by the match count picks an index; for example, 0.5 with 4 matches
		// gives index 2.
		return soundsNames[(int)(Random.value * soundsNames.Count)];
	}
}
