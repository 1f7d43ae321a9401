/*
 * Closes the next-update banner: a press shrinks the button to 90%, and release restores its size
 * and runs DeactivateBanner. That coroutine, also public, disables the facebookButton collider and
 * this button's own collider, and shows plusStore. It then fades and shrinks the banner,
 * re-enables the main menu's colliders after 0.3 seconds and hides the banner's grandparent.
 */
using UnityEngine;
using System.Collections;

public class CancelNextUpdate : MonoBehaviour
{
    private Vector3 originalSize;

    public GameObject mainMenu;

    public BoxCollider2D facebookButton;

    public SpriteRenderer plusStore;

    public Animator fadeNextUpdate;

    void OnEnable()
    {
        // Language 8 uses 0.9 for the text of the parent's child 2, and every other language uses
        // 0.95.
        if (PlayerPrefs.GetInt("language") == 8)
        {
            transform.parent.GetChild(2).GetComponent<EasyFontTextMesh>().Size = .9f;
        }
        else
        {
            transform.parent.GetChild(2).GetComponent<EasyFontTextMesh>().Size = .95f;
        }
    }

    void Start()
    {
        originalSize = transform.localScale;
    }

    public IEnumerator DeactivateBanner()
    {
        facebookButton.enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
        plusStore.enabled = true;
        fadeNextUpdate.SetBool("Fade", false);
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
