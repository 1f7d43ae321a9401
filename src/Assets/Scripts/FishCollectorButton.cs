/*
 * Switches from the main menu to the aquarium view when tapped, and shows a badge while new fish
 * or treasure are pending. OnMouseUp starts GotoCollector, which locks input, mutes the menu music
 * and fades to black. It fills and reveals the aquarium while the screen is dark, then re-enables
 * input only in the aquarium and hides the menu that holds this button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishCollectorButton : MonoBehaviour
{
    Vector3 originalSize;
    public GameObject bGMainMenu;
    public GameObject bGAquarium;
    public GameObject aquariumFishesParent;
    public GameObject aquarium;
    public Animator fadeBlack;
    public Transform coinTarget;
    public Transform jewelTarget;
    public CoinParticle coinParticles;
    public CoinParticle jewelParticles;

    void Start()
    {
        originalSize = transform.localScale;
    }

    void OnEnable()
    {
        // The badge, which is the first child, shows when NewFish is non-zero or NewTreasure is
        // exactly 1.
        if (EncryptedPlayerPrefs.GetInt("NewFish") != 0 || EncryptedPlayerPrefs.GetInt("NewTreasure") == 1)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    IEnumerator GotoCollector()
    {
        // Every collider under the parent is disabled, so no menu button can be tapped during the
        // transition.
        foreach (Collider2D collider in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = false;
        }

        Camera.main.GetComponents<AudioSource>()[0].Stop();
        Camera.main.GetComponents<AudioSource>()[1].Stop();
        Camera.main.transform.GetChild(0).GetComponent<AudioReverbFilter>().enabled = true;
        Camera.main.transform.GetChild(0).GetComponent<AudioLowPassFilter>().enabled = true;

        coinParticles.Target = coinTarget;
        jewelParticles.Target = jewelTarget;

        fadeBlack.SetBool("Fade", true);
        GameLogic.Instance.FillAquarium();
        aquariumFishesParent.gameObject.SetActive(true);
        // The menu is swapped out only after this wait, while the screen is black.
        yield return new WaitForSeconds(0.7f);
        bGMainMenu.gameObject.SetActive(false);
        bGAquarium.gameObject.SetActive(true);
        aquarium.gameObject.SetActive(true);
        GetComponent<AudioFromAnim>().PlayAudioBackground1(1, 0.1f);
        fadeBlack.SetBool("Fade", false); 
        aquarium.transform.GetChild(0).GetComponent<AquariumScroll>().enabled = true;
        foreach (Collider2D collider in bGAquarium.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = true;
        }
        foreach (Collider2D collider in aquarium.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = true;
        }

        // NewFish is cleared when it is at most the fish count minus 15, or when it lies between
        // 150 and 157. For example, with 40 fishes any value up to 25 is cleared; otherwise the
        // marker under the aquarium's seventh child is lit.
        if (EncryptedPlayerPrefs.GetInt("NewFish") <= GameLogic.Instance.fishes.Count - 15 || (EncryptedPlayerPrefs.GetInt("NewFish") >= 150 && EncryptedPlayerPrefs.GetInt("NewFish") <= 157))
        {
            EncryptedPlayerPrefs.SetInt("NewFish", 0);
        }
        else
        {
            aquarium.transform.GetChild(6).GetChild(0).GetChild(0).gameObject.SetActive(true);
        }      

        // Hiding the parent also deactivates this button, which ends the coroutine; this is the
        // last step, so nothing is left undone.
        transform.parent.gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.5f);
        StartCoroutine(GotoCollector());
    }
}
