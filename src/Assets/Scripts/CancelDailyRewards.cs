/*
 * Close control for the daily rewards banner: pressing shrinks it to 80%, and releasing restores
 * its size and runs DeactivateBanner. That plays a sound and reverses the fade and grow
 * animations, then after 0.3 s turns the main menu colliders and the store plus image back on and
 * hides the banner's grandparent.
 */
using UnityEngine;
using System.Collections;

public class CancelDailyRewards : MonoBehaviour
{
    private Vector3 originalSize;
    public GameObject mainMenu;
    public SpriteRenderer storePlusImage;
    public Animator fadeDailyRewards;

    void Start()
    {
        originalSize = transform.localScale;
    }

    IEnumerator DeactivateBanner()
    {
        // Turned off first so further taps during the wait cannot start a second close.
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        fadeDailyRewards.SetBool("Fade", false);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSeconds(0.3f);
        storePlusImage.enabled = true;

        foreach (Collider2D collider in mainMenu.transform.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = true;
        }

        transform.parent.parent.gameObject.SetActive(false);
    }

    void OnMouseDown() { transform.localScale *= 0.8f; }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateBanner());
    }
}
