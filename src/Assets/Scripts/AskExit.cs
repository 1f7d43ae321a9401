using System.Collections;
using UnityEngine;

// The back key on the main menu, with nothing open (its buttons shown and taking touches; the tutorial hides the settings
// button), opens the quit dialog: the reverse of NoExit.DeactivateExit.
public class AskExit : MonoBehaviour
{
	public NoExit noExit;
	public Collider2D settingsButton;

	void Update()
	{
		if (settingsButton.enabled && settingsButton.gameObject.activeInHierarchy && Input.GetKeyUp(KeyCode.Escape))
			StartCoroutine(ActivateExit());
	}

	IEnumerator ActivateExit()
	{
		foreach (Collider2D col in noExit.mainMenu.GetComponentsInChildren<Collider2D>())
			col.enabled = false;
		noExit.transform.parent.gameObject.SetActive(true);
		GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
		for (int i = 0; i < noExit.fadeObjects.Length; i++)
			noExit.fadeObjects[i].SetBool("Fade", true);

		yield return new WaitForSeconds(0.3f);

		noExit.GetComponent<BoxCollider2D>().enabled = true;
		noExit.fadeObjects[2].GetComponent<BoxCollider2D>().enabled = true;
	}
}
