// Stand-in for the Unity engine's AudioSource: keeps its state (clip, volume, loop, playing), makes no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;
		float endsAt; // 0: plays until stopped (looping, or a clip of unknown length)

		/// <summary>True from Play until Stop, or until a non-looping clip has run its length.</summary>
		public bool isPlaying
		{
			get { return playing && (endsAt == 0f || Now() < endsAt); }
		}

		public void Play()
		{
			playing = true;
			endsAt = End(clip, loop);
		}

		/// <summary>Plays a clip once over whatever plays, leaving clip unchanged.</summary>
		public void PlayOneShot(AudioClip shot)
		{
			float end = End(shot, false);
			if (!isPlaying)
				endsAt = end;
			else if (endsAt != 0f)
				endsAt = end == 0f ? 0f : Mathf.Max(endsAt, end);
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}

		static float End(AudioClip c, bool loops)
		{
			return loops || c == null || c.length <= 0f ? 0f : Now() + c.length;
		}

		// Sound runs on unscaled time.
		static float Now()
		{
			return Time.realtimeSinceStartup;
		}
	}
}
