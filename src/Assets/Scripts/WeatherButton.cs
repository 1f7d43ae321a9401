/*
 * Shrinks on press and, on release, opens the weather banner or, when the stored ActualClimate is
 * 8, the event banner. Each opener is a coroutine. It disables colliders behind the popup and sets
 * localized text and sizes by the stored language value. It then shows the banner's parent, starts
 * the fade and grow animations and a sound, and re-enables two banner children's colliders after
 * 0.3 seconds. OpenWindowTimeOver uses the same event banner as OpenWindowEvent but shows a
 * different set of its children.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeatherButton : MonoBehaviour {

	/// <summary>
	/// Saved in Start; OnMouseUp restores it after the press shrink.
	/// </summary>
	Vector3 originalSize;
	public GameObject weatherBanner;
	public GameObject storeButton;
	public Animator fadeWeather;
	public GameObject mainMenu;
	public SpriteRenderer plusSprite;
	public Transform soccerEventBanner;
	public Animator fadeEvent;

	/// <summary>
	/// The banner group starts hidden and only appears when ActivateBanner turns its parent on.
	/// </summary>
	void Awake () {
		weatherBanner.transform.parent.gameObject.SetActive (false);
	}

	void Start () {      
		originalSize = transform.localScale; 
	}

	public IEnumerator ActivateBanner () {

		// Every collider under this button's parent goes off so nothing behind the banner reacts;
		// only the store button and two banner children get theirs back after the wait.
		foreach (var item in transform.parent.GetComponentsInChildren<Collider2D>()) {
			item.enabled = false;
		}

		if (PlayerPrefs.GetInt ("language") == 6) {
			weatherBanner.transform.GetChild (2).GetComponent<EasyFontTextMesh> ().Size = 0.8f;
		} else {
			weatherBanner.transform.GetChild (2).GetComponent<EasyFontTextMesh> ().Size = 0.95f;
		}

		// With ActualClimate 7, child 1 is hidden and both text lines take the alternate messages;
		// otherwise child 6 also gets a size that depends on the language value.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
			weatherBanner.transform.GetChild (1).gameObject.SetActive (false);
			weatherBanner.transform.GetChild (6).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("HaveOneHour");
			weatherBanner.transform.GetChild (8).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("SomeFish");
		}
		else {
			weatherBanner.transform.GetChild (6).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("TodaysFishes");
			weatherBanner.transform.GetChild (8).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("YouCanWatch");
			if (PlayerPrefs.GetInt ("language") == 9) {
				weatherBanner.transform.GetChild (6).GetComponent<EasyFontTextMesh> ().Size = 0.46f;
			} else {
				weatherBanner.transform.GetChild (6).GetComponent<EasyFontTextMesh> ().Size = 0.52f;
			}

		}

		weatherBanner.transform.parent.gameObject.SetActive (true);
		fadeWeather.SetBool ("Fade", true);
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1);
		weatherBanner.GetComponent<Animator> ().SetBool ("Grow", true);
		// Colliders come back only after 0.3 seconds, so taps during the opening animation do
		// nothing.
		yield return new WaitForSeconds (.3f);
		storeButton.GetComponent<BoxCollider2D> ().enabled = true;
		weatherBanner.transform.GetChild (0).GetComponent<CircleCollider2D>().enabled = true;
		weatherBanner.transform.GetChild (1).GetComponent<BoxCollider2D>().enabled = true;
	}


	/// <summary>
	/// Event banner variant that also enables every collider inside the banner before opening.
	/// </summary>
	public IEnumerator OpenWindowTimeOver () {
		foreach (var item in mainMenu.GetComponentsInChildren<Collider2D>()) {
			item.enabled = false;
		}
		// Passing true includes colliders on inactive children, so hidden children's colliders are
		// enabled too.
		foreach (var item in soccerEventBanner.GetComponentsInChildren<Collider2D>(true)) {
			item.enabled = true;
		}

		if (PlayerPrefs.GetInt ("language") == 6) {
			soccerEventBanner.transform.GetChild (7).GetComponent<EasyFontTextMesh> ().Size = 0.7f;
		} 
		else if (PlayerPrefs.GetInt ("language") == 9) {
			soccerEventBanner.transform.GetChild (7).GetComponent<EasyFontTextMesh> ().Size = 0.87f;
		} 
		else {
			soccerEventBanner.transform.GetChild (7).GetComponent<EasyFontTextMesh> ().Size = 0.91f;
		}

		plusSprite.enabled = false;
		soccerEventBanner.transform.parent.gameObject.SetActive (true);
		fadeEvent.SetBool ("Fade", true);
		soccerEventBanner.GetComponent<Animator> ().SetBool ("Grow", true);
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1);

		// In this layout children 2, 3 and 6 are shown and 0, 1, 4 and 5 hidden.
		soccerEventBanner.transform.GetChild (0).gameObject.SetActive(false);
		soccerEventBanner.transform.GetChild (1).gameObject.SetActive(false);
		soccerEventBanner.transform.GetChild (2).gameObject.SetActive(true);
		soccerEventBanner.transform.GetChild (3).gameObject.SetActive(true);
		soccerEventBanner.transform.GetChild (4).gameObject.SetActive(false);
		soccerEventBanner.transform.GetChild (5).gameObject.SetActive(false);
		soccerEventBanner.transform.GetChild (6).gameObject.SetActive(true);

		yield return new WaitForSeconds (.3f);
		soccerEventBanner.transform.GetChild (0).GetComponent<CircleCollider2D>().enabled = true;
		soccerEventBanner.transform.GetChild (1).GetComponent<BoxCollider2D>().enabled = true;
	}




	/// <summary>
	/// Started from OnMouseUp when ActualClimate is 8; banner colliders are left as they are until
	/// after the wait.
	/// </summary>
	public IEnumerator OpenWindowEvent () {

		foreach (var item in mainMenu.GetComponentsInChildren<Collider2D>()) {
			item.enabled = false;
		}

		if (PlayerPrefs.GetInt ("language") == 6) {
			soccerEventBanner.transform.GetChild (7).GetComponent<EasyFontTextMesh> ().Size = 0.7f;
		} 
		else if (PlayerPrefs.GetInt ("language") == 9) {
			soccerEventBanner.transform.GetChild (7).GetComponent<EasyFontTextMesh> ().Size = 0.87f;
		}  
		else {
			soccerEventBanner.transform.GetChild (7).GetComponent<EasyFontTextMesh> ().Size = 0.91f;
		}

		plusSprite.enabled = false;
		soccerEventBanner.transform.parent.gameObject.SetActive (true);
		fadeEvent.SetBool ("Fade", true);
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1);
		soccerEventBanner.GetComponent<Animator> ().SetBool ("Grow", true);

		// Only children 0 and 5 are visible in this layout.
		soccerEventBanner.transform.GetChild (0).gameObject.SetActive(true);
		soccerEventBanner.transform.GetChild (1).gameObject.SetActive(false);
		soccerEventBanner.transform.GetChild (2).gameObject.SetActive(false);
		soccerEventBanner.transform.GetChild (3).gameObject.SetActive(false);
		soccerEventBanner.transform.GetChild (4).gameObject.SetActive(false);
		soccerEventBanner.transform.GetChild (5).gameObject.SetActive(true);
		soccerEventBanner.transform.GetChild (6).gameObject.SetActive(false);

		yield return new WaitForSeconds (.3f);
		soccerEventBanner.transform.GetChild (0).GetComponent<CircleCollider2D>().enabled = true;
		soccerEventBanner.transform.GetChild (1).GetComponent<BoxCollider2D>().enabled = true;
	}

	void OnMouseDown () {
		// Shrinks to 80% while held; OnMouseUp resets to the saved scale.
		transform.localScale *= 0.8f;
	}

	void OnMouseUp () {
		transform.localScale = originalSize;
		// Any value other than 8 first runs GameLogic's daily check and then shows the weather
		// banner.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") != 8) {
			GameLogic.Instance.CheckCaughtDaily ();
			StartCoroutine (ActivateBanner ());
		}
		else {
			StartCoroutine (OpenWindowEvent ());
		}
	}





}
