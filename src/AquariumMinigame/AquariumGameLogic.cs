/*
 * Runs a timed fish-tapping minigame. Enabling the component resets the score and every fish under
 * piranhasGameParent, then starts a coroutine that fades in the HUD and calls MiniGame once per
 * second. On each tick, the lapse counter sets how many times PosDif runs. Each PosDif call picks
 * a random screen edge and takes the first inactive fish; Choose then gives it a type, sprites and
 * part offsets before the fish is activated. EndGame is started from outside with the index of the
 * fish that ended the round. It stops spawning, shows the results panel, pays out coins and saves
 * the high score.
 */
using UnityEngine;
using System.Collections;

public class AquariumGameLogic : MonoBehaviour {

	/// <summary>
	/// Public static; this class only resets it to zero and reads it at the end of a round.
	/// </summary>
	public static int score;
	/// <summary>
	/// Spawn side picked by PosDif, from 0 to 3.
	/// </summary>
	private int choose;
	/// <summary>
	/// Count of MiniGame ticks since the round started, one per second. Both the number of spawns
	/// and the odds for each fish type are keyed on it.
	/// </summary>
	private int lapse;
	/// <summary>
	/// Offset added to the sorting order of each newly spawned fish, so later spawns draw above
	/// earlier ones. It starts at 2, grows by 7 on every PosDif call, and goes back to 2 once it
	/// has reached 200.
	/// </summary>
	private int numberfish;
	private Vector3 finalPos;
	private Vector3 startFishPosition;
	/// <summary>
	/// Applied as localScale, not as a rotation; an x of -1 mirrors the fish horizontally.
	/// </summary>
	private Vector3 startFishRotation;
	public GameObject backButton;
	public GameObject piranhasGameParent;
	public GameObject endComponents;
	public HomeMiniGameAquarium homeButton;
	public EasyFontTextMesh scoreNumberText;
	public Animator coinJewelCount;
	public Animator scoreText;
	public Animator scoreNumber;
	/// <summary>
	/// These arrays are indexed by fish type in Choose, so each needs at least four entries (types
	/// 0 to 3).
	/// </summary>
	public Sprite[] tails;
	public Sprite[] flippers;
	public Sprite[] bodies;
	public Sprite[] eyesOpen;
	public Sprite[] eyesClose;
	public Sprite[] jaws;
	public Vector3[] tailsPos;
	public Vector3[] flipRigPos;
	/// <summary>
	/// A single eye offset shared by all fish types.
	/// </summary>
	public Vector3 eyesPos;
	public Vector3[] flipLefPos;
	public Vector3[] jawsPos;

	void OnEnable() {
		lapse = 0;
		score = 0;
		numberfish = 2;
		scoreNumberText.Text = score.ToString();
		finalPos = Vector3.zero;
		// Restores each pooled fish to its base state. The base sorting orders must be reset here
		// because PosDif adds numberfish to them on every spawn, and without a reset they would
		// keep climbing from round to round.
		for (int i=0; i < piranhasGameParent.transform.childCount; i++) {
			piranhasGameParent.transform.GetChild (i).localPosition = Vector3.zero;
			piranhasGameParent.transform.GetChild (i).localScale = Vector3.one;
			piranhasGameParent.transform.GetChild (i).gameObject.SetActive (false);
			// The six part indices under child(0).child(0) must match those used in Choose: tail,
			// right flipper, body, eyes, left flipper, and a jaw holder whose first child is the
			// jaw sprite.
			piranhasGameParent.transform.GetChild (i).GetChild (0).GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 6;
			piranhasGameParent.transform.GetChild (i).GetChild (0).GetChild (0).GetChild (1).GetComponent<SpriteRenderer> ().sortingOrder = 6;
			piranhasGameParent.transform.GetChild (i).GetChild (0).GetChild (0).GetChild (2).GetComponent<SpriteRenderer> ().sortingOrder = 7;
			piranhasGameParent.transform.GetChild (i).GetChild (0).GetChild (0).GetChild (3).GetComponent<SpriteRenderer> ().sortingOrder = 8;
			piranhasGameParent.transform.GetChild (i).GetChild (0).GetChild (0).GetChild (4).GetComponent<SpriteRenderer> ().sortingOrder = 10;
			piranhasGameParent.transform.GetChild (i).GetChild (0).GetChild (0).GetChild (5).GetChild (0).GetComponent<SpriteRenderer> ().sortingOrder = 9;
		}
		StartCoroutine (ActivateMiniGame ());
	}

