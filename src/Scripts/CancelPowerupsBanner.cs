/*
 * Closes the power-ups gear banner when this button is tapped or, while the parent's Execute flag
 * is set, when the Escape key is released. Both paths run DeactivateBaitBanner. It disables the
 * banner's colliders, shows spritePlus, and fades and shrinks the banner. After 0.5 seconds it
 * restores the main menu's colliders and hides the grandparent.
 */
using UnityEngine;
using System.Collections;

public class CancelPowerupsBanner : MonoBehaviour
{
    private Vector3 originalSize;

    public GameObject mainMenu;

    public GameObject gearDescriptionBanner;

    public SpriteRenderer spritePlus;

    public Animator fadePowerups;

    void Start()
    {
        originalSize = transform.localScale;
    }

    void Update()
    {
        // Escape only counts while the parent's Execute.execute is true, and the parent must carry
        // an Execute component. On Android, Unity also reports the back button as Escape.
        if (transform.parent.GetComponent<Execute>().execute)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                StartCoroutine(DeactivateBaitBanner());
            }
        }
    }

    private IEnumerator DeactivateBaitBanner()
    {
        // Colliders are disabled first so that no tap can start another close during the wait.
        foreach (Collider2D col in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = false;
        }
        spritePlus.enabled = true;
        fadePowerups.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSeconds(.5f);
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
        StartCoroutine(DeactivateBaitBanner());
    }

}
