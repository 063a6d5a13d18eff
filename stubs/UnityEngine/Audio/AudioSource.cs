// Stand-in for the Unity engine's AudioSource: keeps its state (clip, volume, loop, playing), makes no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		bool playing;

		/// <summary>True from Play until Stop.</summary>
		public bool isPlaying
		{
			get { return playing; }
		}

		public void Play()
		{
			playing = true;
		}

		/// <summary>Plays a clip once over whatever plays, leaving clip unchanged.</summary>
		public void PlayOneShot(AudioClip shot)
		{
			playing = true;
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