	/// <summary>
	/// Inclusive range test: true when a lies within [b - range, b + range]. For example, a = 3.2,
	/// b = 3 and range = 0.5 gives true.
	/// </summary>
	private bool Approximately(float a, float b, float range)
	{
		if (a <= b + range && a >= b - range)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Configures pooled fish number `fish` as a given type. Type 0 is normal with 2 lives, type 1
	/// is little with 1 life, type 2 is big with 3 lives, and any other value is golden with 2
	/// lives. The sprite arrays below are indexed by type, so type must be 0 to 3.
	/// </summary>
	private void Choose(int fish, int type) {
		if (type == 0) {
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().lifeFish = 2;
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().littleFish = false;
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().bigFish = false;
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().golden = false;
		} else if (type == 1) {
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().lifeFish = 1;
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().littleFish = true;
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().bigFish = false;
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().golden = false;
		} else if (type == 2) {
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().lifeFish = 3;
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().littleFish = false;
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().bigFish = true;
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().golden = false;
		} else {
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().lifeFish = 2;
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().littleFish = false;
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().bigFish = false;
			piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().golden = true;
		}
		// Both eye sprites are stored on the fish component as well, so it holds the open and
		// closed versions for this type.
		piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().eyesOpen = eyesOpen [type];
		piranhasGameParent.transform.GetChild (fish).GetComponent<FishGameAquarium> ().eyesClosed = eyesClose [type];
		piranhasGameParent.transform.GetChild (fish).GetChild (0).GetChild (0).GetChild (0).GetComponent<SpriteRenderer> ().sprite = tails [type];
		piranhasGameParent.transform.GetChild (fish).GetChild (0).GetChild (0).GetChild (0).localPosition = tailsPos [type];
		piranhasGameParent.transform.GetChild (fish).GetChild (0).GetChild (0).GetChild (1).GetComponent<SpriteRenderer> ().sprite = flippers [type];
		piranhasGameParent.transform.GetChild (fish).GetChild (0).GetChild (0).GetChild (1).localPosition = flipRigPos [type];
		piranhasGameParent.transform.GetChild (fish).GetChild (0).GetChild (0).GetChild (2).GetComponent<SpriteRenderer> ().sprite = bodies [type];
		piranhasGameParent.transform.GetChild (fish).GetChild (0).GetChild (0).GetChild (3).GetComponent<SpriteRenderer> ().sprite = eyesOpen [type];
		piranhasGameParent.transform.GetChild (fish).GetChild (0).GetChild (0).GetChild (3).localPosition = eyesPos;
		piranhasGameParent.transform.GetChild (fish).GetChild (0).GetChild (0).GetChild (4).GetComponent<SpriteRenderer> ().sprite = flippers [type];
		piranhasGameParent.transform.GetChild (fish).GetChild (0).GetChild (0).GetChild (4).localPosition = flipLefPos [type];
		piranhasGameParent.transform.GetChild (fish).GetChild (0).GetChild (0).GetChild (5).GetChild(0).GetComponent<SpriteRenderer> ().sprite = jaws [type];
		piranhasGameParent.transform.GetChild (fish).GetChild (0).GetChild (0).GetChild (5).localPosition = jawsPos [type];
	}

	/// <summary>
	/// Spawns at most one fish: it picks an edge, positions and orients the first inactive pooled
	/// fish, rolls its type from the current lapse, and activates it.
	/// </summary>
	private void PosDif() {
		// The integer Random.Range excludes its upper bound, so choose is 0 to 3.
		choose = UnityEngine.Random.Range (0, 4);
		switch (choose) {
		case 0: //izquierda a derecha
			startFishRotation = Vector3.one;
			// Integer Y from -6 to 3, just off the left edge.
			startFishPosition = new Vector3 (-15f, UnityEngine.Random.Range (-6, 4), 0);
			break;
		case 1: //de abajo hacia arriba, izquierda
			startFishRotation = Vector3.one;
			// Integer X from -12 to -6, below the bottom edge.
			startFishPosition = new Vector3 (UnityEngine.Random.Range (-12, -5), -7, 0);
			break;
		case 2: //de abajo hacia arriba, derecha
			startFishRotation = new Vector3 (-1, 1, 1);
			startFishPosition = new Vector3 (UnityEngine.Random.Range (12, 5), -7, 0);
			break;
		case 3:  //derecha a izquierda
			startFishRotation = new Vector3 (-1, 1, 1);
			startFishPosition = new Vector3 (15, UnityEngine.Random.Range (-6, 4), 0);
			break;
		}
		// Uses the first inactive child only. If every fish is active, nothing spawns, but
		// numberfish still advances.
		for (int i = 0; i < piranhasGameParent.transform.childCount; i++) {
			if (!(piranhasGameParent.transform.GetChild (i).gameObject.activeSelf)) {
				piranhasGameParent.transform.GetChild (i).localPosition = startFishPosition;
				piranhasGameParent.transform.GetChild (i).localScale = startFishRotation;
				// LookAt aims the fish at the origin. The next line turns the resulting X angle
				// into a Z tilt, with its sign flipped by the mirror scale so both facings tilt
				// toward the centre.
				piranhasGameParent.transform.GetChild (i).LookAt (Vector3.zero);
				piranhasGameParent.transform.GetChild (i).localEulerAngles = new Vector3 (0, 0, (piranhasGameParent.transform.GetChild (i).localEulerAngles.x) * (-piranhasGameParent.transform.GetChild (i).localScale.x));
				// m is uniform over 1 to 100, and each band maps m to a type. For lapse 12 to 22,
				// m ≤ 5 gives golden (5%), 6 to 57 gives normal (52%), and the rest gives little
				// (43%). Odd lapses up to 66 never reach this code, because MiniGame only spawns
				// on even ticks in that range.
				if (lapse <= 10) {
					int m = UnityEngine.Random.Range (1, 101);
					if (m <= 5) {
						Choose (i, 3);
					} else {
						Choose (i, 0);
					}
				} else if (lapse >= 12 && lapse <= 22) {
					int m = UnityEngine.Random.Range (1, 101);
					if (m <= 5) {
						Choose (i, 3);
					} else if (m > 5 && m <= 57) {
						Choose (i, 0);
					} else {
						Choose (i, 1);
					} 
				} else if (lapse >= 24 && lapse <= 34) {
					int m = UnityEngine.Random.Range (1, 101);
					if (m <= 5) {
						Choose (i, 3);
					} else if (m > 5 && m <= 57) {
						Choose (i, 0);
					} else {
						Choose (i, 2);
					}
				} else if (lapse == 36 || lapse == 38) {
					int m = UnityEngine.Random.Range (1, 101);
					if (m <= 5) {
						Choose (i, 3);
					} else if (m > 5 && m <= 47) {
						Choose (i, 0);
					} else {
						Choose (i, 1);
					}
				} else if (lapse == 40 || lapse == 42) {
					int m = UnityEngine.Random.Range (1, 101);
					if (m <= 5) {
						Choose (i, 3);
					} else if (m > 5 && m <= 47) {
						Choose (i, 0);
					} else {
						Choose (i, 2);
					}
				} else if (lapse == 44 || lapse == 46) {
					int m = UnityEngine.Random.Range (1, 101);
					if (m <= 5) {
						Choose (i, 3);
					} else if (m > 5 && m <= 57) {
						Choose (i, 1);
					} else {
						Choose (i, 2);
					}
				} else if (lapse == 48 || lapse == 50) {
					int m = UnityEngine.Random.Range (1, 101);
					if (m <= 5) {
						Choose (i, 3);
					} else if (m > 5 && m <= 27) {
						Choose (i, 0);
					} else {
						Choose (i, 1);
					}
				} else if (lapse == 52 || lapse == 54) {
					int m = UnityEngine.Random.Range (1, 101);
					if (m <= 5) {
						Choose (i, 3);
					} else if (m > 5 && m <= 23) {
						Choose (i, 1);
					} else {
						Choose (i, 2);
					}
				} else if (lapse == 56 || lapse == 58) {
					int m = UnityEngine.Random.Range (1, 101);
					if (m <= 5) {
						Choose (i, 3);
					} else {
						Choose (i, 1);
					}
				} else if (lapse == 60 || lapse == 62) {
					int m = UnityEngine.Random.Range (1, 101);
					if (m <= 5) {
						Choose (i, 3);
					} else if (m > 5 && m <= 37) {
						Choose (i, 0);
					} else {
						Choose (i, 1);
					}
				} else if (lapse == 64 || lapse == 66) {
					int m = UnityEngine.Random.Range (1, 101);
					if (m <= 5) {
						Choose (i, 3);
					} else if (m > 5 && m <= 37) {
						Choose (i, 0);
					} else {
						Choose (i, 2);
					}
				} else if (lapse > 66) {
					int m = UnityEngine.Random.Range (1, 101);
					if (m <= 5) {
						Choose (i, 3);
					} else if (m > 5 && m <= 37) {
						Choose (i, 0);
					} else if (m > 39 && m <= 79) {
						Choose (i, 1);
					} else {
						Choose (i, 2);
					}
				}
					// The fish is activated before its renderers are offset, and every
					// SpriteRenderer in its hierarchy is raised by the same numberfish so its
					// parts keep their relative layering.
					piranhasGameParent.transform.GetChild (i).gameObject.SetActive (true);
					SpriteRenderer[] renders;
					renders = piranhasGameParent.transform.GetChild (i).GetComponentsInChildren<SpriteRenderer> ();
					foreach (SpriteRenderer renderers in renders) {
						renderers.sortingOrder += numberfish;
					}
					// Stops after the first inactive fish, so one call spawns one fish.
					break;
				}
			}
		if (numberfish >= 200) {
			numberfish = 2;
		} else {
			numberfish += 7;
		}
	}

	/// <summary>
	/// Waits 1.5 s, fades in the score and back button, and enables the back button's collider only
	/// after a further 0.2 s. It then schedules MiniGame by name every second with no initial
	/// delay.
	/// </summary>
	IEnumerator ActivateMiniGame() {
		yield return new WaitForSeconds (1.5f);
		scoreText.SetBool ("Fade", true);
		scoreNumber.SetBool ("Fade", true);
		Animator backbuttonAnim = backButton.GetComponent<Animator> ();
		backbuttonAnim.SetBool ("Fade", true);
		yield return new WaitForSeconds (0.2f);
		backButton.GetComponent<CircleCollider2D> ().enabled = true;
		InvokeRepeating ("MiniGame", 0f, 1f);
	}

	/// <summary>
	/// Spawn schedule per one-second tick. Even lapses up to 66 spawn 1 to 5 fish, rising in steps;
	/// odd lapses up to 66 spawn none and act as rest beats; every tick after 66 spawns 4. For
	/// example, lapse 8 runs PosDif three times. lapse increments on every tick regardless.
	/// </summary>
	private void MiniGame() {
		if (lapse == 0 || (lapse == 2)) {
			PosDif ();
		} else if (lapse == 4 || (lapse == 6) || (lapse == 12) || (lapse == 14) || (lapse == 24) || (lapse == 26)) {
			for (int i = 0; i < 2; i++) {
				PosDif ();
			}
		} else if (lapse == 8 || (lapse == 10) || (lapse == 16) || (lapse == 18) || (lapse == 20) || (lapse == 22) || (lapse == 28) || (lapse == 30) || (lapse == 36) || lapse == 38) {
			for (int i = 0; i < 3; i++) {
				PosDif ();
			}
		} else if (lapse == 32 || (lapse == 34) || (lapse == 40) || (lapse == 42) || (lapse == 44) || (lapse == 46) || (lapse == 48) || (lapse == 50)) {
			for (int i = 0; i < 4; i++) {
				PosDif ();
			}
		} else if (lapse == 52 || (lapse == 54) || (lapse == 56) || (lapse == 58) || (lapse == 60) || (lapse == 62) || (lapse == 64) || (lapse == 66)) {
			for (int i = 0; i < 5; i++) {
				PosDif ();
			}
		} else if (lapse > 66) {
			for (int i = 0; i < 4; i++) {
				PosDif ();
			}
		}
		lapse++;
	}

	/// <summary>
	/// Ends the round for the fish at piranhaIndex. CancelInvoke stops every pending Invoke on this
	/// component, including the repeating MiniGame.
	/// </summary>
	public IEnumerator EndGame(int piranhaIndex) {
		CancelInvoke ();
		homeButton.GetComponent<CircleCollider2D> ().enabled = false;
		Animator comboHomeAnim = homeButton.GetComponent<Animator> ();
		comboHomeAnim.SetBool ("Fade", false);
		// Children 4 and 5 of this object hold the in-game combo labels, faded out here; child 1
		// is hidden.
		Animator comboText = transform.GetChild (4).GetComponent<Animator> ();
		comboText.SetBool ("Fade", false);
		Animator comboTextNumber = transform.GetChild (5).GetComponent<Animator> ();
		comboTextNumber.SetBool ("Fade", false);
		transform.GetChild (1).gameObject.SetActive (false);
		// The final score is written into the results panel before the panel is activated two
		// seconds later.
		endComponents.transform.GetChild (5).GetComponent<EasyFontTextMesh> ().Text = score.ToString ();
		for (int i = 0; i < piranhasGameParent.transform.childCount; i++) {
			// Every other active fish is marked touched, made untappable and mirrored on X so it
			// turns around.
			if (piranhasGameParent.transform.GetChild (i).gameObject.activeSelf && i != piranhaIndex) {
				piranhasGameParent.transform.GetChild (i).GetComponent<FishGameAquarium> ().touched = true;
				piranhasGameParent.transform.GetChild (i).GetComponent<CircleCollider2D> ().enabled = false;
				piranhasGameParent.transform.GetChild (i).localScale = new Vector3 (piranhasGameParent.transform.GetChild (i).localScale.x * -1, piranhasGameParent.transform.GetChild (i).localScale.y, piranhasGameParent.transform.GetChild (i).localScale.z);

			} else if (i == piranhaIndex) {
				// The fish that ended the game has its animation sped up fourfold and its own
				// invokes cancelled, then FishScale repeats on it every 0.3 s after 0.5 s.
				// Particles burst from this object.
				piranhasGameParent.transform.GetChild (i).GetChild (0).GetChild (0).GetComponent<Animator> ().speed = 4f;
				piranhasGameParent.transform.GetChild (i).GetComponent<FishGameAquarium> ().CancelInvoke ();
				piranhasGameParent.transform.GetChild (i).GetComponent<FishGameAquarium> ().InvokeRepeating ("FishScale", 0.5f, 0.3f);
				GetComponent<ParticleSystem>().Emit (30);
				var em = GetComponent<ParticleSystem> ().emission;
				em.rateOverTime = 30.0f;
			}
		}
		yield return new WaitForSeconds (2f);
		endComponents.gameObject.SetActive (true);
		Animator scoreText = endComponents.transform.GetChild (6).GetComponent<Animator> ();
		scoreText.SetBool ("Fade", true);
		yield return new WaitForSeconds (0.3f);
		// Integer division: a score of 47 gives 4 coins, and any score below 10 gives none.
		int coins = score/10;
		if (coins >= 1) {
			CoinParticle.particlePosition = transform.position;
			coinJewelCount.SetBool ("Enter", true);
			CoinParticle.direct = false;
			CoinParticle.CallNonStaticEmission (coins, 1);
			GetComponent<AudioFromAnim> ().PlayAudioSFX2 (0, 1);
			// The payout is added to the coin balance stored under this key.
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + coins);
		}
		// The badge check reads the stored best before the next block overwrites it. A score equal
		// to the stored best does not count as a new high score.
		if(score > EncryptedPlayerPrefs.GetInt("MaxScore1")) {
			Animator comboHighScore = endComponents.transform.GetChild (3).GetComponent<Animator> ();
			comboHighScore.SetBool ("Fade", true);
		}
		if(score > EncryptedPlayerPrefs.GetInt("MaxScore1")) {
			EncryptedPlayerPrefs.SetInt ("MaxScore1", score);
		}

		// The score labels fade in, then the three panel buttons grow 0.1 s apart. Their colliders
		// are enabled only after all three animations have started, so no button can be tapped
		// mid-animation.
		Animator text = endComponents.transform.GetChild (4).GetComponent<Animator> ();
		text.SetBool ("Fade", true);
		Animator textNumber = endComponents.transform.GetChild (5).GetComponent<Animator> ();
		textNumber.SetBool ("Fade", true);
		yield return new WaitForSeconds (0.1f);
		Animator comboReplay = endComponents.transform.GetChild (0).GetComponent<Animator> ();
		comboReplay.SetBool ("Grow", true);
		yield return new WaitForSeconds (0.1f);
		Animator comboShare = endComponents.transform.GetChild (1).GetComponent<Animator> ();
		comboShare.SetBool ("Grow", true);
		yield return new WaitForSeconds (0.1f);
		Animator comboHome = endComponents.transform.GetChild (2).GetComponent<Animator> ();
		comboHome.SetBool ("Grow", true);
		yield return new WaitForSeconds (0.1f);
		endComponents.transform.GetChild (0).GetComponent<CircleCollider2D> ().enabled = true;
		endComponents.transform.GetChild (1).GetComponent<CircleCollider2D> ().enabled = true;
		endComponents.transform.GetChild (2).GetComponent<CircleCollider2D> ().enabled = true;
	}
}
