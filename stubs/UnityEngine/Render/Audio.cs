// Stand-in for Unity's sound (AudioSource, AudioClip, AudioListener, AudioRolloffMode): no sound is made; a source
// keeps its settings and knows, from Time.time, whether and where it is playing.
using System;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public sealed class AudioClip : Object
	{
		internal float m_Length;

		/// <summary>Clips come from Resources (or the host): the game never builds one.</summary>
		internal AudioClip() { }

		public float length => m_Length;
	}

	public sealed class AudioListener : Behaviour
	{
	}

	public sealed class AudioSource : Behaviour
	{
		/// <summary>Samples per second the stand-in counts timeSamples in.</summary>
		const int SampleRate = 44100;

		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool bypassEffects;
		public bool bypassListenerEffects;
		public bool bypassReverbZones;
		public float pitch = 1f;
		public int priority = 128;
		public float spatialBlend;
		public float panStereo;
		public float spread;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode;
		float m_Volume = 1f;

		[NonSerialized] bool m_Playing;
		[NonSerialized] bool m_Paused;
		[NonSerialized] float m_StartedAt;   // Time.time at which the clip was at position 0
		[NonSerialized] float m_PausedAt;    // position held while paused
		[NonSerialized] float m_Position;    // position set while stopped, where the next Play starts
		[NonSerialized] float m_OneShotsEnd; // Time.time at which the last PlayOneShot ends

		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }

		/// <summary>True from Play until the clip's length has passed (forever while looping), or while a one-shot lasts; false after Stop or Pause.</summary>
		public bool isPlaying
		{
			get
			{
				bool main = m_Playing && !m_Paused && clip != null && (loop || Time.time - m_StartedAt < clip.length);
				return main || Time.time < m_OneShotsEnd;
			}
		}

		/// <summary>Playback position in seconds.</summary>
		public float time
		{
			get
			{
				if (m_Paused) return m_PausedAt;
				if (!m_Playing || clip == null) return m_Position;
				float t = Mathf.Max(0f, Time.time - m_StartedAt);
				if (loop) return clip.length > 0f ? t % clip.length : 0f;
				return t < clip.length ? t : 0f;
			}
			set
			{
				if (m_Paused) m_PausedAt = value;
				else if (m_Playing) m_StartedAt = Time.time - value;
				else m_Position = value;
			}
		}

		public int timeSamples
		{
			get { return (int)(time * SampleRate); }
			set { time = (float)value / SampleRate; }
		}

		/// <summary>Starts the clip from the start (or the position set while stopped); after Pause it goes on from where it paused.</summary>
		public void Play()
		{
			if (m_Paused)
			{
				m_StartedAt = Time.time - m_PausedAt;
				m_Paused = false;
				m_Playing = true;
				return;
			}
			m_StartedAt = Time.time - m_Position;
			m_Position = 0f;
			m_Playing = true;
		}

		public void PlayDelayed(float delay)
		{
			m_Paused = false;
			m_Position = 0f;
			m_StartedAt = Time.time + delay;
			m_Playing = true;
		}

		public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) return;
			m_OneShotsEnd = Mathf.Max(m_OneShotsEnd, Time.time + clip.length);
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_Position = 0f;
			m_OneShotsEnd = 0f;
		}

		public void Pause()
		{
			if (!m_Playing || m_Paused) return;
			m_PausedAt = time;
			m_Paused = true;
		}

		/// <summary>Plays the clip from a new object at the position, which is destroyed when the clip has ended.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			var go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.spatialBlend = 1f;
			source.volume = volume;
			source.Play();
			Destroy(go, clip.length);
		}
	}
}

namespace UnityEngine.Audio
{
	/// <summary>Placeholder: the game imports UnityEngine.Audio (GrayKidFightScript) but names nothing in it.</summary>
	internal static class NamespaceMarker
	{
	}
}
