/*
 * Closes the promotions banner when this button is released, or when Escape is pressed while the
 * parent's Execute flag is set. DeactivateBanner turns off the banner's own colliders, reverses
 * the fade and grow animations and waits 0.3 seconds for them to finish. It then re-enables the
 * main menu's colliders and hides the banner's grandparent object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CancelPromos : MonoBehaviour
{
    Vector3 originalSize;
    public GameObject mainMenu;
    public PromoButton promoButton;
    public SpriteRenderer storePlusSprite;
    public Animator fadePromos;

    void Start ()
    {
        // Stored so that OnMouseUp can undo the 10% shrink applied in OnMouseDown.
        originalSize = transform.localScale;
    }

    void Update ()
    {
        if (transform.parent.GetComponent<Execute>().execute == true) {
            if (Input.GetKeyUp(KeyCode.Escape)) {
                StartCoroutine(DeactivateBanner());
            }
        }
    }

    public IEnumerator DeactivateBanner()
    {
        // Turning off every banner collider first stops a second tap from starting the close again
        // while it is still animating.
        foreach (var sprite in transform.parent.GetComponentsInChildren<Collider2D>()) {
            sprite.enabled = false;
        }
        storePlusSprite.enabled = true;
        fadePromos.SetBool("Fade", false);
        promoButton.bannerEnter = false;
        GetComponent<AudioFromAnim>().PlayAudioSFX2(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSeconds(0.3f);
        foreach (var collider in mainMenu.transform.GetComponentsInChildren<Collider2D>()) {
            collider.enabled = true;
        }
        transform.parent.parent.gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        transform.localScale *= 0.9f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateBanner());
    }
}
