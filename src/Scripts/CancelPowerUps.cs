/*
 * Closes the power-ups banner: releasing the button after its 90% press shrink starts
 * DeactivateBanner. That coroutine disables every collider in the banner, fades and shrinks it,
 * and after 0.3 seconds re-enables the main menu's colliders and hides the banner's grandparent.
 * Because it is public, other components can start the same close.
 */
using UnityEngine;
using System.Collections;

public class CancelPowerUps : MonoBehaviour
{
    private Vector3 originalSize;

    public GameObject mainMenu;

    public Animator fadePowerUps;

    void Start()
    {
        originalSize = transform.localScale;
    }

    public IEnumerator DeactivateBanner()
    {
        foreach (Collider2D col in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = false;
        }
        fadePowerUps.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSeconds(.3f);
        foreach (Collider2D col in mainMenu.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = true;
        }
        transform.parent.parent.gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        transform.localScale *= .9f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateBanner());
    }

}
