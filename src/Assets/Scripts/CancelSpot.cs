/*
 * Closes the spot banner when this button is released, or on Escape while the parent's Execute
 * flag is true. The fade and grow animations are reversed and a sound plays. After 0.3 seconds,
 * the main menu's colliders are re-enabled and the banner's grandparent is hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CancelSpot : MonoBehaviour
{
    Vector3 originalSize;
    public GameObject mainMenu;
    public Animator fadeSpot;

    void Start ()
    {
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
        fadeSpot.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSeconds(0.3f);
        foreach (var sprite in mainMenu.transform.GetComponentsInChildren<Collider2D>()) {
            sprite.enabled = true;
        }
        transform.parent.parent.gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        // Shrinks the button to 90% while it is pressed; OnMouseUp restores the size saved in
        // Start.
        transform.localScale *= 0.9f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateBanner());
    }
}
