// Stand-in for the game engine (UnityEngine): audio as printed lines (AudioClip placeholders, AudioSource).
using System;

namespace UnityEngine
{
	// A named placeholder for a sound.
	public class AudioClip : Object
	{
		public AudioClip()
		{
		}
	}

	// Instead of sound, each Play, PlayOneShot and Stop prints one line:
	// "audio: SOURCE_OBJECT play CLIP", with " (muted)" when muted and " (disabled)" when it cannot play.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;
		[NonSerialized] bool m_Playing;

		public bool isPlaying
		{
			get { return m_Playing; }
		}

		// A disabled source, or one on an inactive object, does not play (as in the engine).
		bool Disabled
		{
			get { return !enabled || !gameObject.activeInHierarchy; }
		}

		void Report(string action, AudioClip what)
		{
			string line = "audio: " + gameObject.name + " " + action + " " + (what == null ? "none" : what.name);
			if (mute) {
				line += " (muted)";
			}
			if (Disabled) {
				line += " (disabled)";
			}
			Host.Print(line);
		}

		public void Play()
		{
			Report("play", clip);
			if (!Disabled && clip != null) {
				m_Playing = true;
			}
		}

		public void PlayOneShot(AudioClip clip)
		{
			Report("playOneShot", clip);
		}

		public void Stop()
		{
			Report("stop", clip);
			m_Playing = false;
		}
	}
}
