using UnityEngine;

/// <summary>
/// One switch for music and one for sounds. Music and the button click play on a kept object made
/// from Prefabs/AudioController on first use; other sounds play on the caller's own AudioSource.
/// </summary>
public static class AudioController {

	static bool isMusic = true;
	static AudioSource music;
	static AudioSource button;

	public static bool IsSound = true;

	/// <summary>
	/// Turning music off stops the background track at once; turning it on resumes it if it was
	/// started before.
	/// </summary>
	public static bool IsMusic {
		get {
			return isMusic;
		}
		set {
			isMusic = value;
			if (music == null)
				return;
			if (!value)
				music.Stop ();
			else if (!music.isPlaying)
				music.Play ();
		}
	}

	static void CreateSources () {
		if (music != null)
			return;
		GameObject go = Object.Instantiate (Resources.Load ("Prefabs/AudioController")) as GameObject;
		Object.DontDestroyOnLoad (go);
		music = go.transform.Find ("Music").GetComponent<AudioSource> ();
		button = go.transform.Find ("Button").GetComponent<AudioSource> ();
	}

	/// <summary>
	/// A null clip plays the source's own clip.
	/// </summary>
	public static void PlaySound (AudioSource source, AudioClip clip) {
		if (!IsSound || source == null)
			return;
		if (clip == null)
			source.Play ();
		else
			source.PlayOneShot (clip);
	}

	public static void PlaySound (AudioSource source) {
		PlaySound (source, null);
	}

	public static void ButtonSound () {
		if (!IsSound)
			return;
		CreateSources ();
		button.Play ();
	}

	public static void BackgroundMusic () {
		CreateSources ();
		if (isMusic && !music.isPlaying)
			music.Play ();
	}

	public static void BackgroundMusicVolume (float volume) {
		CreateSources ();
		music.volume = volume;
	}
}
