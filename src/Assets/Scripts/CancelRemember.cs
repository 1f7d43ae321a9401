/*
 * Closes the reminder banner when this button is tapped and released. The close shows the task
 * button again, restarts the climate logic's once-per-second ActivateIdle call, and gives input
 * back to the main menu after a 0.3 second shrink. Unlike the other cancel buttons, it has no
 * Escape handling.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CancelRemember : MonoBehaviour
{
    Vector3 originalSize;
    public GameObject mainMenu;
    public GameObject taskButton;
    public ClimateLogic climateLogic;
    public Animator fadeRemember;

    void OnEnable ()
    {
        // Language setting 9 uses a smaller text size on the banner's second child (0.83 instead
        // of 0.95). The size is set again each time the banner is enabled.
        if (PlayerPrefs.GetInt("language") == 9) {
            transform.parent.GetChild(1).GetComponent<EasyFontTextMesh>().Size = 0.83f;
        }
        else {
            transform.parent.GetChild(1).GetComponent<EasyFontTextMesh>().Size = 0.95f;
        }
    }

    void Start ()
    {
        originalSize = transform.localScale;
    }

    IEnumerator DeactivateBanner()
    {
        taskButton.gameObject.SetActive(true);
        climateLogic.InvokeRepeating("ActivateIdle", 0f, 1f);
        GetComponent<CircleCollider2D>().enabled = false;
        fadeRemember.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSeconds(0.3f);
        foreach (var collider in mainMenu.GetComponentsInChildren<Collider2D>()) {
            collider.enabled = true;
        }
        transform.parent.parent.gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateBanner());
    }
}
