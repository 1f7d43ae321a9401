/*
 * Closes a pending coin/gem exchange prompt. A click release, or Escape while the transaction
 * fader's "Fade" is set, starts CancelTransaction. It disables both prompt buttons, clears "Fade"
 * on each listed animator, then after 0.2 s lowers the needGems or needCoins panel by 7 sort
 * orders. After a further 0.1 s it re-enables the store banner's colliders and both panels'
 * colliders. TransactionButton sets transactionNumber before the prompt opens, and YesTransaction
 * also runs this coroutine to close the prompt.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoTransaction : MonoBehaviour
{
	private Vector3 originalSize;

	public int transactionNumber;

	// BUTTON SELECTION
	public GameObject storeBanner, needGems, needCoins;

	public BoxCollider2D yesButton;

	public Animator fadeTransaction;
	public Animator[] fadeObjects;

	void Start ()
	{
		originalSize = transform.localScale;
	}

	void Update ()
	{
		if (fadeTransaction.GetComponent<Animator>().GetBool("Fade"))
		{
			if (Input.GetKeyUp(KeyCode.Escape))
			{
				StartCoroutine(CancelTransaction());
			}
		}
	}

	public IEnumerator CancelTransaction()
	{
		// Both prompt buttons go dead first, so no second press can land during the 0.3 s of
		// waits.
		yesButton.enabled = false;
		GetComponent<BoxCollider2D>().enabled = false;
		for (int i= 0; i < fadeObjects.Length; i++) fadeObjects[i].SetBool("Fade",false);
		yield return new WaitForSeconds(.2f);
		if (transactionNumber == 1)
		{
			// Taking 7 off reverses the +7 that TransactionButton adds to its own renderers and
			// texts. Value 1 restores needGems, and any other value restores needCoins.
			foreach (SpriteRenderer SR in needGems.transform.GetComponentsInChildren<SpriteRenderer>()) SR.sortingOrder -= 7;
			foreach (EasyFontTextMesh EFTM in needGems.transform.GetComponentsInChildren<EasyFontTextMesh>()) EFTM.SortingLayerOrder -= 7;
		}
		else
		{
			foreach (SpriteRenderer SR in needCoins.transform.GetComponentsInChildren<SpriteRenderer>()) SR.sortingOrder -= 7;
			foreach (EasyFontTextMesh EFTM in needCoins.transform.GetComponentsInChildren<EasyFontTextMesh>()) EFTM.SortingLayerOrder -= 7;
		}
		yield return new WaitForSeconds(.1f);
		foreach (Collider2D c in storeBanner.transform.GetComponentsInChildren<Collider2D>()) c.enabled = true;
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
		StartCoroutine(CancelTransaction());
	}
}
