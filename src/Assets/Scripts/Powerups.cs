/*
 * Opens the power-up banner on tap. It turns off every collider under its parent, writes the VIP
 * text, shows the banner and starts its grow animation, then enables the banner's first child's
 * CircleCollider2D after 0.3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Powerups : MonoBehaviour {

	Vector3 originalSize;

    public GameObject powerupsBanner;
    public SpriteRenderer spritePlus;
    public EasyFontTextMesh becomeText;

    public Animator fadeBaitsBanner;

    void Start () {
		originalSize = transform.localScale;
	}

    IEnumerator ActivateBanner() {
        // This includes this object's own collider, so repeat taps are ignored until the colliders
        // are turned back on.
        Collider2D[] colliders = transform.parent.GetComponentsInChildren<Collider2D>();
        foreach (var item in colliders) {
            item.enabled = false;
        }
        spritePlus.enabled = false;
        if (EncryptedPlayerPrefs.GetInt("VIPMember") >= 2000) {
            becomeText.Text = LocalizationText.GetText("VIPMember");
        } else {
            // Example: a stored value of 1500 shows 500, placed between the two localized
            // fragments.
            becomeText.Text = LocalizationText.GetText("BecomeVIP1-1") + (2000 - EncryptedPlayerPrefs.GetInt("VIPMember")) + LocalizationText.GetText("BecomeVIP1-2");
        }
        // Language value 6 gets the smaller text size 0.27.
        if (PlayerPrefs.GetInt("language") == 6) {
            becomeText.Size = 0.27f;
        } else {
            becomeText.Size = 0.314f;
        }
        powerupsBanner.transform.parent.gameObject.SetActive(true);
        fadeBaitsBanner.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        powerupsBanner.GetComponent<Animator>().SetBool("Grow", true);
        yield return new WaitForSeconds(0.3f);
        powerupsBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
    }

    void OnMouseDown() {
        transform.localScale *= 0.8f;
    }
    void OnMouseUp() {
        transform.localScale = originalSize;
        StartCoroutine(ActivateBanner());
    }
}
