/*
 * The player fish, steered by touch. While a finger is down, each TouchDown moves it toward the
 * touch point at a speed scaled by distance. On release it stores the release point, and MoveFish
 * glides it there every 0.02 s until it is within 0.1. A new touch cancels that glide. SinMovement
 * bobs the body continuously. KillFish is started from outside on a lethal hit; it stops
 * everything, hides the sprites, emits particles, waits until they are gone, then deactivates.
 */
using UnityEngine;
using System.Collections;

public class FishMiniGame2 : MonoBehaviour 
{
	private float speed;

	private Vector3 lastPos;

	public SpriteRenderer[] sprites;

	private bool dead;

    private float accFactor;

    private float startSpeed;

	private void Start()
	{
		startSpeed = 5;
	}

    private void OnEnable()
    {
        // The child bobs ±0.25 units with a period of π seconds.
        InvokeRepeating("SinMovement", 0, 0.02f);

		EasyTouch.On_TouchStart += On_TouchStart;
		
		EasyTouch.On_TouchDown += TouchDown;
		EasyTouch.On_TouchUp += TouchUp;

		transform.localPosition = Vector3.zero;

		GetComponent<CircleCollider2D> ().enabled = true;

		dead = false;

		for (int i = 0; i < sprites.Length; i++) 
		{
			sprites [i].enabled = true;
		}
    }

	bool Approximately(float a, float b, float range)
	{
		if (a <= (b + range) && a >= (b - range))
		{
			return true;
		}

		return false;
	}

    void SinMovement()
    {
		transform.GetChild (0).localPosition = new Vector3 (0, Mathf.Sin(2 * Time.time) / 4, 0);
    }

	void MoveFish()
	{
		// Speed is the remaining distance capped at 1, times 5. For example, 0.4 away gives 2, and
		// 3 away gives 5, so the fish slows as it arrives.
		speed = Mathf.Clamp (Vector3.Distance (lastPos, transform.localPosition), 0, 1) * startSpeed;

		// On arrival the body animator goes back to normal speed and the glide stops.
		if (Approximately (transform.localPosition.x, lastPos.x, 0.1f) && Approximately (transform.localPosition.y, lastPos.y, 0.1f)) 
		{
			transform.GetChild (0).GetChild (0).GetComponent<Animator> ().speed = 1;

			CancelInvoke ("MoveFish");
		}

		else 
		{
			transform.localPosition = Vector3.MoveTowards (transform.localPosition, lastPos, speed * Time.deltaTime);
		}
	}

    public IEnumerator KillFish()
    {
		dead = true;

		// This cancels both SinMovement and any MoveFish glide.
		CancelInvoke (); 

		transform.GetChild (0).GetComponent<Animator> ().SetBool ("Dead", true);

		yield return new WaitForSeconds (0.16f);

		for (int i = 0; i < sprites.Length; i++) 
		{
			sprites [i].enabled = false;
		}

		transform.GetChild (0).GetComponent<ParticleSystem> ().Emit (5);

		// Deactivation waits until every emitted particle has died, so the burst is not cut off.
		yield return new WaitUntil(() => transform.GetChild (0).GetComponent<ParticleSystem>().particleCount == 0);

		gameObject.SetActive(false);
    }

	private void On_TouchStart (Gesture gesture)
	{
		CancelInvoke ("MoveFish");
	}

	private void TouchDown (Gesture gesture)
	{
		// A touch on HomeButton does not steer the fish; a touch with no picked object still does.
		if (gesture.pickObject == null || gesture.pickObject.name != "HomeButton") 
		{
			if (!dead) 
			{
				speed = Mathf.Clamp (Vector3.Distance (gesture.GetTouchToWordlPoint (10), transform.localPosition), 0, 1) * startSpeed;

				transform.GetChild (0).GetChild (0).GetComponent<Animator> ().speed = speed;

				// This local shadows the field; the field lastPos is set only in TouchUp.
				Vector3 lastPos = new Vector3 (gesture.GetTouchToWordlPoint (10).x, gesture.GetTouchToWordlPoint (10).y, 0);

				transform.localPosition = Vector3.MoveTowards (transform.localPosition, lastPos, speed * Time.deltaTime);

				// Scale x of -0.8 mirrors the fish to face a touch on its right, and 0.8 faces
				// left; equal x keeps the current facing.
				if (transform.localPosition.x < gesture.GetTouchToWordlPoint (10).x) 
				{
					transform.localScale = new Vector3 (-0.8f, 0.8f, 1);
				}

				else if (transform.localPosition.x > gesture.GetTouchToWordlPoint (10).x) 
				{
					transform.localScale = new Vector3 (0.8f, 0.8f, 1);
				}
			}
		}
	}

	private void TouchUp (Gesture gesture)
	{
		if (gesture.pickObject == null || gesture.pickObject.name != "HomeButton") 
		{
			lastPos = new Vector3 (gesture.GetTouchToWordlPoint (10).x, gesture.GetTouchToWordlPoint (10).y, 0);

			InvokeRepeating ("MoveFish", 0, 0.02f);
		}
	}

	private void OnDisable()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		
		EasyTouch.On_TouchDown -= TouchDown;
		EasyTouch.On_TouchUp -= TouchUp;
	}

	private void OnDestroy()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
		
		EasyTouch.On_TouchDown -= TouchDown;
		EasyTouch.On_TouchUp -= TouchUp;
	}
}
