/*
 * Drives one of a pair of paging arrows on the fish collection screen. When leftRight is false the
 * arrow steps back a page, and when it is true it steps forward. Both arrows share the static
 * pagesSection: common pages offset fish numbers by 15 per page, and page 10 is treated as the
 * legendary page. On release the page changes, then ChangeFishNumber rebuilds the visible buttons
 * from GameLogic fish data and the capture string stored under "FishNumbers", CheckArrowsActivate
 * hides the arrow at either end, and CirclesFadeChecker highlights the page dot. Each character of
 * that string is one fish: '0' means not captured, and any other digit is the number of lit
 * markers.
 */
using UnityEngine;

public class ArrowsFishCollection : MonoBehaviour
{
    /// <summary>
    /// Scale captured in Start so OnMouseUp can undo the 0.8 shrink applied on press.
    /// </summary>
    Vector3 originalSize;
    
    /// <summary>
    /// False makes this the arrow that decrements pagesSection, and also the one whose OnEnable
    /// resets the screen; true increments.
    /// </summary>
    public bool leftRight;
    /// <summary>
    /// Per-character copy of the capture string, filled only in OnEnable and used only for
    /// counting.
    /// </summary>
    char[] fishCapture;
    /// <summary>
    /// Current page, static so the other arrow and ArrowsFishDescription read and write the same
    /// value; OnMouseUp and CheckArrowsActivate treat 10 as the legendary page.
    /// </summary>
    public static int pagesSection;

    public GameObject comunFishesButtons;
    public GameObject legendaryfishesButtons;
    public GameObject circlePages;

    public EasyFontTextMesh counterText;
    /// <summary>
    /// Assigned through sharedMaterial for captured fish, with blackWhite swapped in for uncaptured
    /// ones, so renderers share these assets rather than getting instanced copies.
    /// </summary>
    public Material pixelPerfect;
    public Material blackWhite;

    private void OnEnable()
    {
        // Only the decrementing arrow resets the page, counter and panels, so enabling both arrows
        // together resets once.
        if(!leftRight)
        {
            pagesSection = 0;

            int in_progress = 0;

            fishCapture = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
            // Every character that is not '0' counts as captured; e.g. "1020" gives 2.
            for (int i = 0; i < fishCapture.Length; i++)
            {
                if(fishCapture[i] != '0')
                {
                    in_progress++;
                }
            }

            // Shows captured over total, the total being the string length, e.g. "2/4" for "1020".
            counterText.Text = in_progress + "/" + EncryptedPlayerPrefs.GetString("FishNumbers").Length;

            // Starts on the common panel; ChangeFishNumber below selects the panel again from
            // pagesSection.
            comunFishesButtons.gameObject.SetActive(true);
            legendaryfishesButtons.gameObject.SetActive(false);
            transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            CirclesFadeChecker();
            ChangeFishNumber();
        }
        // On every enable, whichever arrow this is, sibling 0 is hidden and unclickable and
        // sibling 1 is shown, the same state CheckArrowsActivate sets for page 0.
        transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
        transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
        transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
    }

    void Start()
    {
        originalSize = transform.localScale;
    }

