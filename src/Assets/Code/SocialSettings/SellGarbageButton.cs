using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sells the catch held by one cat slot for coins and returns that cat to its unequipped idle
/// state. catSlot is 1-based: the child at index catSlot − 1 under cats and under mainMenu belongs
/// to that slot. On release the coroutine clears the slot's IdleTime and PossibleCaptureFish keys
/// and hides the garbage banner. It then emits coin particles and adds a random 40 to 75 coins to
/// coin_currency_ID. Next it resets the cat's animator parameters, toggles the slot's child objects
/// and sets its CatsButton phase to 1. Finally, after 0.3 seconds of scaled time, it re-enables
/// every Collider2D under mainMenu.
/// </summary>
public class SellGarbageButton : MonoBehaviour
{
    private Vector3 originalSize;
    public int catSlot;
    public GameObject mainMenu;
    public GameObject cats;
    public Animator fadeGarbage;

    private void OnEnable()
    {
        // Language 6 gets a smaller label (0.5); every other language gets 0.63.
        if (PlayerPrefs.GetInt("language") == 6)
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
        }
        else
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
        }
    }

    void Start()
    {
        originalSize = transform.localScale;
    }

    IEnumerator DeactivateBanner()
    {
        EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
        EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);

        // Disabled immediately so repeated taps cannot pay out twice.
        GetComponent<BoxCollider2D>().enabled = false;
        fadeGarbage.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);  

        // CoinParticle's static position and direct flag are set before the emission call is made.
        CoinParticle.particlePosition = transform.GetChild(0).position;
        CoinParticle.direct = false;              
        CoinParticle.CallNonStaticEmission(10, 1);
        
        int random = 0;

        // Random.Range with integers excludes the upper bound, so the payout is 40 to 75
        // inclusive.
        random = Random.Range(40, 76);
           
        GetComponent<AudioFromAnim>().PlayAudioSFX2(1, 1f);
        EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + random);

        // Each call walks the same path, child catSlot − 1 → child 2 → child 0, to reach the cat's
        // Animator.
        cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("RandomIdle", 0);
        cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", true);
        cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Caught", false);
        cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 0);
        cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped", false);
        // Plays the unequipped idle state from its start on layer 0 instead of waiting for
        // transitions to fire.
        cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, 0);

        cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetChild(9).GetChild(4).gameObject.SetActive(false);
        cats.transform.GetChild(catSlot - 1).GetChild(2).GetChild(0).GetChild(5).gameObject.SetActive(true);
        // Slot 1 keeps the object to show at child index 2; other slots keep it at index 4.
        if (catSlot == 1)
        {
            mainMenu.transform.GetChild(catSlot - 1).GetChild(2).gameObject.SetActive(true);
        }
        else
        {
            mainMenu.transform.GetChild(catSlot - 1).GetChild(4).gameObject.SetActive(true);
        }

        EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
        cats.transform.GetChild(catSlot-1).GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);

        mainMenu.transform.GetChild(catSlot - 1).GetChild(0).GetComponent<CatsButton>().phase = 1;

        mainMenu.transform.GetChild(8).GetComponent<BoxCollider2D>().enabled = true;
        mainMenu.transform.GetChild(8).GetChild(2).GetComponent<SpriteRenderer>().enabled = true;

        // Scaled-time wait, so it completes only while Time.timeScale is nonzero.
        yield return new WaitForSeconds(.3f);

        // GetComponentsInChildren without includeInactive skips colliders on inactive objects and
        // includes mainMenu's own colliders.
        foreach (Collider2D component in mainMenu.transform.GetComponentsInChildren<Collider2D>())
        {
            component.enabled = true;
        }
    }

    private void OnMouseDown()
    {
        transform.localScale *= .8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateBanner());
    }
}
