// Stand-in for Unity's coroutines and yield instructions: a coroutine resumes the frame after a null (or any
// other plain value), when its WaitForSeconds has passed in scaled time, after the next fixed step, or when a
// nested IEnumerator / Coroutine it yielded has finished.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal enum Waits { Frame, ScaledTime, FixedStep, Other }

		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal readonly MonoBehaviour Owner;
		internal readonly IEnumerator Root;
		internal readonly string MethodName;
		internal bool Done;
		internal Waits Wait;
		internal float Until;
		internal int FrameAfter;
		Coroutine m_Other;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Owner = owner;
			Root = routine;
			MethodName = methodName;
			m_Stack.Push(routine);
		}

		internal void Stop()
		{
			Done = true;
			Owner.m_Coroutines.Remove(this);
		}

		/// <summary>Whether the coroutine may resume now, in the given phase of the frame.</summary>
		internal bool Ready(Waits phase)
		{
			if (Done) return false;
			switch (Wait)
			{
				case Waits.Frame: return phase == Waits.Frame && Time.frameCount > FrameAfter;
				case Waits.ScaledTime: return phase == Waits.Frame && Time.time >= Until && Time.frameCount > FrameAfter;
				case Waits.FixedStep: return phase == Waits.FixedStep;
				default: return phase == Waits.Frame && m_Other.Done;
			}
		}

		/// <summary>Runs the coroutine up to its next yield.</summary>
		internal void Step()
		{
			while (!Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Stop();
					return;
				}
				if (!more)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0)
					{
						Stop();
						return;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested)
				{
					m_Stack.Push(nested);
					continue;
				}
				FrameAfter = Time.frameCount;
				switch (y)
				{
					case WaitForSeconds w:
						Wait = Waits.ScaledTime;
						Until = Time.time + w.m_Seconds;
						break;
					case WaitForFixedUpdate _:
						Wait = Waits.FixedStep;
						break;
					case Coroutine other:
						Wait = Waits.Other;
						m_Other = other;
						break;
					default:
						Wait = Waits.Frame;
						break;
				}
				return;
			}
		}
	}
}
