/*
 * Buys the next extra cat slot with jewels, picked by the stored ExtraSlot value. At 0 the second
 * slot costs 50 jewels, at 1 the third costs 100, and any other value does nothing. A purchase
 * reports achievements, stores the new cat and its default gear, and refreshes the two achievement
 * buttons. It then reveals the new cat puppet in its slot and closes the banner through
 * cancelSpot. Too few jewels opens the store instead. OnEnable sizes three text meshes per
 * language, and the purchase runs on release after a 90% press shrink.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class BuySpotButton : MonoBehaviour
{
    /// <summary>
    /// Captured in Start and restored on release.
    /// </summary>
    private Vector3 originalSize;

    public AchievementButton catUnlocked;
    public AchievementButton gearUnlocked;

    public CatsButton catButton2;
    public CatsButton catButton3;

    public CatConstructor catPuppet2;
    public CatConstructor catPuppet3;

    public StoreButton storeButton;

    public CancelSpot cancelSpot;

    void OnEnable()
    {
        // Language codes 1, 7, 8, 9 and 10 each get their own sizes for this button's label and
        // the parent's children 2 and 12; every other code uses the last branch. The parent must
        // have at least 13 children.
        if (PlayerPrefs.GetInt("language") == 1)
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = .5f;
            transform.parent.GetChild(2).GetComponent<EasyFontTextMesh>().Size = .96f;
            transform.parent.GetChild(12).GetComponent<EasyFontTextMesh>().Size = .417f;
        }
        else if (PlayerPrefs.GetInt("language") == 7)
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = .52f;
            transform.parent.GetChild(2).GetComponent<EasyFontTextMesh>().Size = .89f;
            transform.parent.GetChild(12).GetComponent<EasyFontTextMesh>().Size = .417f;
        }
        else if (PlayerPrefs.GetInt("language") == 8)
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = .63f;
            transform.parent.GetChild(2).GetComponent<EasyFontTextMesh>().Size = .7f;
            transform.parent.GetChild(12).GetComponent<EasyFontTextMesh>().Size = .417f;
        }
        else if (PlayerPrefs.GetInt("language") == 9)
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = .59f;
            transform.parent.GetChild(2).GetComponent<EasyFontTextMesh>().Size = .86f;
            transform.parent.GetChild(12).GetComponent<EasyFontTextMesh>().Size = .417f;
        }
        else if (PlayerPrefs.GetInt("language") == 10)
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = .63f;
            transform.parent.GetChild(2).GetComponent<EasyFontTextMesh>().Size = .96f;
            transform.parent.GetChild(12).GetComponent<EasyFontTextMesh>().Size = .4f;
        }
        else
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = .63f;
            transform.parent.GetChild(2).GetComponent<EasyFontTextMesh>().Size = .96f;
            transform.parent.GetChild(12).GetComponent<EasyFontTextMesh>().Size = .417f;
        }
    }

    void Start()
    {
        originalSize = transform.localScale;
    }

    void OnMouseDown()
    {
        transform.localScale *= .9f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        // ExtraSlot 0 means no extra slot has been bought, so this branch buys the second slot.
        if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 0)
        {
            if (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") >= 50)
            {
                // The callback only logs whether the report succeeded; the purchase goes ahead
                // either way.
                NPBinding.GameServices.ReportProgressWithGlobalID("Finally a partner!", 100, (_success, _error) => {
                    if (_success)
                    {
                        Debug.Log("Achievement finished successfully.");
                    }
                    else
                    {
                        Debug.Log("Fail to report progress");
                    }
                });
                GetComponent<AudioFromAnim>().PlayAudioSFX2(0, 1f);
                EncryptedPlayerPrefs.SetInt("ExtraSlot", 1);
                // CatCollection grows only if cat 2 was not owned already, so a cat obtained
                // earlier is not counted twice.
                if (EncryptedPlayerPrefs.GetInt("CatCharacter2") == 0)
                {
                    EncryptedPlayerPrefs.SetInt("CatCollection", EncryptedPlayerPrefs.GetInt("CatCollection") + 1);
                }
                EncryptedPlayerPrefs.SetInt("CatCharacter2", 1);
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") - 50);

                //pongo gato
                if (EncryptedPlayerPrefs.GetInt("CatSelected1") == 2)
                {
                    // The second slot gets cat 2 unless slot 1 already holds cat 2, in which case
                    // it gets cat 1. This way the two slots never start with the same cat.
                    EncryptedPlayerPrefs.SetInt("CatSelected2", 1);
                }
                else
                {
                    EncryptedPlayerPrefs.SetInt("CatSelected2", 2);
                }

                EncryptedPlayerPrefs.SetInt("Slot2Rod1", 1);
                EncryptedPlayerPrefs.SetInt("Slot2Line1", 1);
                EncryptedPlayerPrefs.SetInt("SelectedBait2", -1);
                EncryptedPlayerPrefs.SetInt("GearUnlock", EncryptedPlayerPrefs.GetInt("GearUnlock") + 2);

                //logica achievement
                double progress = (double)EncryptedPlayerPrefs.GetInt("CatCollection") / (double)(NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("Now the whole gang is complete!")) * 100;
                // Progress is owned cats divided by the steps the service reports for this
                // achievement, as a percentage. For example, 3 cats out of 4 steps reports 75.
                NPBinding.GameServices.ReportProgressWithGlobalID("Now the whole gang is complete!", progress, (_success, _error) => {
                    if (_success)
                    {
                        Debug.Log("Achievement finished successfully.");
                    }
                    else
                    {
                        Debug.Log("Fail to report progress");
                    }
                });

                // Both achievement buttons recompute their progress now that CatCollection and
                // GearUnlock have changed.
                catUnlocked.AchievementProgressLogic();
                gearUnlocked.AchievementProgressLogic();

                // The cat button's collider is recentred and widened to 2.6 by 3.4 so it covers
                // the revealed puppet.
                catButton2.GetComponent<BoxCollider2D>().offset = Vector2.zero;
                catButton2.GetComponent<BoxCollider2D>().size = new Vector2(2.6f, 3.4f);
                // The puppet's parent is activated before BuildCat runs. Child 0 then fades in and
                // child 1 is shown.
                catPuppet2.transform.parent.gameObject.SetActive(true);
                catPuppet2.BuildCat();
                catPuppet2.transform.parent.GetChild(0).gameObject.SetActive(true);
                catPuppet2.transform.parent.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                catPuppet2.transform.parent.GetChild(1).gameObject.SetActive(true);
                // Setting phase 1 and swapping the cat button's sibling children (1 and 2 hidden,
                // 4 shown) switches the slot from its locked look to the owned one.
                catButton2.phase = 1;
                catButton2.transform.parent.GetChild(1).gameObject.SetActive(false);
                catButton2.transform.parent.GetChild(2).gameObject.SetActive(false);
                catButton2.transform.parent.GetChild(4).gameObject.SetActive(true);
                // The coroutine is started on cancelSpot, so it runs for as long as that component
                // does, not this button.
                cancelSpot.StartCoroutine(cancelSpot.DeactivateBanner());
            }
            else
            {
                // With too few jewels the store opens and no stored value changes.
                storeButton.StartCoroutine(storeButton.ActivateStore());
            }
        }
        else
        {
            // ExtraSlot 1 means the second slot is owned, so this branch buys the third for 100
            // jewels.
            if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 1)
            {
                if (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") >= 100)
                {
                    NPBinding.GameServices.ReportProgressWithGlobalID("The more the merrier!", 100, (_success, _error) => {
                        if (_success)
                        {
                            Debug.Log("Achievement finished successfully.");
                        }
                        else
                        {
                            Debug.Log("Fail to report progress");
                        }
                    });
                    GetComponent<AudioFromAnim>().PlayAudioSFX2(0, 1f);
                    EncryptedPlayerPrefs.SetInt("ExtraSlot", 2);
                    // As with slot two, cat 3 is added to CatCollection only if it was not owned
                    // before.
                    if (EncryptedPlayerPrefs.GetInt("CatCharacter3") == 0)
                    {
                        EncryptedPlayerPrefs.SetInt("CatCollection", EncryptedPlayerPrefs.GetInt("CatCollection") + 1);
                    }
                    EncryptedPlayerPrefs.SetInt("CatCharacter3", 1);
                    EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") - 100);

                    //pongo gato
                    if ((EncryptedPlayerPrefs.GetInt("CatSelected1") == 3 && EncryptedPlayerPrefs.GetInt("CatSelected2") == 2) || (EncryptedPlayerPrefs.GetInt("CatSelected1") == 2 && EncryptedPlayerPrefs.GetInt("CatSelected2") == 3))
                    {
                        // Slot 3 gets whichever of cats 1, 2 and 3 the first two slots do not
                        // hold. {3,2} gives 1, {1,3} gives 2, and any other pair, such as {1,2},
                        // gives 3.
                        EncryptedPlayerPrefs.SetInt("CatSelected3", 1);

                    }
                    else if ((EncryptedPlayerPrefs.GetInt("CatSelected1") == 1 && EncryptedPlayerPrefs.GetInt("CatSelected2") == 3) || (EncryptedPlayerPrefs.GetInt("CatSelected1") == 3 && EncryptedPlayerPrefs.GetInt("CatSelected2") == 1))
                    {
                        EncryptedPlayerPrefs.SetInt("CatSelected3", 2);
                    }
                    else
                    {
                        EncryptedPlayerPrefs.SetInt("CatSelected3", 3);
                    }

                    EncryptedPlayerPrefs.SetInt("Slot3Rod1", 1);
                    EncryptedPlayerPrefs.SetInt("Slot3Line1", 1);
                    EncryptedPlayerPrefs.SetInt("SelectedBait3", -1);
                    EncryptedPlayerPrefs.SetInt("GearUnlock", EncryptedPlayerPrefs.GetInt("GearUnlock") + 2);

                    //logica achievement
                    double progress = (double)EncryptedPlayerPrefs.GetInt("CatCollection") / (double)(NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("Now the whole gang is complete!")) * 100;
                    // Same percentage formula as for slot two; with cat 3 counted, 4 cats out of 4
                    // steps reports 100.
                    NPBinding.GameServices.ReportProgressWithGlobalID("Now the whole gang is complete!", progress, (_success, _error) => {
                        if (_success)
                        {
                            Debug.Log("Achievement finished successfully.");
                        }
                        else
                        {
                            Debug.Log("Fail to report progress");
                        }
                    });

                    catUnlocked.AchievementProgressLogic();
                    gearUnlocked.AchievementProgressLogic();

                    // Same reveal sequence as slot two, applied to the third cat button and
                    // puppet.
                    catButton3.GetComponent<BoxCollider2D>().offset = Vector2.zero;
                    catButton3.GetComponent<BoxCollider2D>().size = new Vector2(2.6f, 3.4f);
                    catPuppet3.transform.parent.gameObject.SetActive(true);
                    catPuppet3.BuildCat();
                    catPuppet3.transform.parent.GetChild(0).gameObject.SetActive(true);
                    catPuppet3.transform.parent.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                    catPuppet3.transform.parent.GetChild(1).gameObject.SetActive(true);
                    catButton3.phase = 1;
                    catButton3.transform.parent.GetChild(1).gameObject.SetActive(false);
                    catButton3.transform.parent.GetChild(2).gameObject.SetActive(false);
                    catButton3.transform.parent.GetChild(4).gameObject.SetActive(true);
                    cancelSpot.StartCoroutine(cancelSpot.DeactivateBanner());
                }
                else
                {
                    // With too few jewels for the third slot, the store opens instead.
                    storeButton.StartCoroutine(storeButton.ActivateStore());
                }
            }
        }
    }
}
