// Stand-in for the Unity engine: AudioClip and AudioSource. They keep state and play nothing;
// every clip started is listed in AudioSource.Played for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>The clips started, in order ("name" or "name (loop)").</summary>
		public static readonly List<string> Played = new List<string>();

		public bool loop;
		public float volume = 1f;
		public bool mute;
		AudioClip current;
		bool playing;
		bool paused;
		float position;

		/// <summary>Another clip stops what the source played or held paused.</summary>
		public AudioClip clip
		{
			get { return current; }
			set
			{
				if ((object)value != current) Stop();
				current = value;
			}
		}

		public bool isPlaying
		{
			get { return playing && !paused && clip != null && (loop || position < clip.length); }
		}

		public void Play()
		{
			if (paused && playing)
			{
				paused = false;
				return;
			}
			if (clip == null) return;
			paused = false;
			playing = true;
			position = 0;
			Played.Add(clip.name + (loop ? " (loop)" : string.Empty));
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (oneShot != null) Played.Add(oneShot.name);
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		public void Pause()
		{
			if (playing) paused = true;
		}

		internal override void Tick(float deltaTime)
		{
			if (playing && !paused) position += Time.timeScale > 0 ? deltaTime / Time.timeScale : 0;
		}
	}
}
