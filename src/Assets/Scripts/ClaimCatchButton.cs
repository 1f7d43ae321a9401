/*
 * Claim button that adds 3 jewels, plays a sound and a coin burst, then closes its banner.
 * Releasing it disables its own collider and starts DeactivateBanner. That coroutine restores the
 * payment tags and store icon and resets the fade and grow animations. After 0.3 s it re-enables
 * every collider under mainMenu and deactivates the grandparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClaimCatchButton : MonoBehaviour
{
	private Vector3 originalSize;

	public GameObject mainMenu;

	public SpriteRenderer plusStore;

	public Animator fadeInstantCatch;

	public GameObject[] paymentTags;

	private void Start()
	{
		originalSize = base.transform.localScale;
	}

	private IEnumerator DeactivateBanner()
	{
		for (int i = 0; i < paymentTags.Length; i++)
		{
			paymentTags[i].gameObject.SetActive(value: true);
		}
		plusStore.enabled = true;
		fadeInstantCatch.SetBool("Fade", value: false);
		base.transform.parent.GetComponent<Animator>().SetBool("Grow", value: false);
		yield return new WaitForSeconds(0.3f);
		Collider2D[] componentsInChildren = mainMenu.GetComponentsInChildren<Collider2D>();
		foreach (Collider2D collider2D in componentsInChildren)
		{
			collider2D.enabled = true;
		}
		// This comes last because it deactivates the hierarchy holding this object, which ends the
		// coroutine.
		base.transform.parent.parent.gameObject.SetActive(value: false);
	}

	private void OnMouseDown()
	{
		base.transform.localScale *= 0.8f;
	}

	private void OnMouseUp()
	{
		base.transform.localScale = originalSize;
		// Disabled at once so a second release cannot add the jewels again.
		GetComponent<BoxCollider2D>().enabled = false;
		GetComponent<AudioFromAnim>().PlayAudioSFX(0);
		CoinParticle.particlePosition = base.transform.position;
		CoinParticle.direct = false;
		CoinParticle.CallNonStaticEmission(3);
		EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 3);
		StartCoroutine(DeactivateBanner());
	}
}
