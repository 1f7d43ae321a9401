/*
 * Closes an event banner and stores under RedEnvelope the time until which it stays away. That
 * time is chosen from ClickedRedEnvelope, which is read when the object is enabled. Releasing the
 * button after its 90% press shrink writes that deadline, shows plusSprite and runs
 * DeactivateBanner. When the application quits, the deadline is written again. DeactivateBanner is
 * public, so other components can start it too.
 */
using UnityEngine;
using System.Collections;

public class CancelEventBanner : MonoBehaviour
{
    private Vector3 originalSize;

    public GameObject mainMenu;

    public Animator fadeEvent;

    /// <summary>
    /// Cached on enable, so later changes to the stored value are not seen until the object is
    /// enabled again.
    /// </summary>
    private int clickedRedEnvelope;

    public SpriteRenderer plusSprite;

    void Start()
    {
        originalSize = transform.localScale;
    }

    void OnEnable()
    {
        clickedRedEnvelope = EncryptedPlayerPrefs.GetInt("ClickedRedEnvelope");
    }

    public IEnumerator DeactivateBanner()
    {
        // Every collider in the banner is disabled first, so nothing can be tapped during the 0.3
        // second close animation.
        foreach (Collider2D col in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = false;
        }
        fadeEvent.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSeconds(.3f);
        // The main menu's colliders come back only after the wait, and then the banner's
        // grandparent is hidden.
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
        plusSprite.enabled = true;
        // A value of 1 gives now plus one hour, 2 gives plus six hours, and 3 or any other value
        // gives plus two days. The deadline is stored as DateTime.ToString text in the current
        // culture's format.
        switch (clickedRedEnvelope)
        {
            case 1:
                EncryptedPlayerPrefs.SetString("RedEnvelope", System.DateTime.Now.AddHours(1).ToString());
                break;
            case 2:
                EncryptedPlayerPrefs.SetString("RedEnvelope", System.DateTime.Now.AddHours(6).ToString());
                break;
            case 3:
                EncryptedPlayerPrefs.SetString("RedEnvelope", System.DateTime.Now.AddDays(2).ToString());
                break;
            default:
                EncryptedPlayerPrefs.SetString("RedEnvelope", System.DateTime.Now.AddDays(2).ToString());
                break;
        }
        StartCoroutine(DeactivateBanner());
    }

    void OnApplicationQuit()
    {
        // Same mapping as OnMouseUp, but recomputed from the quit time, so it replaces any
        // deadline written on release.
        switch (clickedRedEnvelope)
        {
            case 1:
                EncryptedPlayerPrefs.SetString("RedEnvelope", System.DateTime.Now.AddHours(1).ToString());
                break;
            case 2:
                EncryptedPlayerPrefs.SetString("RedEnvelope", System.DateTime.Now.AddHours(6).ToString());
                break;
            case 3:
                EncryptedPlayerPrefs.SetString("RedEnvelope", System.DateTime.Now.AddDays(2).ToString());
                break;
            default:
                EncryptedPlayerPrefs.SetString("RedEnvelope", System.DateTime.Now.AddDays(2).ToString());
                break;
        }
    }

}
