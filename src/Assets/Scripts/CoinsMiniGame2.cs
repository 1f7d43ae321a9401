/*
 * A coin pickup that lives for about seven seconds. LifeTime counts it down once per second. On
 * expiry it plays a leave animation and hides its parent after 0.5 s. If the player fish touches
 * it first, it adds one to the stored coin count and hides at once. Both paths add coinLane to
 * gamelogic.coinsLane.
 */
using UnityEngine;
using System.Collections;

public class CoinsMiniGame2 : MonoBehaviour 
{
	private int lifeTime;

	[HideInInspector]
	public float coinLane;

	public Animator coinJewelCount;

	private ParticleSystem.EmissionModule emi;

	public AquariumGameLogic2 gamelogic;

	public AudioClip coin;

	private void OnEnable()
	{
		// The object is reused, so timers and coroutines left from an earlier life are cleared
		// first.
		CancelInvoke ();

		StopAllCoroutines ();

		lifeTime = 7;

		GetComponent<CircleCollider2D> ().enabled = true;

		emi = GetComponent<ParticleSystem> ().emission;

		InvokeRepeating ("LifeTime", 0, 1);
	}

	IEnumerator EndTime()
	{
		gamelogic.coinsLane.Add (coinLane);

		GetComponent<Animator> ().SetBool ("Leave", true);

		GetComponent<CircleCollider2D> ().enabled = false;

		yield return new WaitForSeconds (0.5f);

		transform.parent.gameObject.SetActive (false);
	}

	/// <summary>
	/// The first call is at time 0 (7→6), and the call at about 7 s sees 0 and ends the coin.
	/// </summary>
	void LifeTime()
	{
		if (lifeTime <= 0) 
		{
			StartCoroutine (EndTime ());

			CancelInvoke ();
		}

		lifeTime--;
	}

	void EmitParticle()
	{
		GetComponent<ParticleSystem> ().Emit (1);
	}

	void PlayEnable()
	{
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 0.2f);
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.name == "FishPlayer") 
		{
            // These static fields are set before CallNonStaticEmission so the emission starts from
            // this coin's position.
            CoinParticle.direct = true;
            CoinParticle.particlePosition = transform.position;

			coinJewelCount.SetBool("Enter", true);

			CoinParticle.CallNonStaticEmission (1, 1);

			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 1);

			GetComponent<AudioFromAnim> ().PlayAudioSFX (1, 1);

			gamelogic.coinsLane.Add (coinLane);

			transform.parent.gameObject.SetActive (false);
		}
	}

	void OnDisable()
	{
		CancelInvoke ();

		StopCoroutine (EndTime ());
	}
}
