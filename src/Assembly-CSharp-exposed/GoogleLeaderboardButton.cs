/// <summary>
/// Opens the all-time leaderboard with global ID "Captured Fishes" when released. If the
/// GoogleSignIn flag is not 1, it first runs the Google-then-Firebase sign-in chain. The parent
/// object is hidden on iPhone. Continuations run on the synchronization context captured during the
/// tap. With no network the tap does nothing beyond the click sound.
/// </summary>
public class GoogleLeaderboardButton : UnityEngine.MonoBehaviour
{
	private UnityEngine.Vector3 originalSize;

	public GoogleLeaderboardButton()
	{
	}

	private void OnEnable()
	{
		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
		{
			transform.parent.gameObject.SetActive(false);
		}
	}

	private void Start()
	{
		originalSize = transform.localScale;
	}

	private void OnMouseDown()
	{
		transform.localScale *= 0.8f;
	}

	private void OnMouseUp()
	{
		transform.localScale = originalSize;
		GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

		if (UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
		{
			if (EncryptedPlayerPrefs.GetInt("GoogleSignIn") == 1)
			{
				// With the flag at 1 but the local user not authenticated, the tap does nothing
				// further.
				if (NPBinding.GameServices.LocalUser.IsAuthenticated)
				{
					NPBinding.GameServices.ShowLeaderboardUIWithGlobalID("Captured Fishes", VoxelBusters.NativePlugins.eLeaderboardTimeScope.ALL_TIME, OnLeaderboardViewClosed);
				}
			}
			else
			{
				Firebase.Auth.FirebaseAuth auth = ModifyPlayerPrefs.auth;
				System.Threading.Tasks.TaskScheduler mainThreadScheduler = System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext();

				Google.GoogleSignInConfiguration configuration = new Google.GoogleSignInConfiguration();
				// RequestIdToken must be true because the continuation builds the Firebase
				// credential from task.Result.IdToken.
				configuration.RequestIdToken = true;
				configuration.WebClientId = "YOUR_WEB_CLIENT_ID.apps.googleusercontent.com";
				configuration.AdditionalScopes = null;
				Google.GoogleSignIn.Configuration = configuration;

				System.Threading.Tasks.Task<Google.GoogleSignInUser> googleSignIn = Google.GoogleSignIn.DefaultInstance.SignIn();
				System.Threading.Tasks.TaskCompletionSource<Firebase.Auth.FirebaseUser> signInCompleted = new System.Threading.Tasks.TaskCompletionSource<Firebase.Auth.FirebaseUser>();

				googleSignIn.ContinueWith(task =>
				{
					// A cancelled Google sign-in resets the flag to 0. A fault is stored only in
					// signInCompleted, so the flag keeps its value and no leaderboard opens.
					if (task.IsCanceled)
					{
						signInCompleted.SetCanceled();
						EncryptedPlayerPrefs.SetInt("GoogleSignIn", 0);
					}
					else if (task.IsFaulted)
					{
						signInCompleted.SetException(task.Exception);
					}
					else
					{
						Firebase.Auth.Credential credential = Firebase.Auth.GoogleAuthProvider.GetCredential(task.Result.IdToken, null);
						auth.SignInWithCredentialAsync(credential).ContinueWith(authTask =>
						{
							if (authTask.IsCanceled)
							{
								signInCompleted.SetCanceled();
								EncryptedPlayerPrefs.SetInt("GoogleSignIn", 0);
							}
							else if (authTask.IsFaulted)
							{
								signInCompleted.SetException(authTask.Exception);
							}
							else
							{
								// Once Firebase accepts the credential, the flag is set to 1 and
								// the leaderboard opens, so later taps take the direct path.
								signInCompleted.SetResult(authTask.Result);
								EncryptedPlayerPrefs.SetInt("GoogleSignIn", 1);
								NPBinding.GameServices.ShowLeaderboardUIWithGlobalID("Captured Fishes", VoxelBusters.NativePlugins.eLeaderboardTimeScope.ALL_TIME, OnLeaderboardViewClosed);
							}
						}, mainThreadScheduler);
					}
				}, mainThreadScheduler);
			}
		}
	}

	/// <summary>
	/// Only logs; the error string is ignored.
	/// </summary>
	private static void OnLeaderboardViewClosed(string _error)
	{
		UnityEngine.Debug.Log("Leaderboard view dismissed.");
	}
}
