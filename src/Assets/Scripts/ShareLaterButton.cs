using System.Collections;
using UnityEngine;

// the buttons of the share banner after a legend: Share (its ShareButton shares the catch) or Later; both close it
public class ShareLaterButton : MonoBehaviour {

	public int shareLater; //1 compartido: se pide calificar otra vez con ShareApp 15; 2 mas tarde: no se pregunta mas
	public GameObject mainMenu;

	void OnMouseUp() {
		EncryptedPlayerPrefs.SetInt("ShareLater", shareLater);
		StartCoroutine(DeactivateBanner());
	}

	IEnumerator DeactivateBanner() {
		transform.parent.GetComponent<Animator>().SetBool("Grow", false);
		transform.parent.parent.GetChild(1).GetComponent<Animator>().SetBool("Fade", false);
		yield return new WaitForSeconds(0.3f);
		foreach (Collider2D button in mainMenu.GetComponentsInChildren<Collider2D>()) {
			button.enabled = true;
		}
		transform.parent.parent.gameObject.SetActive(false);
	}
}
