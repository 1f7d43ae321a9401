using System.Collections;
using UnityEngine;

/// <summary>
/// Buttons of the rate prompt, where buttonNumber picks the action. Any value other than 1 or 2
/// behaves as the rate button.
/// </summary>
public class RateButtons : MonoBehaviour {

    private Vector3 originalSize; //starting size of the button
    public int buttonNumber;

    public GameObject mainMenu;
    public Animator fadeRate;
    public SpriteRenderer plusStore;

    // Use this for initialization
    void Start ()
    {
        originalSize = transform.localScale; //original size of the button
    }

    /// <summary>
    /// Closes the prompt. Sibling colliders and animators go off first, so no second tap lands
    /// during the 0.3 s shrink. Main menu buttons are re-enabled before the prompt's grandparent is
    /// hidden.
    /// </summary>
    IEnumerator DeactivateBanner()
    {
        plusStore.enabled = false;
        transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
        transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
        transform.parent.GetChild(2).GetComponent<BoxCollider2D>().enabled = false;
        transform.parent.GetChild(3).GetComponent<Animator>().enabled = false;
        transform.parent.GetChild(4).GetComponent<Animator>().enabled = false;
        transform.parent.GetChild(5).GetComponent<Animator>().enabled = false;
        transform.parent.GetChild(6).GetComponent<Animator>().enabled = false;
        transform.parent.GetChild(7).GetComponent<Animator>().enabled = false;
        fadeRate.SetBool("Fade", false);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false); //anim motnée shop
        yield return new WaitForSeconds(0.3f);
        foreach(Collider2D Button in mainMenu.transform.GetComponentsInChildren<Collider2D>())
        {
            Button.enabled = true;
        }
        transform.parent.parent.gameObject.SetActive(false);

    }

    private void OnMouseDown() //on mouse hold
    {
        transform.localScale *= 0.8f; //animate to simulate a simple click
    }
    private void OnMouseUp()//on mouse up
    {
        // Restores the stored scale rather than dividing by 0.8.
        transform.localScale = originalSize;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1.0f);
        //first button cancel the box
        if(buttonNumber == 1)
        {
            // Later becomes 2 after the first button and 1 after the other two, which also set
            // ShareApp to 0.
            EncryptedPlayerPrefs.SetInt("Later", 2);
        }

        //Second button allow sharing
        else if(buttonNumber == 2)
        {
            EncryptedPlayerPrefs.SetInt("Later", 1);
            EncryptedPlayerPrefs.SetInt("ShareApp", 0);
        }

        //third button allow rating
        else
        {
            EncryptedPlayerPrefs.SetInt("Later", 1);
            EncryptedPlayerPrefs.SetInt("ShareApp", 0);
            UniRate.Instance.OpenRatePage();
        }
        StartCoroutine(DeactivateBanner()); //closing the box
    }
}
