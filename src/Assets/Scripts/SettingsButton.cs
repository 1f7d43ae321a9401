/*
 * Opens the settings panel from the main menu. A press shrinks the button, and the release starts
 * a coroutine that blocks the menu's colliders, plays the panel's fade and grow animations, and
 * after 0.3 seconds enables the panel's colliders. It then makes the music and SFX toggles match
 * the saved preferences.
 */
using System.Collections;
using UnityEngine;

public class SettingsButton : MonoBehaviour 
{
	private Vector3 originalSize;

	public GameObject mainMenu, settingsBanner, musicTexts, sfxTexts;
	public Animator fadeSettings;

	void Awake()
	{
		// Hides the panel's parent in Awake, so the panel starts closed before any Start runs.
		settingsBanner.transform.parent.gameObject.SetActive (false);
	}

	void Start () 
	{
		originalSize = this.transform.localScale;		
	}

	IEnumerator ActivateSettings()
	{
		// Turns off every collider under the main menu so that taps cannot reach menu buttons
		// behind the open panel.
		foreach (Collider2D col in mainMenu.transform.GetComponentsInChildren<Collider2D> ())
			col.enabled = false;

		settingsBanner.transform.parent.gameObject.SetActive (true);
		fadeSettings.SetBool ("Fade", true);
		this.GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);
		settingsBanner.gameObject.GetComponent<Animator> ().SetBool ("Grow", true);
		// Waits for the grow animation before the panel can be tapped.
		yield return new WaitForSeconds (0.3f);

		//Send info to music and sfx texts
		foreach (Collider2D col in settingsBanner.transform.GetComponentsInChildren<Collider2D> ())
			col.enabled = true;

		// Enables only the toggle child that switches to the other state. With music on (1), child
		// 0 is disabled and child 1 is enabled, and with music off (0) it is the reverse. Any
		// other stored value leaves both colliders unchanged.
		if (PlayerPrefs.GetInt ("music") == 1) 
		{
			musicTexts.transform.GetChild (0).GetComponent<BoxCollider2D> ().enabled = false;
			musicTexts.transform.GetChild (1).GetComponent<BoxCollider2D> ().enabled = true;
		} 
		else if (PlayerPrefs.GetInt ("music") == 0) 
		{
			musicTexts.transform.GetChild (0).GetComponent<BoxCollider2D> ().enabled = true;
			musicTexts.transform.GetChild (1).GetComponent<BoxCollider2D> ().enabled = false;
		}

		if (PlayerPrefs.GetInt ("SFX") == 1) 
		{
			sfxTexts.transform.GetChild (0).GetComponent<BoxCollider2D> ().enabled = false;
			sfxTexts.transform.GetChild (1).GetComponent<BoxCollider2D> ().enabled = true;
		} 
		else if (PlayerPrefs.GetInt ("SFX") == 0) 
		{
			sfxTexts.transform.GetChild (0).GetComponent<BoxCollider2D> ().enabled = true;
			sfxTexts.transform.GetChild (1).GetComponent<BoxCollider2D> ().enabled = false;
		}

	}

	void OnMouseDown()
	{
		this.transform.localScale *= 0.8f;
	}

	void OnMouseUp()
	{
		this.transform.localScale = originalSize;
		StartCoroutine (ActivateSettings());
	}
}
