/*
 * Runs the pause overlay. A tap on this button, Escape once the encrypted "Tutorial" value is 9,
 * or the app going to the background each start the same coroutine. It sets Time.timeScale to 0,
 * turns off EasyTouch input, fades in the overlay and its text, and grows the resume and release
 * buttons. This object's CircleCollider2D acts as the "not paused" flag: the coroutine disables
 * it, which blocks a second pause, and ResumeButton turns it back on. pauseType 1 selects the
 * variant that also stops looping audio, hides the tap tutorial and freezes the mini-game arrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseButton : MonoBehaviour
{
    /// <summary>
    /// Scale taken in Start, restored on release after the 0.8 press shrink.
    /// </summary>
    private Vector3 originalSize;
    public int pauseType;
    public GameObject resumeButton;
    public GameObject releaseButton;
    public GameObject tapTutorial;
    public Animator arrowMiniGame;
    public Animator fadePause;
    public Animator pauseText;

    void Start()
    {
        originalSize = transform.localScale;
    }

    void Update()
    {
        // The collider check keeps Escape from re-pausing while the overlay is already up.
        if (GetComponent<CircleCollider2D>().enabled && Input.GetKeyUp(KeyCode.Escape) && EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
        {
            if (pauseType == 1)
            {
                StartCoroutine(ActivatePause1());
            }
            else
            {
                StartCoroutine(ActivatePause2());
            }
        }
    }

    /// <summary>
    /// Paired with ResumeButton.ResumeGame1, which undoes the arrow and time-scale changes made
    /// here.
    /// </summary>
    IEnumerator ActivatePause1()
    {
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        GetComponent<AudioFromAnim>().StopAudioLoop();
        Time.timeScale = 0;
        tapTutorial.gameObject.SetActive(false);
        // With timeScale 0, Normal update mode freezes the arrow; ResumeGame1 later sets it back
        // to UnscaledTime.
        arrowMiniGame.updateMode = AnimatorUpdateMode.Normal;
        EasyTouch.SetEnabled(false);
        fadePause.transform.parent.gameObject.SetActive(true);
        fadePause.SetBool("Fade", true);
        pauseText.SetBool("Fade", true);
        GetComponent<CircleCollider2D>().enabled = false;
        resumeButton.GetComponent<Animator>().SetBool("Grow", true);
        releaseButton.GetComponent<Animator>().SetBool("Grow", true);
        // The wait must use real time, because scaled time stands still at timeScale 0. The
        // buttons' colliders open only after it, so taps during the grow are ignored.
        yield return new WaitForSecondsRealtime(0.3f);
        resumeButton.GetComponent<BoxCollider2D>().enabled = true;
        releaseButton.GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// Same as ActivatePause1 without the audio-loop, tutorial and arrow steps; paired with
    /// ResumeGame2.
    /// </summary>
    IEnumerator ActivatePause2()
    {
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        Time.timeScale = 0;
        EasyTouch.SetEnabled(false);
        fadePause.transform.parent.gameObject.SetActive(true);
        fadePause.SetBool("Fade", true);
        pauseText.SetBool("Fade", true);
        GetComponent<CircleCollider2D>().enabled = false;
        resumeButton.GetComponent<Animator>().SetBool("Grow", true);
        releaseButton.GetComponent<Animator>().SetBool("Grow", true);
        yield return new WaitForSecondsRealtime(0.3f);
        resumeButton.GetComponent<BoxCollider2D>().enabled = true;
        releaseButton.GetComponent<BoxCollider2D>().enabled = true;
    }

    private void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;

        if (pauseType == 1)
        {
            StartCoroutine(ActivatePause1());
        }
        else
        {
            StartCoroutine(ActivatePause2());
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only pauses when the game is losing focus and is not already paused.
        if (pauseStatus && GetComponent<CircleCollider2D>().enabled)
        {
            if (pauseType == 1)
            {
                StartCoroutine(ActivatePause1());
            }
            else
            {
                StartCoroutine(ActivatePause2());
            }
        }
    }
}
