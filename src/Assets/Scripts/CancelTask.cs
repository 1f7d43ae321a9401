/*
 * Closes the task banner when this button is released, or on Escape only while the parent is both
 * executing and grown. Before the shrink starts, its own collider and the second child's box
 * collider are turned off, the plus sprite is shown and the coins animator is stopped. After 0.3
 * seconds, the main menu gets input back and the banner's grandparent is hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CancelTask : MonoBehaviour
{
    Vector3 originalSize;
    public GameObject mainMenu;
    public SpriteRenderer plusSprite;
    public Animator coinsImage;
    public Animator fadeTask;

    void Start ()
    {
        originalSize = transform.localScale;
    }

    void Update ()
    {
        if (transform.parent.GetComponent<Execute>().execute == true && transform.parent.GetComponent<Animator>().GetBool("Grow") == true) {
            if (Input.GetKeyUp(KeyCode.Escape)) {
                StartCoroutine(DeactivateBanner());
            }
        }
    }

    public IEnumerator DeactivateBanner()
    {
        GetComponent<CircleCollider2D>().enabled = false;
        transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
        fadeTask.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        plusSprite.enabled = true;
        coinsImage.enabled = false;
        yield return new WaitForSeconds(0.3f);
        foreach (var collider in mainMenu.GetComponentsInChildren<Collider2D>()) {
            collider.enabled = true;
        }
        transform.parent.parent.gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        // The pressed scale is 80% of the size saved in Start.
        transform.localScale *= 0.8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateBanner());
    }
}
