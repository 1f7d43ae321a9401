/*
 * Closes the food-fish banner. A press shrinks the button to 80%, and release restores its size
 * and runs DeactivateBanner. That coroutine fades out and shrinks the banner, waits 0.3 seconds,
 * re-enables the main menu's colliders and hides the banner's grandparent. OnEnable sizes the text
 * of the parent's child 1 for the language.
 */
using UnityEngine;
using System.Collections;

public class CancelFoodFish : MonoBehaviour
{
    private Vector3 originalSize;

    public GameObject mainMenu;

    public Animator fadeFoodFish;

    void OnEnable()
    {
        // Language 9 uses 0.7, language 10 uses 1, and any other uses 1.09.
        if (PlayerPrefs.GetInt("language") == 9)
        {
            transform.parent.GetChild(1).GetComponent<EasyFontTextMesh>().Size = .7f;
        }
        else if (PlayerPrefs.GetInt("language") == 10)
        {
            transform.parent.GetChild(1).GetComponent<EasyFontTextMesh>().Size = 1f;
        }
        else
        {
            transform.parent.GetChild(1).GetComponent<EasyFontTextMesh>().Size = 1.09f;
        }
    }

    void Start()
    {
        originalSize = transform.localScale;
    }

    IEnumerator DeactivateBanner()
    {
        // Only this button's own collider is disabled, so a second tap on it cannot start another
        // close.
        GetComponent<CircleCollider2D>().enabled = false;
        fadeFoodFish.SetBool("Fade", false);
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
        transform.localScale *= .8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateBanner());
    }
}
