/*
 * Plays one-shot sounds by name through one shared AudioSource, made on first use, and caches each
 * loaded clip until Purge.
 */
using UnityEngine;
using System.Collections.Generic;

public class AUDIO {

	static AudioSource source;
	static Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

	/// <summary>
	/// Plays Resources/Audio/NAME once. Loaded clips are cached until Purge.
	/// </summary>
	static public void Play ( string name, float volume ) {
		// A destroyed source compares equal to null, so a new one is made after a scene load
		// removes it.
		if (null == source) source = new GameObject( "AUDIO" ).AddComponent<AudioSource>();
		AudioClip clip;
		if (!clips.TryGetValue( name, out clip )) {
			clip = Resources.Load<AudioClip>( "Audio/" + name );
			clips[name] = clip;
		}
		source.PlayOneShot( clip, volume );
	}

	static public void PlayTap () {
		Play( "tap", 0.5f );
	}

	static public void Purge () {
		clips.Clear();
	}
}
