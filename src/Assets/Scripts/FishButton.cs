/*
 * A collection-screen fish button that opens a description panel for its entry when released, but
 * only if that entry's character in the stored "FishNumbers" string is not '0'. OnEnable reads
 * that string into totalFishes and fishCapture, and for objects whose name contains "Leg" it
 * derives fishNumber from the last eight positions. ActivateDescription blocks the collector
 * banner's colliders and sets the browse arrows, climate sprite, localized texts and indicator
 * sprites. It then moves this button's second child under puppetFishParent as the displayed puppet
 * and re-enables the panel's colliders once the opening animations have run. The selected index is
 * handed to ArrowsFishDescription.currentFish.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishButton : MonoBehaviour
{
    /// <summary>
    /// Scale captured in Start; OnMouseDown shrinks it to 80% and OnMouseUp restores it.
    /// </summary>
    private Vector3 originalSize;
    /// <summary>
    /// Only the Length of this raw stored string is used, to locate where the last eight entries
    /// begin.
    /// </summary>
    string totalFishes;
    public int fishNumber;
    /// <summary>
    /// One character per entry: '0' means not captured, and any other digit sets how many indicator
    /// sprites are lit.
    /// </summary>
    char[] fishCapture;


    public GameObject fishDescriptionBanner;
    public GameObject fishCollectorBanner;
    public GameObject arrowsFishDescription;
    public GameObject puppetFishParent;
    public CancelFishDescription cancelFishDescription;
    public SpriteRenderer typeFishImage;
    public EasyFontTextMesh nameFish;
    public EasyFontTextMesh descriptionFish;

    public Animator fadeFishDescription;
    public Sprite[] climateSprites;


    private void OnEnable()
    {
        EncryptedPlayerPrefs.Init();

        totalFishes = EncryptedPlayerPrefs.GetString("FishNumbers");
        fishCapture = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();


        // The last eight entries use a relative index: sibling 0 maps to Length-8, so with a
        // 150-character string sibling 3 gives 145. Other buttons keep the fishNumber set in the
        // inspector.
        if (name.Contains("Leg"))
        {
            fishNumber = totalFishes.Length - 8 + transform.GetSiblingIndex();
        }


    }


    private void Start()
    {
        originalSize = transform.localScale;
    }



    IEnumerator ActivateDescription()
    {
        // Passing true also reaches inactive children, so every collector collider stops taking
        // taps while the panel opens.
        Collider2D[] collOn = fishCollectorBanner.GetComponentsInChildren<Collider2D>(true);
        foreach (Collider2D coll in collOn)
        {
            coll.enabled = false;
        }


        // Counts captured entries; with only one there is nothing to browse, so both arrows are
        // hidden.
        int count = 0;
        for (int j = 0; j < fishCapture.Length; j++)
        {
            if (fishCapture[j] != '0')
            {
                count++;
            }
        }


        if (count == 1)
        {
            arrowsFishDescription.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            arrowsFishDescription.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            // Child 0 shows when any captured entry lies below fishNumber, and child 1 when any
            // lies above. For capture "1003" and fishNumber 3, index 0 turns child 0 on and
            // nothing above leaves child 1 off.
            int rightArrow = 0;
            for (int i = fishNumber - 1; i >= 0; i--)
            {
                if (fishCapture[i] != '0')
                {
                    rightArrow = 1;
                }
            }
            if (rightArrow == 1)
            {
                arrowsFishDescription.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                arrowsFishDescription.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            }


            int leftArrow = 0;
            for (int i = fishNumber + 1; i < fishCapture.Length; i++)
            {
                if (fishCapture[i] != '0')
                {
                    leftArrow = 1;
                }
            }
            if (leftArrow == 1)
            {
                arrowsFishDescription.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            }
            else
            {
                arrowsFishDescription.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            }
        }


        // A regular entry (index below Length-8) maps climateNumber 1–8 to climateSprites[n-1];
        // any other value leaves the previous sprite in place.
        if (fishNumber < totalFishes.Length - 8)
        {
            if (GameLogic.Instance.fishes[fishNumber].climateNumber == 1)
            {
                typeFishImage.sprite = climateSprites[0];
            }
            else if (GameLogic.Instance.fishes[fishNumber].climateNumber == 2)
            {
                typeFishImage.sprite = climateSprites[1];
            }
            else if (GameLogic.Instance.fishes[fishNumber].climateNumber == 3)
            {
                typeFishImage.sprite = climateSprites[2];
            }
            else if (GameLogic.Instance.fishes[fishNumber].climateNumber == 4)
            {
                typeFishImage.sprite = climateSprites[3];
            }
            else if (GameLogic.Instance.fishes[fishNumber].climateNumber == 5)
            {
                typeFishImage.sprite = climateSprites[4];
            }
            else if (GameLogic.Instance.fishes[fishNumber].climateNumber == 6)
            {
                typeFishImage.sprite = climateSprites[5];
            }
            else if (GameLogic.Instance.fishes[fishNumber].climateNumber == 7)
            {
                typeFishImage.sprite = climateSprites[6];
            }
            else if (GameLogic.Instance.fishes[fishNumber].climateNumber == 8)
            {
                typeFishImage.sprite = climateSprites[7];
            }


            nameFish.Text = LocalizationText.GetText("FishName" + fishNumber);
            descriptionFish.Text = LocalizationText.GetText("FishDescription" + fishNumber);
        }
        else
        {
            // Legend entries always take the first climate sprite, and their texts are keyed by
            // sibling index rather than fishNumber.
            typeFishImage.sprite = climateSprites[0];
            nameFish.Text = LocalizationText.GetText("LegendName" + transform.GetSiblingIndex());
            descriptionFish.Text = LocalizationText.GetText("LegendDescription" + transform.GetSiblingIndex());
        }


        // All sprites under child 4 are dimmed to 30% alpha, then the first N are made opaque,
        // where N is the digit at fishNumber; '3' lights children 0–2. A non-digit gives -1, so
        // the inner loop never runs.
        for (int i = 0; i < fishDescriptionBanner.transform.GetChild(4).childCount; i++)
        {
            fishDescriptionBanner.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
        }

        if (System.Char.GetNumericValue(fishCapture[fishNumber]) != 0)
        {
            for (int i = 1; i <= System.Char.GetNumericValue(fishCapture[fishNumber]); i++)
            {
                fishDescriptionBanner.transform.GetChild(4).GetChild(i - 1).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1f);
            }
        }


        ArrowsFishDescription.currentFish = fishNumber;
        fishDescriptionBanner.transform.parent.gameObject.SetActive(true);
        fadeFishDescription.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
        fishDescriptionBanner.GetComponent<Animator>().SetBool("Grow", true);
        // The short wait lets the grow animation begin before the puppet is reparented.
        yield return new WaitForSeconds(0.05f);


        // The moved child is then addressed as puppetFishParent's child 0, which holds only while
        // that parent has no other children.
        transform.GetChild(1).parent = puppetFishParent.transform;
        if (fishNumber < totalFishes.Length - 8)
        {
            puppetFishParent.transform.GetChild(0).localScale = new Vector3(1.5f, 1.5f, 1);
            puppetFishParent.transform.GetChild(0).localPosition = Vector3.zero;
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().enabled = true;
        }
        else
        {
            // Legend puppets use unit scale, drive the Animator on their first child, and pick a
            // height by offset from the end: Length-8 gives 0.9, Length-7, -6, -4 and -3 give 0.5,
            // and the rest give 0.4.
            puppetFishParent.transform.GetChild(0).localScale = new Vector3(1, 1, 1);
            puppetFishParent.transform.GetChild(0).GetChild(0).localScale = new Vector3(1, 1, 1);
            if (fishNumber == totalFishes.Length - 8)
            {
                puppetFishParent.transform.GetChild(0).localPosition = new Vector3(0, 0.9f, 0);           
            }
            else if (fishNumber == totalFishes.Length - 7 || fishNumber == totalFishes.Length - 6 || fishNumber == totalFishes.Length - 4 || fishNumber == totalFishes.Length - 3)
            {
                puppetFishParent.transform.GetChild(0).localPosition = new Vector3(0, 0.5f, 0);
            }
            else
            {
                puppetFishParent.transform.GetChild(0).localPosition = new Vector3(0, 0.4f, 0);                
            }
            puppetFishParent.transform.GetChild(0).GetChild(0).GetComponent<Animator>().enabled = true;           
        }

        // Every puppet sprite's sorting order is raised so it renders above lower orders: by 14
        // for the entry at Length-2, by 12 otherwise.
        SpriteRenderer[] puppetsLayer = puppetFishParent.transform.GetChild(0).GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < puppetsLayer.Length; i++)
        {
            if (fishNumber == totalFishes.Length - 2)
            {
                Debug.Log("sera");
                puppetsLayer[i].sortingOrder += 14;
            }
            else
            {
                puppetsLayer[i].sortingOrder += 12;
            }
        }


        // After a further 0.25 s the panel's active colliders are enabled. Then each arrow whose
        // sprite is hidden loses its collider, so it cannot be tapped.
        yield return new WaitForSeconds(0.25f);
        Collider2D[] collOn2 = fishDescriptionBanner.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D coll in collOn2)
        {
            coll.enabled = true;
        }

        if(arrowsFishDescription.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled == false)
        {
            arrowsFishDescription.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
        }
        if(arrowsFishDescription.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled == false)
        {
            arrowsFishDescription.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
        }

    }

    private void OnMouseDown()
    {
        // The Animator is stopped while pressed so it cannot override the 0.8 scale.
        GetComponent<Animator>().enabled = false;
        transform.localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;
        // This re-reads the stored string rather than fishCapture, so an entry captured since
        // OnEnable still opens.
        if (EncryptedPlayerPrefs.GetString("FishNumbers")[fishNumber] != '0')
        {
            StartCoroutine(ActivateDescription());
        }
    }


}
