// Stand-in for Unity's ParticleSystem: no particles are made; the system keeps its settings and bursts, and is
// playing from Play until Stop (Pause holds it). Play, Stop, Pause and Clear act on the child systems too.
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		public struct Burst
		{
			public float probability;
			public int cycleCount;
		}

		/// <summary>The emission settings: a view onto the system's bursts.</summary>
		public struct EmissionModule
		{
			readonly ParticleSystem m_System;

			internal EmissionModule(ParticleSystem system) { m_System = system; }

			public int burstCount => m_System.m_Bursts.Length;

			public Burst GetBurst(int index) => m_System.m_Bursts[index];

			public void SetBurst(int index, Burst burst) => m_System.m_Bursts[index] = burst;
		}

		public bool loop = true;
		public float emissionRate = 10f;
		public float playbackSpeed = 1f;
		public float startSpeed = 5f;
		public Color startColor = Color.white;
		Burst[] m_Bursts = new Burst[0];

		[NonSerialized] bool m_Playing;
		[NonSerialized] bool m_Paused;

		public EmissionModule emission => new EmissionModule(this);

		public bool isPlaying => m_Playing && !m_Paused;

		/// <summary>Whether this system or a child system is still playing (no particles outlive it in the stand-in).</summary>
		public new bool IsAlive()
		{
			foreach (ParticleSystem p in WithChildren())
			{
				if (p.isPlaying) return true;
			}
			return false;
		}

		public void Play()
		{
			foreach (ParticleSystem p in WithChildren())
			{
				p.m_Playing = true;
				p.m_Paused = false;
			}
		}

		public void Stop()
		{
			foreach (ParticleSystem p in WithChildren())
			{
				p.m_Playing = false;
				p.m_Paused = false;
			}
		}

		public void Pause()
		{
			foreach (ParticleSystem p in WithChildren())
			{
				if (p.m_Playing) p.m_Paused = true;
			}
		}

		/// <summary>Removes the particles; the stand-in has none, so the state stays as it is.</summary>
		public void Clear()
		{
		}

		ParticleSystem[] WithChildren() => GetComponentsInChildren<ParticleSystem>(true);
	}
}
