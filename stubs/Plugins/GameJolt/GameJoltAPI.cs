// Stands in for the GameJolt API client (namespace GameJolt.API): the signed-in user and trophy unlocking, kept in
// memory; nothing goes over the network. GameJolt.API.Core holds one internal placeholder type only, so that
// `using GameJolt.API.Core;` compiles (nothing from it is used).
using System;
using System.Collections.Generic;
using GameJolt.API.Objects;

namespace GameJolt.API
{
	public class GameJoltAPI
	{
		public static readonly GameJoltAPI Instance = new GameJoltAPI();

		/// <summary>Null until a User signs in.</summary>
		public User CurrentUser;
	}

	public static class Trophies
	{
		public static readonly HashSet<int> Unlocked = new HashSet<int>();

		/// <summary>Records the trophy and calls back true when a user is signed in; else calls back false.</summary>
		public static void Unlock(int id, Action<bool> callback)
		{
			bool signedIn = GameJoltAPI.Instance.CurrentUser != null;
			if (signedIn) Unlocked.Add(id);
			if (callback != null) callback(signedIn);
		}
	}
}

namespace GameJolt.API.Core
{
	// Placeholder: the namespace only has to exist.
	internal static class Placeholder
	{
	}
}
