/*
 * Opens the tips panel. It disables the colliders of its siblings and of itself, plays the fade
 * and grow animations, and after 0.3 seconds makes the secret code field editable and enables the
 * banner's colliders.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TipsSecret : MonoBehaviour 
{
	private Vector3 originalSize;

	public GameObject tipsBanner;
	public InputField secretCode;
	public Animator fadeTips;

	void Start () 
	{
		originalSize = this.transform.localScale;		
	}

	IEnumerator ActivateTips()
	{
		// Includes this button's own collider, so it cannot be pressed again while the panel is
		// open.
		foreach (Collider2D col in this.transform.parent.GetComponentsInChildren<Collider2D>())
			col.enabled = false;

		tipsBanner.transform.parent.gameObject.SetActive (true);
		fadeTips.SetBool ("Fade", true);
		this.GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);
		tipsBanner.gameObject.GetComponent<Animator> ().SetBool ("Grow", true);
		yield return new WaitForSeconds (0.3f);
		// The code field is enabled only after the animation, so no code can be entered while the
		// panel is still growing.
		secretCode.interactable = true;
		foreach (Collider2D col in tipsBanner.transform.GetComponentsInChildren<Collider2D> ())
			col.enabled = true;


	}
	void OnMouseDown()
	{
		this.transform.localScale *= 0.8f;
	}

	void OnMouseUp()
	{
		this.transform.localScale = originalSize;
		StartCoroutine (ActivateTips ());
	}
}
