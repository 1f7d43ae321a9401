/*
 * Closes the settings banner and re-enables the main menu's colliders 0.3 seconds after it starts
 * shrinking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelSettings : MonoBehaviour {

		private Vector3 originalSize;
		public GameObject mainMenu, tipSecretsBanner, aboutusBanner, languageBanner;

		public Animator fadeSettings;
		// Use this for initialization
		void Start() {
			originalSize = transform.localScale;
		}

		// Update is called once per frame
		void Update() {
			
			// Escape closes settings only while it is open and none of the tips, about-us or
			// language banners reports execute, so settings stays open behind any of them.
			if(transform.parent.GetComponent<Execute>().execute && transform.parent.GetComponent<Animator>().GetBool("Grow") && !tipSecretsBanner.GetComponent<Execute>().execute && Input.GetKeyUp(KeyCode.Escape) && !aboutusBanner.GetComponent<Execute>().execute && !languageBanner.GetComponent<Execute>().execute ){
				StartCoroutine(DeactivateSettings());
			}
		}

		IEnumerator DeactivateSettings() {
			foreach(Collider2D col in transform.parent.GetComponentsInChildren<Collider2D>() )
				col.enabled = false;
			fadeSettings.SetBool("Fade",false);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
			transform.parent.GetComponent<Animator>().SetBool("Grow",false);
		
			yield return new WaitForSeconds(0.3f);

			foreach(Collider2D col in mainMenu.GetComponentsInChildren<Collider2D>() )
					col.enabled = true;
			transform.parent.parent.gameObject.SetActive(false);
		}

		void OnMouseDown (){
			// This button shrinks to 90% when pressed, unlike the 80% used by the other buttons
			// here.
			transform.localScale *= 0.9f;
		}
		void OnMouseUp(){
			transform.localScale = originalSize;
			StartCoroutine(DeactivateSettings());
		}
	}
