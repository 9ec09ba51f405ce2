/*
 * Serializable holder for a lava platform's state and lava offset, with no behaviour of its own.
 */
using UnityEngine;

	[System.Serializable]
	public class LavaPlatBehave{
		public enum LavaPlatStates{
			Floating, Grounded, Moving, WaitingFor
		}
		public float OffsetFromSalsa;
		public LavaPlatStates CurrState;
	}
