/*
 * A tappable fish in the aquarium game. On enable it subscribes to EasyTouch touch start, records
 * its start position and sets its body animator speed by type. It then moves toward the parent's
 * local origin every 0.02 s, at double speed while a child sprite is not rendered. Each tap on it
 * lowers lifeFish and plays a closed-eye bubble effect. At zero it scores, may pay coins, turns
 * around and swims back to its start, then deactivates. Hitting the Worm ends the game with this
 * fish's sibling index.
 */
using UnityEngine;
using System.Collections;

public class FishGameAquarium : MonoBehaviour 
{
	public bool touched;

	public bool littleFish, bigFish, golden;

	private int cicle;

	public int lifeFish;

	public float speed;

	public float lowSpeed;

	public float fastSpeed;

	public float goldenSpeed;

	public float awaySpeed;

	/// <summary>
	/// Fish always swim toward the local origin of their parent.
	/// </summary>
	private Vector3 finalPos = Vector3.zero;

	public Vector3 startPosition;

	private ParticleSystem.EmissionModule emi;

	public Sprite eyesOpen, eyesClosed;

	public Animator coinJewelCount;

	public AquariumGameLogic gameLogic;

	private void OnEnable()
	{
		touched = false;

		EasyTouch.On_TouchStart += On_TouchStart;

		startPosition = transform.localPosition;

		emi = GetComponent<ParticleSystem> ().emission;

		GetComponent<CircleCollider2D> ().enabled = true;

		CancelInvoke ();

		// Type flags are checked in order: littleFish, bigFish, golden; the first true one wins,
		// and otherwise the plain speed is used.
		if (littleFish) 
		{
			transform.GetChild (0).GetChild (0).GetComponent<Animator> ().speed = fastSpeed;
		}

		else if (bigFish) 
		{
			transform.GetChild (0).GetChild (0).GetComponent<Animator> ().speed = lowSpeed;
		}

		else if (golden) 
		{
			transform.GetChild (0).GetChild (0).GetComponent<Animator> ().speed = goldenSpeed;
		}

		else 
		{
			transform.GetChild (0).GetChild (0).GetComponent<Animator> ().speed = speed;
		}	

		InvokeRepeating ("MoveFish", 0, 0.02f);
	}

	/// <summary>
	/// Eyes reopen after 0.12 s, and bubble emission stops 0.48 s later, about 0.6 s after the tap.
	/// </summary>
	IEnumerator BubbleParticlesOff()
	{
		yield return new WaitForSeconds (0.12f);

		transform.GetChild (0).GetChild (0).GetChild (3).GetComponent<SpriteRenderer> ().sprite = eyesOpen;

		yield return new WaitForSeconds (0.48f);

		emi.rateOverTime = (ParticleSystem.MinMaxCurve)0.0f;
	}

	bool Approximately(float a, float b, float range)
	{
		if (a <= (b + range) && a >= (b - range))
		{
			return true;
		}

		return false;
	}

