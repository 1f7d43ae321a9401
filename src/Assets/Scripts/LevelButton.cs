/*
 * Shows the player's level on a button, fills a progress bar from the fish caught toward the next
 * level, and runs the level-up sequence when the count reaches the level's quota. OnEnable and
 * WinMinigame call CheckLevelUp, which either redraws the bar or starts LVLUP. LVLUP raises Level,
 * resets FishestoLevel, reports achievement progress and animates the bar and counter. Tapping
 * opens a status banner through ActivateBanner. Level and FishestoLevel are read from
 * EncryptedPlayerPrefs on each use, and levels from 99 on reuse the quota at maxValue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class LevelButton : MonoBehaviour
{
    Vector3 originalSize;
    /// <summary>
    /// When this is set before the object is enabled, OnEnable runs WinMinigame, which clears it
    /// again after one pass.
    /// </summary>
    public bool winMiniGame;
    /// <summary>
    /// Read by CheckNotification to show or hide the badge sprite on the fourth child.
    /// </summary>
    [HideInInspector]
    public bool notif;
    private ParticleSystem.EmissionModule whiskasParticle;
    public ParticleSystem whiskas;
    public TutorialButton tutorialButton;
    /// <summary>
    /// Index of the last per-level quota; every level from 99 through 998 uses quantities[98].
    /// </summary>
    private int maxValue = 98;
    public GameObject statusBanner;
    public GameObject barLevel;
    public GameObject scrollStatus;
    public AchievementButton daysLoggedIn, fishermanLevel, fishesCollection, fishesCaught, catsUnlocked, gearUnlocked, repairGear, baitsAquired;
    public SpriteRenderer storeplusImage;
    public EasyFontTextMesh youAreLevelText, getMoreFishesText, fishCollectionText, fishNumber;
    public Animator fadeStatus;
    /// <summary>
    /// Fish needed to leave each level, indexed by level, so the array needs at least 99 entries.
    /// </summary>
    public int[] quantities;
    public string[] pPString;
    /// <summary>
    /// A static flag: when true, the next OnEnable skips the bar redraw and CheckLevelUp once, then
    /// clears the flag.
    /// </summary>
    public static bool minigame3;
    public CoinParticle coinParticle, gemParticle;

    void Awake()
    {
        // The emission module is cached once; setting its rateOverTime drives the whiskas particle
        // system directly.
        whiskasParticle = whiskas.emission;
        originalSize = transform.localScale;
    }

    void OnEnable()
    {
        // Levels below 10 get a leading zero, so 7 shows as '07'.
        if (EncryptedPlayerPrefs.GetInt("Level") < 10)
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = "0" + EncryptedPlayerPrefs.GetInt("Level");
        }
        else
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt("Level").ToString();
        }

        // Nothing happens until a Tutorial value exists, and the bar is redrawn only when that
        // value equals 9.
        if (!EncryptedPlayerPrefs.HasKey("Tutorial"))
        {
        }
        else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
        {
            if (!minigame3)
            {
                if (EncryptedPlayerPrefs.GetInt("FishestoLevel") == 0)
                {
                    barLevel.transform.GetChild(1).localScale = new Vector3(0, 1, 1);
                }
                else if (EncryptedPlayerPrefs.GetInt("Level") < 99)
                {
                    // Bar width: up to 22 fish the scale is 5.6 / quota × caught, so 5 of 10 gives
                    // 2.8. From 23 on it is 5.1 / quota × caught + 0.25, so 20 of 40 also gives
                    // 2.8. A full bar gives 5.6 or 5.35.
                    if (quantities[EncryptedPlayerPrefs.GetInt("Level")] <= 22)
                    {
                        barLevel.transform.GetChild(1).localScale = new Vector3((5.6f / quantities[EncryptedPlayerPrefs.GetInt("Level")]) * EncryptedPlayerPrefs.GetInt("FishestoLevel"), 1, 1);
                    }
                    else if (quantities[EncryptedPlayerPrefs.GetInt("Level")] >= 23)
                    {
                        barLevel.transform.GetChild(1).localScale = new Vector3((5.1f / quantities[EncryptedPlayerPrefs.GetInt("Level")]) * EncryptedPlayerPrefs.GetInt("FishestoLevel") + 0.25f, 1, 1);
                    }
                }
                else
                {
                    // From level 99 on, the quota at maxValue is used with the second formula.
                    barLevel.transform.GetChild(1).localScale = new Vector3((5.1f / quantities[maxValue]) * EncryptedPlayerPrefs.GetInt("FishestoLevel") + 0.25f, 1, 1);
                }

                CheckLevelUp();
            }
            else
            {
                minigame3 = false;
            }
        }

        if (winMiniGame)
        {
            StartCoroutine(WinMinigame());
        }
    }

    IEnumerator ActivateBanner()
    {
        // Both particle objects are moved to layer 9 while the banner is up.
        coinParticle.gameObject.layer = 9;
        gemParticle.gameObject.layer = 9;

        statusBanner.transform.parent.gameObject.SetActive(true);
        // All colliders under the parent are disabled, so nothing behind the banner can be tapped.
        foreach (Collider2D collider in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = false;
        }
        storeplusImage.enabled = false;
        fadeStatus.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        scrollStatus.transform.localPosition = Vector3.zero;
        statusBanner.GetComponent<Animator>().SetBool("Grow", true);
        // Up to level 98 the remaining count is quota minus caught. For example, 10 − 7 = 3 gives
        // 'Get' 3 'MoreFishes', while a remainder of exactly 1 uses the singular 'MoreFish'.
        if (EncryptedPlayerPrefs.GetInt("Level") <= 98)
        {
            youAreLevelText.Text = LocalizationText.GetText("YouAreLevel") + EncryptedPlayerPrefs.GetInt("Level");

            if (quantities[EncryptedPlayerPrefs.GetInt("Level")] - EncryptedPlayerPrefs.GetInt("FishestoLevel") == 1)
            {
                getMoreFishesText.Text = LocalizationText.GetText("Get") + (quantities[EncryptedPlayerPrefs.GetInt("Level")] - EncryptedPlayerPrefs.GetInt("FishestoLevel")) + LocalizationText.GetText("MoreFish");
            }
            else
            {
                getMoreFishesText.Text = LocalizationText.GetText("Get") + (quantities[EncryptedPlayerPrefs.GetInt("Level")] - EncryptedPlayerPrefs.GetInt("FishestoLevel")) + LocalizationText.GetText("MoreFishes");
            }
        }
        else if(EncryptedPlayerPrefs.GetInt("Level") >= 99 && EncryptedPlayerPrefs.GetInt("Level") <= 998)
        {
            youAreLevelText.Text = LocalizationText.GetText("YouAreLevel") + EncryptedPlayerPrefs.GetInt("Level");

            if(quantities[maxValue] - EncryptedPlayerPrefs.GetInt("FishestoLevel") == 1)
            {
                getMoreFishesText.Text = LocalizationText.GetText("Get") + (quantities[maxValue] - EncryptedPlayerPrefs.GetInt("FishestoLevel")) + LocalizationText.GetText("MoreFish");
            }
            else
            {
                getMoreFishesText.Text = LocalizationText.GetText("Get") + (quantities[maxValue] - EncryptedPlayerPrefs.GetInt("FishestoLevel")) + LocalizationText.GetText("MoreFishes");
            }
        }
        else
        {
            // Above level 998 the text switches to the max-level message.
            youAreLevelText.Text = LocalizationText.GetText("YouAreMaxLevel");

            getMoreFishesText.Text = LocalizationText.GetText("NowGo");
        }
        fishCollectionText.Text = LocalizationText.GetText("FishCollection") + " " + GameLogic.Instance.fishesPorcentage + "%";
        // The denominator is the character length of the stored FishNumbers string.
        fishNumber.Text = GameLogic.Instance.fishCaptured + "/" + EncryptedPlayerPrefs.GetString("FishNumbers").Length;
        // The scroll and the banner's first-child circle collider are enabled only after this 0.3
        // s wait, so the banner takes no input while it starts growing.
        yield return new WaitForSeconds(0.3f);
        scrollStatus.GetComponent<AchievementScroll>().enabled = true;
        statusBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
    }

    public void CheckLevelUp()
    {
        // All eight achievement buttons update their progress before the level check.
        daysLoggedIn.AchievementProgressLogic();
        fishermanLevel.AchievementProgressLogic();
        fishesCollection.AchievementProgressLogic();
        fishesCaught.AchievementProgressLogic();
        catsUnlocked.AchievementProgressLogic();
        gearUnlocked.AchievementProgressLogic();
        repairGear.AchievementProgressLogic();
        baitsAquired.AchievementProgressLogic();

        if (EncryptedPlayerPrefs.GetInt("Level") < 99)
        {
            // A quota that is met or exceeded starts LVLUP; otherwise the bar is redrawn with the
            // same formulas as in OnEnable.
            if (quantities[EncryptedPlayerPrefs.GetInt("Level")] <= EncryptedPlayerPrefs.GetInt("FishestoLevel"))
            {
                if (EncryptedPlayerPrefs.GetInt("Level") < 99)
                {
                    StartCoroutine(LVLUP());
                }
            }
            else
            {
                if (EncryptedPlayerPrefs.GetInt("FishestoLevel") == 0)
                {
                    barLevel.transform.GetChild(1).localScale = new Vector3(0, 1, 1);
                }
                else if(quantities[EncryptedPlayerPrefs.GetInt("Level")] <= 22)
                {
                    barLevel.transform.GetChild(1).localScale = new Vector3((5.6f / quantities[EncryptedPlayerPrefs.GetInt("Level")]) * EncryptedPlayerPrefs.GetInt("FishestoLevel"), 1, 1);
                }
                else if(quantities[EncryptedPlayerPrefs.GetInt("Level")] >= 23)
                {
                    barLevel.transform.GetChild(1).localScale = new Vector3((5.1f / quantities[EncryptedPlayerPrefs.GetInt("Level")]) * EncryptedPlayerPrefs.GetInt("FishestoLevel") + 0.25f, 1, 1);
                }
            }
        }
        else if(EncryptedPlayerPrefs.GetInt("Level") >= 99 && EncryptedPlayerPrefs.GetInt("Level") <= 998)
        {
            // Levels above 998 match neither branch, so neither the bar nor the level changes.
            if (quantities[maxValue] <= EncryptedPlayerPrefs.GetInt("FishestoLevel"))
            {
                StartCoroutine(LVLUP());
            }
            else
            {
                if (EncryptedPlayerPrefs.GetInt("FishestoLevel") == 0)
                {
                    barLevel.transform.GetChild(1).localScale = new Vector3(0, 1, 1);
                }
                else
                {
                    barLevel.transform.GetChild(1).localScale = new Vector3((5.1f / quantities[maxValue]) * EncryptedPlayerPrefs.GetInt("FishestoLevel") + 0.25f, 1, 1);
                }
            }
        }
    }

    IEnumerator LVLUP()
    {
        whiskas.gameObject.SetActive(true);
        GetComponent<AudioFromAnim>().PlayAudioSFX2(1, 1f);
        whiskasParticle.rateOverTime = 20;
        // Caught fish reset to 0 rather than carrying over. For example, 12 caught against a quota
        // of 10 leaves 0.
        EncryptedPlayerPrefs.SetInt("FishestoLevel", 0);
        EncryptedPlayerPrefs.SetInt("Level", EncryptedPlayerPrefs.GetInt("Level") + 1);

        fishermanLevel.AchievementProgressLogic();

        // Progress is the new level divided by the achievement's step count, times 100; level 5 of
        // 20 steps reports 25. The same calculation is reported to five achievements, and the
        // callbacks only log success.
        double _progressPercentage = ((double)EncryptedPlayerPrefs.GetInt("Level") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("You have potential!")) * (double)100;
        NPBinding.GameServices.ReportProgressWithGlobalID("You have potential!", _progressPercentage, (bool _success, string _error) =>
        {
            if (_success)
            {
                Debug.Log("Achievement finished successfully.");
            }
        });

        double _progressPercentage2 = ((double)EncryptedPlayerPrefs.GetInt("Level") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("You’re getting there!")) * (double)100;
        NPBinding.GameServices.ReportProgressWithGlobalID("You’re getting there!", _progressPercentage2, (bool _success, string _error) =>
        {
            if (_success)
            {
                Debug.Log("Achievement finished successfully.");
            }
        });

        double _progressPercentage3 = ((double)EncryptedPlayerPrefs.GetInt("Level") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("You’re half way there!")) * (double)100;
        NPBinding.GameServices.ReportProgressWithGlobalID("You’re half way there!", _progressPercentage3, (bool _success, string _error) =>
        {
            if (_success)
            {
                Debug.Log("Achievement finished successfully.");
            }
        });

        double _progressPercentage4 = ((double)EncryptedPlayerPrefs.GetInt("Level") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("You’ll be the greatest fisherman!")) * (double)100;
        NPBinding.GameServices.ReportProgressWithGlobalID("You’ll be the greatest fisherman!", _progressPercentage4, (bool _success, string _error) =>
        {
            if (_success)
            {
                Debug.Log("Achievement finished successfully.");
            }
        });

        double _progressPercentage5 = ((double)EncryptedPlayerPrefs.GetInt("Level") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("Master of masters!")) * (double)100;
        NPBinding.GameServices.ReportProgressWithGlobalID("Master of masters!", _progressPercentage5, (bool _success, string _error) =>
        {
            if (_success)
            {
                Debug.Log("Achievement finished successfully.");
            }
        });

        barLevel.transform.GetChild(1).GetComponent<Animator>().enabled = true;
        barLevel.transform.GetChild(1).GetComponent<Animator>().SetTrigger("Fill");

        // Reaching a new level while Tutorial is 7 moves it to 8.
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 7)
        {
            EncryptedPlayerPrefs.SetInt("Tutorial", 8);
        } 

        // The waits set the sequence for the bar's Fill animation: its Animator is switched off
        // after 0.672 s, the bar is emptied 0.168 s later, and the whiskas emission stops 1.16 s
        // after that.
        yield return new WaitForSeconds(0.672f);
        GetComponent<Animator>().SetTrigger("LVLUP");
        barLevel.transform.GetChild(1).GetComponent<Animator>().enabled = false;
        GetComponent<Animator>().SetTrigger("Boing");
        barLevel.GetComponent<Animator>().SetTrigger("Boing");
        if (EncryptedPlayerPrefs.GetInt("Level") < 10)
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = "0" + EncryptedPlayerPrefs.GetInt("Level");
        }
        else
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = EncryptedPlayerPrefs.GetInt("Level").ToString();
        }
        yield return new WaitForSeconds(0.168f);
        barLevel.transform.GetChild(1).localScale = new Vector3(0, 1, 1);
        yield return new WaitForSeconds(1.16f);
        whiskasParticle.rateOverTime = 0;
        // The particle object is deactivated only after the last emitted particle has died.
        while (whiskas.particleCount > 0)
        {
            yield return null;
        }
        if (whiskas.gameObject.activeSelf)
        {
            whiskas.gameObject.SetActive(false);
        }
    }

    IEnumerator WinMinigame()
    {
        // This is a realtime wait, so the one-second delay runs even when the time scale is 0.
        yield return new WaitForSecondsRealtime(1);
        CheckLevelUp();
        fishermanLevel.AchievementProgressLogic();
        fishesCaught.AchievementProgressLogic();
        // Cleared so that the next enable does not rerun the minigame check.
        winMiniGame = false;
    }

    public void CheckNotification()
    {
        if (notif)
        {
            transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
        }
        else
        {
            transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    void OnMouseDown()
    {
        // The Animator is off while the button is pressed and back on at release, when the scale
        // returns to the size captured in Awake.
        GetComponent<Animator>().enabled = false;
        transform.localScale *= 0.9f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;
        StartCoroutine(ActivateBanner());
    }

    void OnDisable()
    {
        // Deactivation stops a running LVLUP before it can zero the emission rate, so the rate is
        // zeroed here instead.
        whiskasParticle.rateOverTime = 0;
    }
}
