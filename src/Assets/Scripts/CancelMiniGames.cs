/*
 * A close button for the mini-game banner. A mouse release, or Escape while the parent's Execute
 * flag and Grow bool are both set, runs DeactivateBanner. It plays a sound, disables the banner's
 * colliders, fades and shrinks it, and after 0.3 s turns the aquarium scroll, touch effects and
 * colliders back on before hiding the grandparent.
 */
using UnityEngine;
using System.Collections;

public class CancelMiniGames : MonoBehaviour 
{
	private Vector3 originalSize;

	public GameObject aquarium, soccerFishesParent, aquariumFishesParent;

	public AquariumScroll aquariumScroll;

    public ParticlesAquarium touchAnimation;

	public Animator fadeMiniGames;

	void Start()
	{
		originalSize = transform.localScale;
	}

	void Update()
	{
		if (transform.parent.GetComponent<Execute> ().execute && transform.parent.GetComponent<Animator> ().GetBool ("Grow")) 
		{
			if (Input.GetKeyUp (KeyCode.Escape)) 
			{
				StartCoroutine (DeactivateBanner ());
			}
		}
	}

	IEnumerator DeactivateBanner()
	{
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1);

		GetComponent<CircleCollider2D> ().enabled = false;

		transform.parent.GetChild (1).GetComponent<BoxCollider2D> ().enabled = false;

		fadeMiniGames.SetBool ("Fade", false);

		transform.parent.GetComponent<Animator> ().SetBool ("Grow", false);

		// The 0.3 s wait lets the shrink and fade play before the aquarium becomes interactive
		// again.
		yield return new WaitForSeconds (0.3f);

		aquariumScroll.enabled = true;

        touchAnimation.enabled = true;

        foreach (Collider2D coll in aquarium.transform.GetComponentsInChildren<Collider2D>()) 
		{
			coll.enabled = true;
		}

		// TanksButton.isTank picks which fish set gets its colliders re-enabled.
		if (TanksButton.isTank) 
		{
			foreach (Collider2D coll in soccerFishesParent.transform.GetComponentsInChildren<Collider2D>()) 
			{
				coll.enabled = true;
			}
		}

		else 
		{
			foreach (Collider2D coll in aquariumFishesParent.transform.GetComponentsInChildren<Collider2D>()) 
			{
				coll.enabled = true;
			}
		}

		transform.parent.parent.gameObject.SetActive (false);
	}

	void OnMouseDown()
	{
		// A press shrinks the button to 80%; release restores the scale cached in Start.
		transform.localScale *= 0.8f;
	}

	void OnMouseUp()
	{
		transform.localScale = originalSize;

		StartCoroutine (DeactivateBanner ());
	}
}
