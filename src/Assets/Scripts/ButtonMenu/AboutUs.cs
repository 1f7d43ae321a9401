/*
 * Opens the about-us banner: releasing this button runs ActivateAboutus, which locks the menu,
 * fades in and grows the banner, and enables the banner's colliders 0.3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AboutUs : MonoBehaviour {

	private Vector3 originalSize;
	public GameObject aboutUsBanner;

	public Animator fadeAboutUs;

	// Use this for initialization
	void Start (){
		originalSize = transform.localScale;
	}	

	IEnumerator ActivateAboutus(){
		// Turning off every collider under the parent, this button's own too, blocks further menu
		// taps while the banner opens.
		foreach(Collider2D col in transform.parent.GetComponentsInChildren<Collider2D>() )
			col.enabled = false;

		aboutUsBanner.transform.parent.gameObject.SetActive(true);
		fadeAboutUs.SetBool("Fade",true);

		GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
		aboutUsBanner.GetComponent<Animator>().SetBool("Grow",true);
		yield return new WaitForSeconds(0.3f);
		foreach(Collider2D col in aboutUsBanner.GetComponentsInChildren<Collider2D>() )
			col.enabled = true;

	}

	void OnMouseDown (){
		transform.localScale *= 0.8f;
	}
	void OnMouseUp(){
		transform.localScale = originalSize;
		StartCoroutine(ActivateAboutus());
	}
}
