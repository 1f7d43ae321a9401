/*
 * Opens the store over whatever is showing: a press shrinks the button, and the release restores
 * its scale and runs ActivateStore. That coroutine looks for an open banner in a fixed order
 * (weather, gear child 1, gear child 0, spot), sets the matching CancelStore flag for the way
 * back, and turns off that layer's colliders, or the main menu's when none is open. It then writes
 * the VIP line, shows the store root, sets Grow and Fade, and only after 0.3 seconds enables the
 * store's colliders.
 */
using System.Collections;
using UnityEngine;

public class StoreButton : MonoBehaviour
{
	private Vector3 originalSize;

	// STORE BANNER (ANIMATOR "Grow"; ITS PARENT IS THE ROOT THAT CancelStore TURNS OFF)
	public GameObject storeBanner, needCoins, needGems;

	// BANNERS THE STORE CAN OPEN OVER
	public GameObject mainMenu, spotBanner, weatherBanner, gearComponents;

	public CancelStore cancelStore;

	public SpriteRenderer plusSprite;

	public Animator fadeStore;

	void Start ()
	{
		originalSize = transform.localScale;
	}

	bool IsOpen (GameObject banner)
	{
		// A banner counts as open only while it is active and its Grow is still true, so one that
		// is closing is passed over.
		return banner.activeInHierarchy && banner.GetComponent<Animator>().GetBool("Grow");
	}

	public IEnumerator ActivateStore ()
	{
		// TELL CancelStore WHERE TO GO BACK AND TURN OFF WHAT IS UNDER THE STORE
		if (IsOpen(weatherBanner))
		{
			cancelStore.weather = true;
			foreach (Collider2D col in weatherBanner.GetComponentsInChildren<Collider2D>()) col.enabled = false;
		}
		else if (IsOpen(gearComponents.transform.GetChild(1).gameObject))
		{
			cancelStore.gearDescription = true;
			foreach (Collider2D col in gearComponents.transform.GetChild(1).GetComponentsInChildren<Collider2D>()) col.enabled = false;
		}
		else if (IsOpen(gearComponents.transform.GetChild(0).gameObject))
		{
			cancelStore.gearEquipment = true;
			foreach (Collider2D col in gearComponents.transform.GetChild(0).GetComponentsInChildren<Collider2D>()) col.enabled = false;
		}
		else if (IsOpen(spotBanner))
		{
			cancelStore.spotCat = true;
			// Only these two children of the spot banner lose their colliders, not every collider
			// under it.
			spotBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = false;
			spotBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
		}
		else
		{
			foreach (Collider2D col in mainMenu.GetComponentsInChildren<Collider2D>()) col.enabled = false;
		}
		// The store button and its plus sign go off so the store cannot be opened a second time
		// while it is showing.
		GetComponent<BoxCollider2D>().enabled = false;
		plusSprite.enabled = false;
		// THE VIP LINE, AS THE POWER-UPS BANNER WRITES IT
		storeBanner.transform.GetChild(11).GetChild(0).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt("VIPMember") >= 2000 ? LocalizationText.GetText("VIPMember")
			: LocalizationText.GetText("BecomeVIP1-1") + (2000 - EncryptedPlayerPrefs.GetInt("VIPMember")) + LocalizationText.GetText("BecomeVIP1-2");

		// The root is turned on before any Grow is set, so the Animators under it are active when
		// they get the parameter.
		storeBanner.transform.parent.gameObject.SetActive(true);
		fadeStore.SetBool("Fade",true);
		storeBanner.GetComponent<Animator>().SetBool("Grow",true);
		needCoins.GetComponent<Animator>().SetBool("Grow",true);
		needGems.GetComponent<Animator>().SetBool("Grow",true);
		// Store buttons stay off during the 0.3 seconds of the grow, so a tap cannot land on a
		// banner that is still opening.
		yield return new WaitForSeconds(.3f);
		foreach (Collider2D col in storeBanner.GetComponentsInChildren<Collider2D>()) col.enabled = true;
		needCoins.GetComponent<BoxCollider2D>().enabled = true;
		needGems.GetComponent<BoxCollider2D>().enabled = true;
	}

	void OnMouseDown ()
	{
		transform.localScale = transform.localScale * .9f;
	}

	void OnMouseUp ()
	{
		transform.localScale = originalSize;
		StartCoroutine(ActivateStore());
	}
}
