/*
 * Closes the pause overlay opened by PauseButton, on a tap or on Escape while this button's
 * collider is enabled. The resume coroutines fade out the overlay and text, shrink this button and
 * the release button, and disable their colliders. After 0.3 real seconds they restore the time
 * scale, re-enable EasyTouch and re-enable the pause button's collider, which is the flag
 * PauseButton checks. resumeType 1 matches pauseType 1: it also returns the mini-game arrow to
 * unscaled updates and may resume at a reduced speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResumeButton : MonoBehaviour
{
    private Vector3 originalSize;
    public int resumeType;
    public GameObject releaseButton;
    public GameObject pauseButton;
    public MiniGame1 miniGame;
    public Animator arrowMiniGame;
    public Animator fadePause;
    public Animator pauseText;

    /// <summary>
    /// Label size per language: 1 gives 0.53, 9 gives 0.55, any other value gives 0.6.
    /// </summary>
    private void OnEnable()
    {
        if (PlayerPrefs.GetInt("language") == 1)
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Size = 0.53f;
        }
        else if (PlayerPrefs.GetInt("language") == 9)
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Size = 0.55f;
        }
        else
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Size = 0.6f;
        }
    }

    void Start()
    {
        originalSize = transform.localScale;
    }

    void Update()
    {
        // The collider is enabled only after the pause coroutine's delay and disabled again on
        // resume, so Escape acts once per pause.
        if (GetComponent<BoxCollider2D>().enabled && Input.GetKeyUp(KeyCode.Escape))
        {
            if (resumeType == 1)
            {
                StartCoroutine(ResumeGame1());
            }
            else
            {
                StartCoroutine(ResumeGame2());
            }
        }
    }

    IEnumerator ResumeGame1()
    {
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        fadePause.SetBool("Fade", false);
        pauseText.SetBool("Fade", false);
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Animator>().SetBool("Grow", false);
        releaseButton.GetComponent<BoxCollider2D>().enabled = false;
        releaseButton.GetComponent<Animator>().SetBool("Grow", false);
        // Real-time wait is needed because timeScale is still 0 here.
        yield return new WaitForSecondsRealtime(0.3f);
        if (miniGame.swipe)
        {
            // Swipe mode resumes at a speed scaled by difficulty. For example, difficulty 2 gives
            // 0.25 × 2 = 0.5, and difficulty 4 gives 1.0.
            Time.timeScale = 0.25f * miniGame.difficulty;
        }
        else
        {
            Time.timeScale = 1;
        }
        EasyTouch.SetEnabled(true);
        // Re-enabled only after time and input are restored, so the game cannot be paused again
        // before it is actually running.
        pauseButton.GetComponent<CircleCollider2D>().enabled = true;
        arrowMiniGame.updateMode = AnimatorUpdateMode.UnscaledTime;
    }

    IEnumerator ResumeGame2()
    {
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        fadePause.SetBool("Fade", false);
        pauseText.SetBool("Fade", false);
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Animator>().SetBool("Grow", false);
        releaseButton.GetComponent<BoxCollider2D>().enabled = false;
        releaseButton.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSecondsRealtime(0.3f);
        Time.timeScale = 1;
        EasyTouch.SetEnabled(true);
        pauseButton.GetComponent<CircleCollider2D>().enabled = true;
    }

    private void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        transform.localScale *= .8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;

        if (resumeType == 1)
        {
            StartCoroutine(ResumeGame1());
        }
        else
        {
            StartCoroutine(ResumeGame2());
        }
    }
}
