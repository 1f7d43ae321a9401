// Stands in for Google Sign-In for Unity (namespace Google): the local player (named after the device model) signs in;
// the task completes later on the frame loop, and fails when the device is offline.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

namespace Google
{
	public class GoogleSignInConfiguration
	{
		public bool RequestIdToken;
		public string WebClientId;
		public IEnumerable<string> AdditionalScopes;
	}

	public class GoogleSignInUser
	{
		public string IdToken { get; internal set; }
	}

	public class Future<T>
	{
		public delegate void GSignIn();
		// raised when a sign-in succeeds
		public static event GSignIn OnGoogleSignIn;
		internal static void SignedIn() { if (OnGoogleSignIn != null) OnGoogleSignIn(); }
	}

	public class GoogleSignIn
	{
		public static GoogleSignInConfiguration Configuration { get; set; }
		public static GoogleSignIn DefaultInstance { get; } = new GoogleSignIn();

		public Task<GoogleSignInUser> SignIn()
		{
			var signIn = new TaskCompletionSource<GoogleSignInUser>();
			bool idToken = Configuration != null && Configuration.RequestIdToken;
			Player.Post(() =>
			{
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					Player.Print("google sign-in failed: network unreachable");
					signIn.SetException(new InvalidOperationException("network unreachable"));
					return;
				}
				string user = "player on " + SystemInfo.deviceModel;
				Player.Print("google sign-in: " + user);
				signIn.SetResult(new GoogleSignInUser { IdToken = idToken ? user : null });
				Future<GoogleSignInUser>.SignedIn();
			});
			return signIn.Task;
		}

		public void SignOut() { Player.Print("google sign-out"); }
	}
}
