/*
 * Returns from the aquarium to the main menu, either by a tap or by the Escape key. ReturnMainMenu
 * blocks the sibling colliders, points the coin and jewel particles at the store counter's
 * children 3 and 4, starts a fade, and turns off the reverb and low-pass filters on the camera's
 * first child. After 0.7 s it hides the aquarium and any open tank, shows the main menu,
 * re-enables its colliders and hides this button's parent group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HomeAquariumButton : MonoBehaviour
{
    private Vector3 originalSize;

    public GameObject bGMainMenu;
    public GameObject bGAquarium;
    public GameObject mainMenu;
    public GameObject fishCollectionBanner;
    public GameObject minigamesBanner;
    public GameObject treasureCollectionBanner;
    public GameObject moreTanksBanner;
    public AquariumScroll aquariumScroll;
    public Animator fadeBlack;

    public GameObject storeCount;
    public CoinParticle coinParticles;
    public CoinParticle jewelParticles;


    void Start()
    {
        originalSize = transform.localScale;
    }


    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // Escape acts only when no overlay is open: the collection banner's Execute flag is
            // false and none of the four banners has Grow set.
            if (fishCollectionBanner.GetComponent<Execute>().execute == false && !fishCollectionBanner.GetComponent<Animator>().GetBool("Grow") && !minigamesBanner.GetComponent<Animator>().GetBool("Grow") && !treasureCollectionBanner.GetComponent<Animator>().GetBool("Grow") && !moreTanksBanner.GetComponent<Animator>().GetBool("Grow"))
            {
                StartCoroutine(ReturnMainMenu());
            }
        }
    }


    IEnumerator ReturnMainMenu()
    {
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.3f);
        Collider2D[] collOn = transform.parent.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D coll in collOn)
        {
            coll.enabled = false;
        }

        coinParticles.Target = storeCount.transform.GetChild(3);
        jewelParticles.Target = storeCount.transform.GetChild(4);

        fadeBlack.SetBool("Fade", true);

        Camera.main.transform.GetChild(0).GetComponent<AudioReverbFilter>().enabled = false;
        Camera.main.transform.GetChild(0).GetComponent<AudioLowPassFilter>().enabled = false;


        // The scene swap happens 0.7 s after the fade starts.
        yield return new WaitForSeconds(0.7f);

        if (TanksButton.isTank)
        {
            // Tanks are siblings of bGAquarium offset by two, so tank 0 is child 2. Clearing
            // isTank makes TanksButton open its banner on the next press.
            bGAquarium.transform.parent.GetChild(2 + TanksButton.currentTank).gameObject.SetActive(false);
            TanksButton.isTank = false;
        }
        bGAquarium.gameObject.SetActive(false);
        bGMainMenu.gameObject.SetActive(true);
        mainMenu.gameObject.SetActive(true);

        fadeBlack.SetBool("Fade", false);
        Collider2D[] collOn2 = mainMenu.transform.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D coll in collOn2)
        {
            coll.enabled = true;
        }
        // This is done last, because deactivating this object's parent stops the coroutines
        // running on it.
        transform.parent.gameObject.SetActive(false);
    }



    private void OnMouseDown()
    {
        // Scrolling stops on press and is not turned back on in this class.
        aquariumScroll.enabled = false;
        transform.localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(ReturnMainMenu());
    }
}
