/*
 * Closes the more-tanks banner and hands control back to the aquarium. Scrolling, touch effects
 * and the colliders of the aquarium and its fish come back on 0.3 seconds after the banner starts
 * shrinking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelMoreTanks : MonoBehaviour {

		private Vector3 originalSize;
		public GameObject aquarium,aquariumFishesParent;
		public AquariumScroll aquariumScroll;
		public ParticlesAquarium touchAnimation;
		public Animator fadeMoreTanks;
		// Use this for initialization
		void Start() {
			originalSize = transform.localScale;
		}

		// Update is called once per frame
		void Update() {
			
			// Escape needs both the parent's Execute flag and its Grow bool, so it is ignored
			// while the banner is not open.
			if(transform.parent.GetComponent<Execute>().execute && transform.parent.GetComponent<Animator>().GetBool("Grow")  && Input.GetKeyUp(KeyCode.Escape) ){
				StartCoroutine(DeactivateBanner());
			}
		}

		IEnumerator DeactivateBanner() {
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
			// Disabling this button's collider and the sibling at child 1 stops a second close
			// during the wait.
			GetComponent<CircleCollider2D>().enabled = false;
			transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
			fadeMoreTanks.SetBool("Fade",false);
			transform.parent.GetComponent<Animator>().SetBool("Grow",false);

			yield return new WaitForSeconds(0.3f);
			aquariumScroll.enabled = true;
			touchAnimation.enabled = true;
			foreach (Collider2D col in aquarium.transform.GetComponentsInChildren<Collider2D>())
				col.enabled = true;
			foreach (Collider2D col in aquariumFishesParent.transform.GetComponentsInChildren<Collider2D>())
				col.enabled = true;
			transform.parent.parent.gameObject.SetActive(false);
		}

		void OnMouseDown (){
			transform.localScale *= 0.8f;
		}
		void OnMouseUp(){
			transform.localScale = originalSize;
			StartCoroutine(DeactivateBanner());
		}

	}
