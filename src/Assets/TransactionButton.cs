/*
 * Opens the confirmation prompt for an exchange. Release plays a sound and runs
 * ConfirmateTransaction. That disables every collider in the store banner and sets "Fade" on each
 * listed animator. It raises this object's sprites and texts by 7 sort orders so they draw over
 * the fade. It then copies transactionNumber to the NoTransaction and YesTransaction buttons. Only
 * after 0.3 s are those two buttons' colliders switched on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TransactionButton : MonoBehaviour {

	private Vector3 originalSize;

	public int transactionNumber;

	// BUTTON SELECTION
	public GameObject noButton, yesButton;
	public GameObject storeBanner;

	public Animator[] fadeObjects;

	void OnEnable ()
	{
		// Language index 10 gets a smaller label on child 3 (.33 instead of .42).
		if (PlayerPrefs.GetInt("language") == 10) transform.GetChild(3).GetComponent<EasyFontTextMesh>().Size = .33f;
		else transform.GetChild(3).GetComponent<EasyFontTextMesh>().Size = .42f;
	}

	void Start ()
	{
		originalSize = transform.localScale;
	}

	IEnumerator ConfirmateTransaction ()
	{
		foreach (Collider2D col in storeBanner.GetComponentsInChildren<Collider2D>()) col.enabled = false;
		for (int i= 0; i < fadeObjects.Length; i++) fadeObjects[i].SetBool("Fade",true);
		// NoTransaction later subtracts the same 7 to put the panel back.
		foreach (SpriteRenderer SR in GetComponentsInChildren<SpriteRenderer>()) SR.sortingOrder += 7;
		foreach (EasyFontTextMesh EFTM in GetComponentsInChildren<EasyFontTextMesh>()) EFTM.SortingLayerOrder += 7;
		noButton.GetComponent<NoTransaction>().transactionNumber = transactionNumber;
		yesButton.GetComponent<YesTransaction>().transactionNumber = transactionNumber;
		yield return new WaitForSeconds(.3f);
		noButton.GetComponent<BoxCollider2D>().enabled = true;
		yesButton.GetComponent<BoxCollider2D>().enabled = true;
	}

	void OnMouseDown ()
	{
		// The Animator is halted while pressed and restarted on release, around the manual scale
		// change.
		GetComponent<Animator>().enabled = false;
		transform.localScale = transform.localScale * .9f;
	}

	void OnMouseUp ()
	{
		GetComponent<Animator>().enabled = true;
		transform.localScale = originalSize;
		GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
		StartCoroutine(ConfirmateTransaction());
	}
}
