// Stands in for the GameJolt API's user (GameJolt.API.Objects.User): signing in succeeds for a non-empty name and
// token, in memory, and makes the user GameJoltAPI.Instance.CurrentUser.
using System;

namespace GameJolt.API.Objects
{
	public class User
	{
		public string Name;
		public string Token;

		public User(string name, string token)
		{
			Name = name;
			Token = token;
		}

		/// <summary>Both callbacks get whether the sign-in succeeded.</summary>
		public void SignIn(Action<bool> signedIn, Action<bool> userFetched, bool rememberMe)
		{
			bool ok = !string.IsNullOrEmpty(Name) && !string.IsNullOrEmpty(Token);
			if (ok) GameJoltAPI.Instance.CurrentUser = this;
			if (signedIn != null) signedIn(ok);
			if (userFetched != null) userFetched(ok);
		}
	}
}
