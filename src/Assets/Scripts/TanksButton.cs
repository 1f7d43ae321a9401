/*
 * A two-way tank button. While isTank is false, a release opens the more-tanks banner with a count
 * of captured entries. Otherwise it closes the current tank and restores the aquarium, its fish
 * colliders, scrolling and touch particles. The static isTank and currentTank are also read and
 * cleared by HomeAquariumButton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TanksButton : MonoBehaviour
{
    private Vector3 originalSize;
    /// <summary>
    /// True while a tank is shown; it decides which coroutine a release starts.
    /// </summary>
    public static bool isTank;
    public static int currentTank;
    public GameObject bGAquarium;
    public GameObject aquarium;
    public GameObject aquariumFishesParent;
    public GameObject moreTanksBanner;
    public AquariumScroll aquariumScroll;
    public EasyFontTextMesh fishesNumberText;
    public ParticlesAquarium touchAnimation;
    public Animator fadeMoreTanks;
    public Animator fadeBlack;
    public GameObject[] tanks;


    void Start()
    {
        originalSize = transform.localScale;
    }


    IEnumerator ActivateBanner()
    {
        Collider2D[] collOn = transform.parent.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D coll in collOn)
        {
            coll.enabled = false;
        }

        Collider2D[] fishesCollOn2 = aquariumFishesParent.transform.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D coll in fishesCollOn2)
        {
            coll.enabled = false;
        }


        // Counts entries captured from index 135 up to, but not including, the last eight, plus
        // the final character. The result is shown over 16.
        int totalFishes = 0;
        char[] fishCapture = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();

        for (int j = 135; j < fishCapture.Length - 8; j++)
        {
            if (fishCapture[j] != '0')
            {
                totalFishes++;
            }
        }


        if (fishCapture[fishCapture.Length - 1] != '0')
        {
            totalFishes++;
        }

        // The banner text uses size 0.7 when the stored language setting is 6, and 0.86 otherwise.
        if (PlayerPrefs.GetInt("language") == 6)
        {
            moreTanksBanner.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Size = 0.7f;
        }
        else 
        {
            moreTanksBanner.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Size = 0.86f;
        }

        moreTanksBanner.transform.GetChild(7).GetChild(1).GetComponent<EasyFontTextMesh>().Text = totalFishes + "/16";
        aquariumScroll.enabled = false;
        touchAnimation.enabled = false;
        moreTanksBanner.transform.parent.gameObject.SetActive(true);
        fadeMoreTanks.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
        moreTanksBanner.GetComponent<Animator>().SetBool("Grow", true);

        // If this button's first grandchild is active, the banner's matching child under child 7
        // is shown too.
        if (transform.GetChild(0).GetChild(0).gameObject.activeSelf)
        {
            moreTanksBanner.transform.GetChild(7).GetChild(2).gameObject.SetActive(true);
        }


        // After 0.3 s the banner's first three children get their colliders back.
        yield return new WaitForSeconds(0.3f);
        moreTanksBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
        moreTanksBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
        moreTanksBanner.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
    }


    IEnumerator DeActivateTank()
    {
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);

        // isTank is cleared before the fade, so the next release opens the banner.
        isTank = false;
        
        fadeBlack.SetBool("Fade", true);
        yield return new WaitForSeconds(0.5f);
        bGAquarium.gameObject.SetActive(true);

        ////////// tank selector //////////
        tanks[currentTank].SetActive(false);

        // Collected after bGAquarium is activated, because GetComponentsInChildren without true
        // skips inactive objects.
        Collider2D[] collOn = bGAquarium.GetComponentsInChildren<Collider2D>();
        aquariumFishesParent.SetActive(true);
        aquariumScroll.enabled = true;
        touchAnimation.enabled = true;

        for (int i = 0; i < collOn.Length; i++)
        {
            collOn[i].enabled = true;
        }

        Collider2D[] fishesCollOn = aquariumFishesParent.transform.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D coll in fishesCollOn)
        {
            coll.enabled = true;
        }
        // The fade is lifted only after the aquarium and its input are fully restored.
        fadeBlack.SetBool("Fade", false);
    }


    private void OnMouseDown()
    {
        // A press shrinks the button to 90%, and OnMouseUp restores the scale.
        transform.localScale *= 0.9f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        if(isTank == false)
        {
            StartCoroutine(ActivateBanner());
        }
        else
        {
            StartCoroutine(DeActivateTank());
        }

    }
}
