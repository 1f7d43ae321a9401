/*
 * Steps the fish detail view to the previous (leftRight false) or next (true) captured fish,
 * tracked in the static currentFish that both arrows share. A release first parks the enlarged
 * puppet back inside its collection button. It then scans the capture string for the nearest
 * captured fish and lights its stars. Next it sets ArrowsFishCollection.pagesSection and calls
 * ChangeFishNumber so that fish's button is rebuilt, then lifts the button's puppet into
 * puppetFishParent with its name, description and climate icon. The last 8 characters of the
 * capture string use the legendary buttons, and the rest use common button currentFish % 15.
 * Sorting orders drop by 12 (14 for one legendary) when parked and rise by the same amount when
 * shown.
 */
using UnityEngine;

public class ArrowsFishDescription : MonoBehaviour
{
    Vector3 originalSize;
    
    /// <summary>
    /// Capture string cached in Start; only its length is used, to locate the legendary block,
    /// while OnMouseUp rereads the stored string for capture values.
    /// </summary>
    string totalFishes;
    public bool leftRight;
    /// <summary>
    /// Index into the capture string of the fish on display, static so both arrows move the same
    /// cursor.
    /// </summary>
    public static int currentFish;
    public GameObject puppetFishParent;
    public GameObject commonFishesButtons;
    public GameObject legendaryFishesButtons;
    public GameObject stars;
    public ArrowsFishCollection arrowCollection;
    public CancelFishDescription cancelFishDescription;
    public SpriteRenderer typeFishImage;
    public EasyFontTextMesh nameFish;
    public EasyFontTextMesh descriptionFish;
    public Animator[] poings;
    public Sprite[] climateSprites;

    private void Start()
    {
        originalSize = transform.localScale;

        // Init is called before the first GetString read.
        EncryptedPlayerPrefs.Init();
        totalFishes = EncryptedPlayerPrefs.GetString("FishNumbers");
    }

    private void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
        char[] captureNumber = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();

