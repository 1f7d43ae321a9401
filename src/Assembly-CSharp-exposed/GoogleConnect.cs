/// <summary>
/// A sign-in toggle button whose sprite material shows the Google sign-in state. The material is
/// pixelPerfect when GoogleSignIn is 1 and the network is reachable, and blackWhite otherwise; on
/// iPhone the button deactivates itself on enable. Releasing it signs out when signed in and
/// online, or else runs the Google-then-Firebase sign-in chain and switches to pixelPerfect on
/// success. It also subscribes to the static OnGoogleSignIn event, whose handler sets the material
/// and starts native cloud and game-services authentication.
/// </summary>
public class GoogleConnect : UnityEngine.MonoBehaviour
{
	private UnityEngine.Vector3 originalSize;

	public UnityEngine.Material blackWhite;

	public UnityEngine.Material pixelPerfect;

	public GoogleConnect()
	{
	}

	private void OnEnable()
	{
		if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
		{
			// Execution still reaches the event subscription at the end of this method after the
			// object is deactivated.
			gameObject.SetActive(false);
		}
		else if (UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
		{
			if (EncryptedPlayerPrefs.GetInt("GoogleSignIn") == 1)
			{
				GetComponent<UnityEngine.SpriteRenderer>().sharedMaterial = pixelPerfect;
			}
			else
			{
				GetComponent<UnityEngine.SpriteRenderer>().sharedMaterial = blackWhite;
			}
		}
		else
		{
			// Offline, the button looks signed out even when the stored flag is 1.
			GetComponent<UnityEngine.SpriteRenderer>().sharedMaterial = blackWhite;
		}
		// OnGoogleSignIn runs whenever this static event fires, separately from the tap flow in
		// OnMouseUp.
		Google.Future<Google.GoogleSignInUser>.OnGoogleSignIn += new Google.Future<Google.GoogleSignInUser>.GSignIn(OnGoogleSignIn);
	}

	private void OnGoogleSignIn()
	{
		GetComponent<UnityEngine.SpriteRenderer>().sharedMaterial = pixelPerfect;
		// Cloud services are initialised before the local user is authenticated; the result
		// arrives in OnAuthenticationFinished.
		NPBinding.CloudServices.Initialise();
		NPBinding.GameServices.LocalUser.Authenticate(OnAuthenticationFinished);
	}

	/// <summary>
	/// A failure both logs the error and shows a localized alert, while success only logs.
	/// </summary>
	private static void OnAuthenticationFinished(bool _success, string _error)
	{
		if (_success)
		{
			UnityEngine.Debug.Log("Sign-In Successfully");
			UnityEngine.Debug.Log("Local User Details : " + NPBinding.GameServices.LocalUser.ToString());
		}
		else
		{
			UnityEngine.Debug.Log("Sign-In Failed with error " + _error);
			NPBinding.UI.ShowAlertDialogWithSingleButton("Error", LocalizationText.GetText("ConnectFail"), LocalizationText.GetText("Ok"), OnAlertDialogClosed);
		}
	}

	private static void OnAlertDialogClosed(string _buttonPressed)
	{
		UnityEngine.Debug.Log("Alert dialog closed");
		UnityEngine.Debug.Log("ButtonPressed=" + _buttonPressed);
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

		// Signing out needs the network: when offline with the flag at 1, the tap only plays the
		// sound.
		if (EncryptedPlayerPrefs.GetInt("GoogleSignIn") == 1)
		{
			if (UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable)
			{
				// The material and flag change at once, before SignOut, without waiting for any
				// result.
				GetComponent<UnityEngine.SpriteRenderer>().sharedMaterial = blackWhite;
				EncryptedPlayerPrefs.SetInt("GoogleSignIn", 0);
				Google.GoogleSignIn.DefaultInstance.SignOut();
			}
		}
		else
		{
			Firebase.Auth.FirebaseAuth auth = ModifyPlayerPrefs.auth;
			// This is captured during the tap so both continuations run back on this context,
			// where GetComponent and the material change can be called.
			System.Threading.Tasks.TaskScheduler mainThreadScheduler = System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext();

			Google.GoogleSignInConfiguration configuration = new Google.GoogleSignInConfiguration();
			configuration.RequestIdToken = true;
			configuration.WebClientId = "YOUR_WEB_CLIENT_ID.apps.googleusercontent.com";
			configuration.AdditionalScopes = null;
			Google.GoogleSignIn.Configuration = configuration;

			System.Threading.Tasks.Task<Google.GoogleSignInUser> googleSignIn = Google.GoogleSignIn.DefaultInstance.SignIn();
			System.Threading.Tasks.TaskCompletionSource<Firebase.Auth.FirebaseUser> signInCompleted = new System.Threading.Tasks.TaskCompletionSource<Firebase.Auth.FirebaseUser>();

			googleSignIn.ContinueWith(task =>
			{
				// Cancelling either step writes 0 to the flag. A fault leaves both the material
				// and the flag as they were.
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
							signInCompleted.SetResult(authTask.Result);
							// Success sets the material and the flag together, matching what
							// OnEnable would choose next time while online.
							GetComponent<UnityEngine.SpriteRenderer>().sharedMaterial = pixelPerfect;
							EncryptedPlayerPrefs.SetInt("GoogleSignIn", 1);
						}
					}, mainThreadScheduler);
				}
			}, mainThreadScheduler);
		}
	}
}
