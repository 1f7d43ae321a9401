/*
 * Handles the pause overlay's quit entry. A tap fades the pause text to the quit text and shrinks
 * this button and the resume button, disabling both their colliders. It then grows the no/yes
 * confirmation buttons and enables their colliders after 0.3 real seconds, which still elapse
 * while timeScale is 0. OnEnable sets the label size for languages 0 and 1 only; other languages
 * keep the existing size.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReleaseButton : MonoBehaviour
{
    private Vector3 originalSize;
    public GameObject resumeButton;
    public GameObject noQuitButton;
    public GameObject yesQuitButton;
    public Animator pauseText;
    public Animator quitText;

    private void OnEnable()
    {
        if (PlayerPrefs.GetInt("language") == 0)
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Size = 0.6f;
        }
        else if (PlayerPrefs.GetInt("language") == 1)
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Size = 0.53f;
        }
    }

    void Start()
    {
        originalSize = transform.localScale;
    }

    IEnumerator ActivateQuit()
    {
        pauseText.SetBool("Fade", false);
        quitText.SetBool("Fade", true);
        // Disabled first so a second tap cannot restart the coroutine.
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Animator>().SetBool("Grow", false);
        resumeButton.GetComponent<BoxCollider2D>().enabled = false;
        resumeButton.GetComponent<Animator>().SetBool("Grow", false);
        noQuitButton.GetComponent<Animator>().SetBool("Grow", true);
        yesQuitButton.GetComponent<Animator>().SetBool("Grow", true);
        yield return new WaitForSecondsRealtime(0.3f);
        noQuitButton.GetComponent<BoxCollider2D>().enabled = true;
        yesQuitButton.GetComponent<BoxCollider2D>().enabled = true;
    }

    private void OnMouseDown()
    {
        // The Animator is off while the button is held, then turned back on at release after the
        // scale is restored.
        GetComponent<Animator>().enabled = false;
        transform.localScale *= .8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        StartCoroutine(ActivateQuit());
    }
}