	void MoveFish()
	{
		if (!touched) 
		{
			// A sprite not drawn by any camera gives false here, so an off-screen fish closes in
			// twice as fast.
			if (transform.GetChild (0).GetChild (0).GetChild (2).gameObject.GetComponent<SpriteRenderer> ().isVisible) 
			{

				if (littleFish) 
				{
					transform.localPosition = Vector3.MoveTowards (transform.localPosition, finalPos, fastSpeed * Time.deltaTime);
				}

				else if (bigFish) 
				{
					transform.localPosition = Vector3.MoveTowards (transform.localPosition, finalPos, lowSpeed * Time.deltaTime);
				}

				else if (golden) 
				{
					transform.localPosition = Vector3.MoveTowards (transform.localPosition, finalPos, goldenSpeed * Time.deltaTime);
				}

				else 
				{
					transform.localPosition = Vector3.MoveTowards (transform.localPosition, finalPos, speed * Time.deltaTime);
				}
			}

			else 
			{
				if (littleFish) 
				{
					transform.localPosition = Vector3.MoveTowards (transform.localPosition, finalPos, 2 * fastSpeed * Time.deltaTime);
				}

				else if (bigFish) 
				{
					transform.localPosition = Vector3.MoveTowards (transform.localPosition, finalPos, 2 * lowSpeed * Time.deltaTime);
				}

				else if (golden) 
				{
					transform.localPosition = Vector3.MoveTowards (transform.localPosition, finalPos, 2 * goldenSpeed * Time.deltaTime);
				}

				else 
				{
					transform.localPosition = Vector3.MoveTowards (transform.localPosition, finalPos, 2 * speed * Time.deltaTime);
				}
			}
		}

		else 
		{
			// Once touched, the fish heads back and deactivates when both x and y are within 0.1
			// of where it was enabled.
			if (Approximately (transform.localPosition.x, startPosition.x, 0.1f) && Approximately (transform.localPosition.y, startPosition.y, 0.1f)) 
			{
				CancelInvoke ();

				gameObject.SetActive (false);
			}

			else 
			{
				transform.localPosition = Vector3.MoveTowards (transform.localPosition, startPosition, awaySpeed * Time.deltaTime);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.name == "Worm") 
		{
			transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("Boing");

			coll.transform.GetChild (0).GetComponent<AudioFromAnim> ().PlayAudioSFX (2, 0.3f);

			gameLogic.StartCoroutine (gameLogic.EndGame (transform.GetSiblingIndex()));
		}
	}

	public Vector3 GetPointOnUnitCircleCircumference(int cicle)
	{
		float angle = 0;

		// Even counts pick 45°–135°, so x=sin is positive, for example 90° gives (1,0). Odd counts
		// pick 225°–315°, so x is negative.
		if (cicle % 2 == 0) 
		{
			angle = Random.Range (45 * Mathf.Deg2Rad, (45 + 90)  * Mathf.Deg2Rad);
		}

		else 
		{
			angle = Random.Range ((45 + 180) * Mathf.Deg2Rad, (45 + 270) * Mathf.Deg2Rad);
		}

		Vector3 pos = new Vector3 (Mathf.Sin(angle), Mathf.Cos(angle), 0);
		return pos.normalized;
	}

	void FishScale()
	{
		transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("Boing");

		transform.localPosition = GetPointOnUnitCircleCircumference (cicle) * 0.6f;

		transform.LookAt (Vector3.zero);

		// A point on positive x gives scale x of -1, mirroring the sprite to face inward toward
		// the origin.
		transform.localScale = new Vector3 (Mathf.Sign (transform.localPosition.x) * -1, 1, transform.localScale.z);

		transform.localEulerAngles = new Vector3 (0, 0, transform.localEulerAngles.x * -transform.localScale.x);

		// Incrementing cicle alternates the next placement between the two sides.
		cicle++;
	}

	private void On_TouchStart (Gesture gesture)
	{
		// Every fish subscribes to the same static event, so only the picked fish reacts.
		if(gesture.pickObject == this.gameObject)
		{
			lifeFish--;

			GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 0.2f);

			transform.GetChild (0).GetComponent<Animator> ().SetTrigger ("Boing");

			emi.rateOverTime = (ParticleSystem.MinMaxCurve)10.0f;

			transform.GetChild (0).GetChild (0).GetChild (3).GetComponent<SpriteRenderer> ().sprite = eyesClosed;

			StopCoroutine (BubbleParticlesOff ());

			StartCoroutine (BubbleParticlesOff ());

			// At zero lives the fish is scored once; its collider is turned off below.
			if (lifeFish <= 0) 
			{
				touched = true;

				if (littleFish || bigFish) 
				{
					AquariumGameLogic.score += 2;
				}

				else 
				{
					AquariumGameLogic.score++;
				}

				// Only for tasks 11–13 with Steps above 0; for example, Steps=1 with a little fish
				// becomes -1.
				if (EncryptedPlayerPrefs.GetInt ("ActualTask") == 11 || EncryptedPlayerPrefs.GetInt ("ActualTask") == 12 || EncryptedPlayerPrefs.GetInt ("ActualTask") == 13) 
				{
					if (EncryptedPlayerPrefs.GetInt ("Steps") > 0) 
					{
						if (littleFish || bigFish) 
						{
							EncryptedPlayerPrefs.SetInt ("Steps", EncryptedPlayerPrefs.GetInt ("Steps") - 2);
						}

						else 
						{
							EncryptedPlayerPrefs.SetInt ("Steps", EncryptedPlayerPrefs.GetInt ("Steps") - 1);
						}
					}
				}

				// A golden fish pays 3 coins into the stored currency and fires 3 coin particles
				// from its position.
				if (golden) 
				{
					CoinParticle.particlePosition = transform.position;

					coinJewelCount.SetBool("Enter", true);

					CoinParticle.direct = false;

					CoinParticle.CallNonStaticEmission (3, 1);

					GetComponent<AudioFromAnim> ().PlayAudioSFX2 (1, 1);

					EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 3);
				}

				GetComponent<CircleCollider2D> ().enabled = false;

				// Flipping x makes the fish face back the way it came before it swims to its
				// start.
				transform.localScale = new Vector3 (transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);

				// The grandparent's sixth child holds the score text.
				transform.parent.parent.GetChild (5).GetComponent<EasyFontTextMesh> ().Text = AquariumGameLogic.score.ToString ();
			}
		}
	}

	private void OnDisable()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}

	private void OnDestroy()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}
}
