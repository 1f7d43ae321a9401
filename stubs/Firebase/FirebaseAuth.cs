// Stands in for Firebase Authentication (Firebase.Auth): a Google ID token signs its player in; the task completes later
// on the frame loop, and fails without a token or when the device is offline.
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Firebase.Auth
{
	public class Credential
	{
		internal string idToken;
	}

	public static class GoogleAuthProvider
	{
		public static Credential GetCredential(string idToken, string accessToken) { return new Credential { idToken = idToken }; }
	}

	public class FirebaseUser
	{
	}

	public class FirebaseAuth
	{
		public static FirebaseAuth DefaultInstance { get; } = new FirebaseAuth();

		public Task<FirebaseUser> SignInWithCredentialAsync(Credential credential)
		{
			var signIn = new TaskCompletionSource<FirebaseUser>();
			Player.Post(() =>
			{
				string error = Application.internetReachability == NetworkReachability.NotReachable ? "network unreachable"
					: credential == null || string.IsNullOrEmpty(credential.idToken) ? "no ID token" : null;
				Player.Print(error == null ? "firebase sign-in: " + credential.idToken : "firebase sign-in failed: " + error);
				if (error == null) signIn.SetResult(new FirebaseUser());
				else signIn.SetException(new InvalidOperationException(error));
			});
			return signIn.Task;
		}
	}
}