    public void CirclesFadeChecker()
    {
        // The dot whose index equals pagesSection is fully opaque and the rest sit at 20% alpha; a
        // page past the last dot leaves all of them faded.
        for (int i = 0; i < circlePages.transform.childCount; i++)
        {
            if(i == pagesSection)
            {
                circlePages.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                circlePages.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.2f);
            }
        }
    }

    public void CheckArrowsActivate()
    {
        // On page 0 the arrow at sibling 0 is hidden and loses its collider, and on page 10 the
        // one at sibling 1 does. With its collider off, an arrow's OnMouseUp cannot fire, and that
        // is what bounds pagesSection, since OnMouseUp itself does no clamping.
        if (pagesSection == 0)
        {
            transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
        }
        else if(pagesSection == 10)
        {
            transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
            transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            transform.parent.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            transform.parent.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
            transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    public void ChangeFishNumber()
    {
        // The last page dot's index selects the legendary layout, while OnMouseUp and
        // CheckArrowsActivate use the literal 10, so the two agree when circlePages has 11
        // children.
        if (pagesSection == circlePages.transform.childCount - 1)
        {
            comunFishesButtons.gameObject.SetActive(false);
            legendaryfishesButtons.gameObject.SetActive(true);

            for (int i = 0; i < legendaryfishesButtons.transform.childCount; i++)
            {
                legendaryfishesButtons.transform.GetChild(i).GetChild(1).GetChild(0).gameObject.SetActive(true);
                // Legendary entries follow the common ones in the capture string, so button i
                // reads index i + fishes.Count; e.g. with 80 common fish, button 2 reads character
                // 82.
                if (EncryptedPlayerPrefs.GetString("FishNumbers")[i + GameLogic.Instance.fishes.Count] == '0')
                {
                    //SELECCIONA LA FORMA Y DEJA GRIS TODO
                    legendaryfishesButtons.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                    legendaryfishesButtons.transform.GetChild(i).GetChild(5).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                    legendaryfishesButtons.transform.GetChild(i).GetChild(6).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                    legendaryfishesButtons.transform.GetChild(i).GetChild(7).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                    SpriteRenderer[] spritesLegendary = legendaryfishesButtons.transform.GetChild(i).GetChild(1).GetChild(0).GetComponentsInChildren<SpriteRenderer>();

                    // Markers 2 to 4 drop to 30% alpha and every puppet sprite is painted black,
                    // so an uncaptured legendary shows as a grey card with a silhouette.
                    for (int j = 2; j < 5; j++)
                    {
                        legendaryfishesButtons.transform.GetChild(i).GetChild(j).GetComponent<SpriteRenderer>().color = new Color(255/255f,255/255f,255/255f, 0.3f);
                    }
                    
                    for (int j = 0; j < spritesLegendary.Length; j++)
                    {
                        spritesLegendary[j].color = Color.black;
                    }
                }
                else
                {
                    //SELECCIONA LA FORMA Y LE QUITA EL FILTRO
                    legendaryfishesButtons.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                    legendaryfishesButtons.transform.GetChild(i).GetChild(5).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                    legendaryfishesButtons.transform.GetChild(i).GetChild(6).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                    legendaryfishesButtons.transform.GetChild(i).GetChild(7).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;

                    SpriteRenderer[] spritesLegendary = legendaryfishesButtons.transform.GetChild(i).GetChild(1).GetChild(0).GetComponentsInChildren<SpriteRenderer>();

                    for (int j = 2; j < 5; j++)
                    {
                        // A captured legendary lights all three markers, whereas a common fish
                        // lights as many as its capture digit says.
                        legendaryfishesButtons.transform.GetChild(i).GetChild(j).GetComponent<SpriteRenderer>().color = new Color(255/255f,255/255f,255/255f, 255/255f);
                    }

                    for (int j = 0; j < spritesLegendary.Length; j++)
                    {
                        // Only the second-to-last legendary button tints its sprites whose name
                        // contains "0"; every other sprite goes back to white, which clears a
                        // silhouette left from an earlier pass.
                        if (i == legendaryfishesButtons.transform.childCount - 2)
                        {
                            if (spritesLegendary[j].name.Contains("0"))
                            {
                                spritesLegendary[j].color = new Color(240/255f,39/255f,84/255f,255/255f);
                            }
                            else
                            {
                                spritesLegendary[j].color = Color.white;
                            }
                        }
                        else
                        {
                            spritesLegendary[j].color = Color.white;
                        }
                    }
                }
            }
        }
        else
        {
            comunFishesButtons.gameObject.SetActive(true);
            legendaryfishesButtons.gameObject.SetActive(false);

            for (int i = 0; i < comunFishesButtons.transform.childCount; i++)
            {
                // The fish number is the sibling index plus 15 per page; e.g. page 2, sibling 4
                // gives fish 34, which indexes both GameLogic.Instance.fishes and the capture
                // string.
                comunFishesButtons.transform.GetChild(i).GetComponent<FishButton>().fishNumber = 
                comunFishesButtons.transform.GetChild(i).GetSiblingIndex() + (pagesSection * 15);

                // Every part slot is reset first, so slots beyond the new fish's part count end up
                // blank instead of keeping the previous page's sprite, name, scale or flip.
                for (int j = 0; j < comunFishesButtons.transform.GetChild(i).GetChild(1).childCount; j++)
                {
                    comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).name = "Part";
                    comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).localScale = new Vector3(1,1,1);
                    comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).GetComponent<SpriteRenderer>().flipX = false;
                    comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).GetComponent<SpriteRenderer>().sprite = null;
                }

                for (int j = 0; j < GameLogic.Instance.fishes[comunFishesButtons.transform.GetChild(i).GetComponent<FishButton>().fishNumber].partName.Length; j++)
                {
                    // Fish 59 has its fourth part enlarged to 1.204; the reset loop above returns
                    // that slot to scale 1 when another fish uses it.
                    if (comunFishesButtons.transform.GetChild(i).GetComponent<FishButton>().fishNumber == 59 && j == 3)
                    {
                        comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).localScale = new Vector3(1.204f, 1.204f, 1f);
                    }
                    // The rename comes before the mirror checks below, which test the new name for
                    // "Right" or "Left".
                    comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).name = GameLogic.Instance.fishes[comunFishesButtons.transform.GetChild(i).GetComponent<FishButton>().fishNumber].partName[j];
                    comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).localPosition = GameLogic.Instance.fishes[comunFishesButtons.transform.GetChild(i).GetComponent<FishButton>().fishNumber].assetsPositions[j];
                    comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.fishes[comunFishesButtons.transform.GetChild(i).GetComponent<FishButton>().fishNumber].sprites[j];
                    // The sorting order is the fish's layer plus 5; ArrowsFishDescription later
                    // shifts these by 12 or 14 while a puppet is moved out to the detail view and
                    // back.
                    comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = GameLogic.Instance.fishes[comunFishesButtons.transform.GetChild(i).GetComponent<FishButton>().fishNumber].sortLayer[j] + 5;
                    // isMirrored flips parts whose name contains "Right", and isMirrored2 those
                    // containing "Left"; flipX was cleared in the reset, so other parts stay
                    // unflipped.
                    if (GameLogic.Instance.fishes[comunFishesButtons.transform.GetChild(i).GetComponent<FishButton>().fishNumber].isMirrored && comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).name.Contains("Right"))
                    {
                        comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).GetComponent<SpriteRenderer>().flipX = true;
                    }
                    if (GameLogic.Instance.fishes[comunFishesButtons.transform.GetChild(i).GetComponent<FishButton>().fishNumber].isMirrored2 && comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).name.Contains("Left"))
                    {
                        comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).GetComponent<SpriteRenderer>().flipX = true;
                    }
                }

                // Rebind makes the Animator resolve its bindings again after the parts were
                // renamed, moved and given new sprites.
                comunFishesButtons.transform.GetChild(i).GetChild(1).GetComponent<Animator>().Rebind();

                // '0' means uncaptured: grey materials, markers 2 to 4 at 30% alpha and every part
                // black.
                if (EncryptedPlayerPrefs.GetString("FishNumbers")[comunFishesButtons.transform.GetChild(i).GetComponent<FishButton>().fishNumber] == '0')
                {
                    //SELECCIONA LA FORMA Y DEJA GRIS TODO
                    comunFishesButtons.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                        
                    comunFishesButtons.transform.GetChild(i).GetChild(2).GetComponent<SpriteRenderer>().color = new Color(255/255f,255/255f,255/255f, 0.3f);
                    comunFishesButtons.transform.GetChild(i).GetChild(3).GetComponent<SpriteRenderer>().color = new Color(255/255f,255/255f,255/255f, 0.3f);
                    comunFishesButtons.transform.GetChild(i).GetChild(4).GetComponent<SpriteRenderer>().color = new Color(255/255f,255/255f,255/255f, 0.3f);
                    
                    comunFishesButtons.transform.GetChild(i).GetChild(5).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                    comunFishesButtons.transform.GetChild(i).GetChild(6).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                    comunFishesButtons.transform.GetChild(i).GetChild(7).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;

                    for (int j = 0; j < comunFishesButtons.transform.GetChild(i).GetChild(1).childCount; j++)
                    {
                        comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).GetComponent<SpriteRenderer>().color = Color.black;
                    }
                }
                else
                {
                    //SELECCIONA LA FORMA Y LE QUITA EL FILTRO
                    comunFishesButtons.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                        
                    comunFishesButtons.transform.GetChild(i).GetChild(5).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                    comunFishesButtons.transform.GetChild(i).GetChild(6).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                    comunFishesButtons.transform.GetChild(i).GetChild(7).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;

                    for (int j = 0; j < comunFishesButtons.transform.GetChild(i).GetChild(1).childCount; j++)
                    {
                        comunFishesButtons.transform.GetChild(i).GetChild(1).GetChild(j).GetComponent<SpriteRenderer>().color = Color.white;
                    }

                    // All three markers are faded first, then the capture digit lights that many
                    // starting at child 2; e.g. '2' lights children 2 and 3 and leaves 4 faded,
                    // and '1' lights only child 2.
                    for (int j = 2; j < 5; j++)
                    {
                        comunFishesButtons.transform.GetChild(i).GetChild(j).GetComponent<SpriteRenderer>().color = new Color(255/255f,255/255f,255/255f, 0.3f);
                    }

                    for (int j = 2; j < char.GetNumericValue(EncryptedPlayerPrefs.GetString("FishNumbers")[comunFishesButtons.transform.GetChild(i).GetComponent<FishButton>().fishNumber]) + 2; j++)
                    {
                        comunFishesButtons.transform.GetChild(i).GetChild(j).GetComponent<SpriteRenderer>().color = new Color(255/255f,255/255f,255/255f, 255/255f);
                    }
                }
                    
            }
        }
    }

    private void OnMouseDown()
    {
        // Press feedback shrinks the arrow by 20%; the release restores originalSize.
        transform.localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);

        // Stepping back from page 10 or lower always lands on a common page, so the common panel
        // is shown and its buttons bounce.
        if(!leftRight)
        {
            pagesSection -= 1;
            comunFishesButtons.gameObject.SetActive(true);
            legendaryfishesButtons.gameObject.SetActive(false);
            for (int i = 0; i < comunFishesButtons.transform.childCount; i++)
            {
                comunFishesButtons.transform.GetChild(i).GetComponent<Animator>().SetTrigger("Boing");
            }
        }
        else
        {
            pagesSection += 1;
            // Reaching page 10 swaps to the legendary panel and bounces its buttons;
            // ChangeFishNumber still picks the panel itself from circlePages.
            if(pagesSection == 10)
            {
                comunFishesButtons.gameObject.SetActive(false);
                legendaryfishesButtons.gameObject.SetActive(true);
                for (int i = 0; i < legendaryfishesButtons.transform.childCount; i++)
                {
                    legendaryfishesButtons.transform.GetChild(i).GetComponent<Animator>().SetTrigger("Boing");
                }
            }
            else
            {
                for (int i = 0; i < comunFishesButtons.transform.childCount; i++)
                {
                    comunFishesButtons.transform.GetChild(i).GetComponent<Animator>().SetTrigger("Boing");
                }
            }
        }

        // The buttons are rebuilt for the new page first, then arrow visibility and page dots
        // follow the same pagesSection.
        ChangeFishNumber();
        CheckArrowsActivate();
        CirclesFadeChecker();
    }
}
