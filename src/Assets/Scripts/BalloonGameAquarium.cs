/*
 * A rising obstacle that lifts its grandparent transform 15 units up at a random speed picked by
 * typeFish. MoveBalloon runs every 0.02 s; once per rise, at a random height, it starts a puff
 * animation with a random signed speed and a delayed bubble burst. When it reaches the top, the
 * grandparent is deactivated. Contact with the player fish makes gamelogic end the game and starts
 * the death coroutine on both the fish and this obstacle.
 */
using UnityEngine;
using System.Collections;

public class BalloonGameAquarium : MonoBehaviour 
{
    private bool poofOne;

	public int typeFish;

	public float speed;
    private float posSelect;

	private float poofPos;

	public AquariumGameLogic2 gamelogic;

	private Vector3 startPosition, finalPosition;

	private ParticleSystem.EmissionModule emi;

	public GameObject [] sprites;

	private void OnEnable()
	{
		speed = 0.0f;

		poofOne = false;

		startPosition = transform.parent.parent.localPosition;

		emi = transform.parent.GetComponent<ParticleSystem> ().emission;

		transform.GetComponent<CircleCollider2D> ().enabled = true;

        // Target is the start position raised 15 units in local y, with z forced to 0.
        finalPosition = new Vector3(transform.parent.parent.localPosition.x, transform.parent.parent.localPosition.y + 15, 0);

		GetComponent<SpriteRenderer>().enabled = true;

		for (int i = 0; i < sprites.Length; i++) 
		{
			sprites [i].SetActive (true);
		}

		// Speed bands: type 0 gets 2.0–2.51, type 1 gets 2.51–3.331, and any other value gets
		// 1–2.01.
		if (typeFish == 0) 
		{
			speed = Random.Range (2.0f, 2.51f);
		}

		else if (typeFish == 1) 
		{
			speed = Random.Range (2.51f, 3.331f);
		}

		else 
		{
			speed = Random.Range (1f, 2.01f);
		}

		// Cancelling first keeps a re-enable from stacking a second repeating mover.
		CancelInvoke ("MoveBalloon");
		InvokeRepeating ("MoveBalloon", 0, 0.02f);

        // Puff height is random per rise; it fires when y passes within 0.1 of this value.
        poofPos = Random.Range(1.85f, 3.56f);
    }

	IEnumerator BubbleParticlesOff()
	{
		yield return new WaitForSeconds (0.5f);

		transform.parent.GetComponent<ParticleSystem> ().Emit (5);
	}

	/// <summary>
	/// Inclusive band test, for example a=2.95, b=3, range=0.1 gives true.
	/// </summary>
	bool Approximately(float a, float b, float range)
	{
		if (a <= (b + range) && a >= (b - range))
		{
			return true;
		}

		return false;
	}

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == "FishPlayer")
        {
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);

            gamelogic.StartCoroutine(gamelogic.EndGame());

            coll.GetComponent<FishMiniGame2>().StartCoroutine(coll.GetComponent<FishMiniGame2>().KillFish());
            StartCoroutine(KillFish());
        }
    }

    IEnumerator KillFish()
    {
		// Movement stops at once, but sprites stay visible for 0.16 s so the Dead animation can
		// start.
		transform.parent.parent.GetComponent<Animator> ().SetBool ("Dead", true);

		CancelInvoke ("MoveBalloon");

		yield return new WaitForSeconds (0.16f);

		GetComponent<ParticleSystem> ().Emit (5);

		GetComponent<SpriteRenderer> ().enabled = false;

		for (int i = 0; i < sprites.Length; i++) 
		{
			sprites [i].SetActive (false);
		}
    }

	IEnumerator ParticlesOff()
	{
		yield return new WaitUntil(() => GetComponent<ParticleSystem>().particleCount == 0);

		transform.parent.parent.gameObject.SetActive(false);
	}

	void MoveBalloon()
	{
		if (Approximately (transform.parent.parent.localPosition.y, finalPosition.y, 0.1f)) 
		{
			CancelInvoke ("MoveBalloon");

			transform.GetComponent<CircleCollider2D> ().enabled = false;

			transform.parent.parent.gameObject.SetActive(false);
		}

		else 
		{
            transform.parent.parent.localPosition = Vector3.MoveTowards (transform.parent.parent.localPosition, finalPosition, speed * Time.deltaTime);

            // poofOne keeps the puff to one trigger, even if several steps land inside the 0.1
            // band.
            if (Approximately(transform.parent.parent.localPosition.y, poofPos, 0.1f) && !poofOne)
            {
                poofOne = true;

                StartCoroutine(BubbleParticlesOff());

                // The integer Range excludes its maximum, so randO is 1 or 2 and the puff speed is
                // negative or positive with even odds.
                int randO = Random.Range(1, 3);
                float valueO = 0;

                if (randO == 1)
                {
                    valueO = Random.Range(-3f, -1.51f);
                }

                else 
                {
                    valueO = Random.Range(1.5f, 3.01f);
                }

                transform.parent.GetComponent<Animator>().SetBool("Puff", true);

                transform.parent.GetComponent<Animator>().SetFloat("speed", valueO); 
            }
        }
	}

	private void OnDisable()
	{
		StopCoroutine (ParticlesOff());
	}
}