        for (int i = 0; i < poings.Length; i++)
        {
            poings[i].SetTrigger("Boing");
        }
        // Set all parts to a correct position before moving to the next fish
        if (currentFish < totalFishes.Length - 8)
        {
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().Rebind();
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().enabled = false;
            // Reparenting appends the puppet as the button's last child; SetSiblingIndex(1)
            // returns it to slot 1, where ChangeFishNumber and the later lift reach it through
            // GetChild(1).
            puppetFishParent.transform.GetChild(0).parent = commonFishesButtons.transform.GetChild(currentFish % 15);
            commonFishesButtons.transform.GetChild(currentFish % 15).
            GetChild(commonFishesButtons.transform.GetChild(currentFish % 15).childCount - 1).SetSiblingIndex(1);
            commonFishesButtons.transform.GetChild(currentFish % 15).GetChild(1).localScale = new Vector3(0.8f, 0.8f, 1);
            commonFishesButtons.transform.GetChild(currentFish % 15).GetChild(1).localPosition = Vector3.zero;
            SpriteRenderer[] spritepuppets = commonFishesButtons.transform.GetChild(currentFish % 15).GetChild(1).GetComponentsInChildren<SpriteRenderer>();
            foreach (SpriteRenderer sRend in spritepuppets)
            {
                // Undoes the +12 added when this puppet was shown.
                sRend.sortingOrder -= 12;
            }
        }
        else
        {
            puppetFishParent.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Rebind();
            puppetFishParent.transform.GetChild(0).GetChild(0).GetComponent<Animator>().enabled = false;
            // The legendary button index is the offset into the last 8 entries; e.g. a string
            // length of 88 and currentFish 83 give 3.
            int getintlegendary = currentFish - (totalFishes.Length - 8);

            puppetFishParent.transform.GetChild(0).parent = legendaryFishesButtons.transform.GetChild(getintlegendary);
            // The appended puppet is read back as child 7 and moved to slot 1.
            legendaryFishesButtons.transform.GetChild(getintlegendary).GetChild(7).SetSiblingIndex(1);
            legendaryFishesButtons.transform.GetChild(getintlegendary).GetChild(1).localPosition = Vector3.zero;
            legendaryFishesButtons.transform.GetChild(getintlegendary).GetChild(1).GetChild(0).localScale = new Vector3(0.7f, 0.7f, 1);

            SpriteRenderer[] spritelegendary = legendaryFishesButtons.transform.GetChild(currentFish % 15).GetChild(1).GetChild(0).GetComponentsInChildren<SpriteRenderer>();
            for (int j = 0; j < spritelegendary.Length; j++)
            {
                // The Length-2 fish takes 14, matching the +14 it received when shown; all others
                // take 12.
                if (currentFish == totalFishes.Length - 2)
                {
                    spritelegendary[j].sortingOrder -= 14;
                }
                else
                {
                    spritelegendary[j].sortingOrder -= 12;
                }
            }
            if (currentFish == totalFishes.Length-6)
            {
                // For the Length-6 fish, four sprite renderers deep in its puppet are switched off
                // when it is parked.
                for (int j = 0; j < 4; j++)
                {
                    legendaryFishesButtons.transform.GetChild(currentFish % 15).GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(j).GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }
       
        
        if (!leftRight)
        {
            int cont_fish = 0;
            // Scans back from the fish before the current one. The first captured hit becomes
            // currentFish and sets cont_fish to 1, and a second captured hit further back sets it
            // to 2.
            for (int i = currentFish - 1; i >= 0; i--)
            {
                if(captureNumber[i] != '0')
                {
                    if(cont_fish == 0)
                    {
                        currentFish = i;
                        cont_fish = 1;
                    }
                    else if(cont_fish == 1)
                    {
                        cont_fish = 2;
                    }
                }
            }

            // A value of 1 means no captured fish lies before the new one, so this arrow is hidden
            // and its collider disabled; sibling 1 is shown either way. With no hit at all,
            // currentFish is unchanged. E.g. "1010" at fish 2 moves to fish 0 and hides this
            // arrow.
            if(cont_fish == 1)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<SpriteRenderer>().enabled = false;
                transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {
                GetComponent<BoxCollider2D>().enabled = true;
                GetComponent<SpriteRenderer>().enabled = true;
                transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
                transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
            }

        }
        else
        {
            int cont_fish = 0;
            // The forward version of the same scan, running to the end of the string.
            for (int i = currentFish + 1; i < captureNumber.Length; i++)
            {
                if (captureNumber[i] != '0')
                {
                    if (cont_fish == 0)
                    {
                        currentFish = i;
                        cont_fish = 1;
                    }
                    else if (cont_fish == 1)
                    {
                        cont_fish = 2;
                    }
                }
            }

            // Hides this arrow when no captured fish lies after the new one; sibling 0 is shown in
            // either case.
            if (cont_fish == 1)
            {
                GetComponent<BoxCollider2D>().enabled = false;
                GetComponent<SpriteRenderer>().enabled = false;
                transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {
                GetComponent<BoxCollider2D>().enabled = true;
                GetComponent<SpriteRenderer>().enabled = true;
                transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        // All stars fade to 30% alpha, then the first N are lit, N being the capture digit; e.g.
        // '3' lights stars 0, 1 and 2.
        for (int i = 0; i < stars.transform.childCount; i++)
        {
            stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 0.3f);
        }

        if ((int)char.GetNumericValue(captureNumber[currentFish]) != 0)
        {
            for (int i = 1; i <= (int)char.GetNumericValue(captureNumber[currentFish]); i++)
            {
                stars.transform.GetChild(i-1).GetComponent<SpriteRenderer>().color = new Color(255 / 255f, 255 / 255f, 255 / 255f, 255 / 255f);
            }
        }

        // A common fish sits on page currentFish / 15, e.g. fish 34 on page 2; any index at or
        // past fishes.Count goes to page 10.
        if(currentFish < GameLogic.Instance.fishes.Count)
        {
            ArrowsFishCollection.pagesSection = Mathf.FloorToInt(currentFish / 15);
        }
        else
        {
            ArrowsFishCollection.pagesSection = 10;
        }

        // Rebuilds the page's buttons, so the target button holds the new fish's parts before its
        // puppet is lifted out below.
        arrowCollection.ChangeFishNumber();

        if (currentFish < totalFishes.Length - 8)
        {
            // Lifts the rebuilt puppet of button currentFish % 15 into puppetFishParent, where the
            // next parking step reads it back as child 0.
            commonFishesButtons.transform.GetChild(currentFish % 15).GetChild(1).parent = puppetFishParent.transform;

            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().Rebind();

            puppetFishParent.transform.GetChild(0).localScale = new Vector3(1.5f, 1.5f, 1);
            puppetFishParent.transform.GetChild(0).localPosition = Vector3.zero;
            // The loop body runs only for i equal to currentFish % 15; climateNumber is 1-based,
            // so climate 1 uses climateSprites[0].
            for (int i = 0; i < 15; i++)
            {
                if (currentFish % 15 == i)
                {
                    int changeSpriteClimate = GameLogic.Instance.fishes[commonFishesButtons.transform.GetChild(currentFish % 15).GetComponent<FishButton>().fishNumber].climateNumber;
                    typeFishImage.sprite = climateSprites[changeSpriteClimate-1];
                }
            }

            // Text keys are the prefix plus the capture-string index, e.g. "FishName34".
            nameFish.Text = LocalizationText.GetText("FishName" + currentFish);
            descriptionFish.Text = LocalizationText.GetText("FishDescription" + currentFish);
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().enabled = true;
        }
        else
        {
            int pneWingflyLegenda = currentFish - (totalFishes.Length - 8);
            legendaryFishesButtons.transform.GetChild(pneWingflyLegenda).GetChild(1).parent = puppetFishParent.transform;
            puppetFishParent.transform.GetChild(0).gameObject.SetActive(true);
            puppetFishParent.transform.GetChild(0).localScale = new Vector3(1, 1, 1);
            //DEJAR SU POSICION DE INICIO
            puppetFishParent.transform.GetChild(0).GetChild(0).localScale = new Vector3(1,1,1);
            
            // The legendary puppet's height depends on its place among the last 8 entries: 0.9 for
            // the first, 0.5 for the 2nd, 3rd, 5th and 6th, and 0.4 for the rest.
            if(currentFish == totalFishes.Length - 8)
            {
                puppetFishParent.transform.GetChild(0).localPosition = new Vector3(0,0.9f,0);
            }
            else if(currentFish == totalFishes.Length - 7 || currentFish == totalFishes.Length - 6 || currentFish == totalFishes.Length - 4 || currentFish == totalFishes.Length - 3)
            {
                puppetFishParent.transform.GetChild(0).localPosition = new Vector3(0,0.5f,0);
            }
            else
            {
                puppetFishParent.transform.GetChild(0).localPosition = new Vector3(0, 0.4f, 0);
            }

            typeFishImage.sprite = legendaryFishesButtons.transform.GetChild(pneWingflyLegenda).GetComponent<FishButton>().climateSprites[0];

            // Legendary keys use the 0 to 7 offset rather than currentFish.
            nameFish.Text = LocalizationText.GetText("LegendName" + pneWingflyLegenda);
            descriptionFish.Text = LocalizationText.GetText("LegendDescription" + pneWingflyLegenda);
            puppetFishParent.transform.GetChild(0).GetChild(0).GetComponent<Animator>().enabled = true;
        }

        // SET THE FISH PARTS ON A CORRECT SORTING AFTER MOVING TO THE NEXT FISH
        {
            // Raises every sprite of the shown puppet by 12, or by 14 for the Length-2 fish, the
            // same amounts subtracted when it is parked.
            SpriteRenderer[] solveParts = puppetFishParent.transform.GetChild(0).GetComponentsInChildren<SpriteRenderer>();
            
            for (int i = 0; i < solveParts.Length; i++)
            {
                if (currentFish == totalFishes.Length - 2)
                {
                    solveParts[i].sortingOrder += 14;
                }
                else
                {
                    solveParts[i].sortingOrder += 12;
                }
            }
        }
    }
}
