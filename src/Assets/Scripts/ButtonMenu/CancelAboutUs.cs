/*
 * Closes the about-us banner on a tap or on Escape. DeactivateAboutUs locks the banner, fades and
 * shrinks it, and after 0.3 seconds re-enables the settings banner. It then restores the music and
 * SFX toggle colliders from the stored preferences and hides the banner's root.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelAboutUs : MonoBehaviour {

	private Vector3 originalSize;
	public GameObject settingsBanner, musicTexts, sfxTexts;
	public Animator fadeAboutUs;
	// Use this for initialization
	void Start (){
		originalSize = transform.localScale;
	}
	
	// Update is called once per frame
	void Update (){
		
		// Checking Grow means Escape only acts while the banner is open; once Grow is cleared,
		// further presses start nothing.
		if(transform.parent.GetComponent<Animator>().GetBool("Grow")  && Input.GetKeyUp(KeyCode.Escape) ){
			StartCoroutine(DeactivateAboutUs());
		}
	}

	IEnumerator DeactivateAboutUs() {
		foreach(Collider2D col in transform.parent.GetComponentsInChildren<Collider2D>() )
			col.enabled = false;
		fadeAboutUs.SetBool("Fade",false);
		GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
		transform.parent.GetComponent<Animator>().SetBool("Grow",false);
		
		yield return new WaitForSeconds(0.3f);

		foreach(Collider2D col in settingsBanner.transform.GetComponentsInChildren<Collider2D>() )
				col.enabled = true;


		// A stored 1 leaves only the second child clickable and a 0 only the first; any other
		// value leaves both as they are, and SFX follows the same rule.
		if( PlayerPrefs.GetInt("music") == 1 ){
			musicTexts.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
			musicTexts.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
		}else if ( PlayerPrefs.GetInt("music") == 0 ){
			musicTexts.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			musicTexts.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
		}
		if( PlayerPrefs.GetInt("SFX") == 1 ){
			sfxTexts.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
			sfxTexts.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
		}else if ( PlayerPrefs.GetInt("SFX") == 0 ){
			sfxTexts.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			sfxTexts.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
		}


		transform.parent.parent.gameObject.SetActive(false);
	}

	void OnMouseDown (){
		transform.localScale *= 0.8f;
	}
	void OnMouseUp(){
		transform.localScale = originalSize;
		StartCoroutine(DeactivateAboutUs());
	}
}
