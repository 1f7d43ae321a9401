/*
 * Closes the status panel, which holds an achievement scroll, when this button is released or on
 * Escape while the parent's Grow flag is set. The close puts the coin and gem particle objects
 * back on layer 0, turns off the panel's colliders, disables the scroll component and reverses the
 * animations. After 0.3 seconds it hides the panel and re-enables the main menu's colliders.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CancelStatus : MonoBehaviour
{
    Vector3 originalSize;
    public GameObject mainMenu;
    public GameObject scrollStatus;
    public SpriteRenderer plusSprite;
    public Animator fadeStatus;
    public CoinParticle coinParticle;
    public CoinParticle gemParticle;

    void Start ()
    {
        originalSize = transform.localScale;
    }

    void Update ()
    {
        // Checking Grow means Escape only works while the panel is open, because the close sets
        // Grow to false.
        if (transform.parent.GetComponent<Animator>().GetBool("Grow") == true) {
            if (Input.GetKeyUp(KeyCode.Escape)) {
                StartCoroutine(DeactivateStatus());
            }
        }
    }

    IEnumerator DeactivateStatus()
    {
        coinParticle.gameObject.layer = 0;
        gemParticle.gameObject.layer = 0;
        foreach (var sprite in transform.parent.GetComponentsInChildren<Collider2D>()) {
            sprite.enabled = false;
        }
        plusSprite.enabled = true;
        fadeStatus.SetBool("Fade", false);
        scrollStatus.GetComponent<AchievementScroll>().enabled = false;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSeconds(0.3f);

            Collider2D[] collOn = mainMenu.GetComponentsInChildren<Collider2D>();
            transform.parent.parent.gameObject.SetActive(false);

            for (int i = 0; i < collOn.Length; i++) {
                collOn[i].enabled = true;
            }
    }

    void OnMouseDown()
    {
        transform.localScale *= 0.9f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateStatus());
    }
}
