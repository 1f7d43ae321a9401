using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// CLOSE BUTTON OF THE STORE POPUP. CLOSING RE-ENABLES THE COLLIDERS OF WHICHEVER SCREEN OPENED THE
/// STORE, CHOSEN BY THE FLAGS BELOW.
/// </summary>
public class CancelStore : MonoBehaviour
{
	private Vector3 originalSize;

	// CHECK THIS VARIABLE, PUT TRUE IF THE SCENE IS THE StoreMainMenu
	public bool mainMenuAquarium;

	// CHECK THIS VARIABLE, PUT TRUE IF THE UI IS THE SPOTS CAT BANNER
	public bool spotCat;

	// CHECK THIS VARIABLE, PUT TRUE IF THE UI IS THE WEATHER BANNER
	public bool weather;

	// CHECK THIS VARIABLE, PUT TRUE IF THE UI IS THE GEAR BANNER
	public bool gearEquipment;

	// CHECK THIS VARIABLE, PUT TRUE IF THE UI IS THE GEAR DESCRIPTION BANNER
	public bool gearDescription;

	public GameObject mainMenu, spotBanner, needCoins, needGems, weatherBanner, storeButton, powerupsBanner, gearComponents;

	public SpriteRenderer plusSprite1;

	public Animator fadeStore, fadeTransaction;

	void Start ()
	{
		originalSize = transform.localScale;
	}

	void Update ()
	{
		// ESCAPE CLOSES THE STORE ONLY WHILE IT IS GROWN AND NO CONFIRM DIALOG IS FADED IN. WHILE
		// A DIALOG IS UP, NoTransaction HANDLES ESCAPE INSTEAD.
		if (transform.parent.GetComponent<Animator>().GetBool("Grow") && !fadeTransaction.GetComponent<Animator>().GetBool("Fade"))
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				StartCoroutine(DeactivateStore());
			}
		}
	}

	IEnumerator DeactivateStore ()
	{
		needCoins.GetComponent<BoxCollider2D>().enabled = false;
		needGems.GetComponent<BoxCollider2D>().enabled = false;
		// EVERY STORE COLLIDER GOES OFF FIRST SO NOTHING CAN BE TAPPED DURING THE TWO .2 SECOND
		// CLOSING WAITS.
		foreach (Collider2D col in transform.parent.GetComponentsInChildren<Collider2D>()) col.enabled = false;
		fadeStore.SetBool("Fade",false);
		needCoins.GetComponent<Animator>().SetBool("Grow",false);
		needGems.GetComponent<Animator>().SetBool("Grow",false);
		yield return new WaitForSeconds(.2f);

		plusSprite1.enabled = true;

		GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
		transform.parent.GetComponent<Animator>().SetBool("Grow",false);
		yield return new WaitForSeconds(.2f);
		// ONLY THE FIRST TRUE FLAG IS USED, AND IT IS CLEARED SO THE NEXT OPENING STARTS UNSET.
		// WITH NO FLAG SET, THE MAIN MENU COLLIDERS COME BACK.
		if (weather)
		{
			foreach (Collider2D col in weatherBanner.GetComponentsInChildren<Collider2D>()) col.enabled = true;
			weather = false;
		}
		else if (gearEquipment)
		{
			// GEAR EQUIPMENT COLLIDERS RESTORING
			foreach (Collider2D col in gearComponents.transform.GetChild(0).GetComponentsInChildren<Collider2D>(true)) col.enabled = true;

			// CHECKING WICH BUTTON IS ACTIVE TO TURN OFF IT'S COLLIDER
			for (int i = 8; i < 12; i++)
			{
				// CHILDREN 8 TO 11 PAIR WITH CHILDREN 1 TO 4 (i-7). CHILD 1 HOLDS ITS COLLIDER
				// ITSELF, THE OTHERS ON THEIR FIRST CHILD.
				if (gearComponents.transform.GetChild(0).GetChild(i).gameObject.activeSelf == true)
				{
					if (i == 8)
					{
						gearComponents.transform.GetChild(0).GetChild(i-7).GetComponent<BoxCollider2D>().enabled = false;
					}
					else
					{
						gearComponents.transform.GetChild(0).GetChild(i-7).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
					}
				}
			}
			gearEquipment = false;
		}
		else if (gearDescription)
		{
			foreach (Collider2D col in gearComponents.transform.GetChild(1).GetComponentsInChildren<Collider2D>()) col.enabled = true;
			gearDescription = false;
		}
		else if (spotCat)
		{
			spotBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
			spotBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
			spotCat = false;
		}
		else
		{
			foreach (Collider2D col in mainMenu.transform.GetComponentsInChildren<Collider2D>()) col.enabled = true;
		}
		storeButton.GetComponent<BoxCollider2D>().enabled = true;
		// MUST STAY LAST: THIS OBJECT IS UNDER THE ONE BEING DEACTIVATED, SO THIS COROUTINE STOPS
		// HERE.
		transform.parent.parent.gameObject.SetActive(false);
	}

	void OnMouseDown ()
	{
		// SHRINKS TO 90% WHILE HELD. OnMouseUp PUTS BACK THE SCALE SAVED IN Start.
		transform.localScale = transform.localScale * .9f;
	}

	void OnMouseUp ()
	{
		transform.localScale = originalSize;
		StartCoroutine(DeactivateStore());
	}
}
