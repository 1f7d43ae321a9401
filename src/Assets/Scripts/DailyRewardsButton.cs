/*
 * Tracks a daily reward cycle and a countdown counter in EncryptedPlayerPrefs, and opens the
 * rewards banner when this button is tapped. Awake runs SpecialTreasureLogic before ButtonChecker,
 * because ButtonChecker's countdown step compares today with the loginDay that
 * SpecialTreasureLogic loads. ButtonChecker compares the cycle start date plus the DailyRewards
 * count with today, restarts stale cycles and toggles the button's first child sprite. On release,
 * ActivateBanner blocks the menu's colliders, styles the day slots through DaysLogic, sizes labels
 * for the stored language and animates the banner in. After 0.3 s it enables today's slot and,
 * when the countdown is 0, the chest.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;

public class DailyRewardsButton : MonoBehaviour
{
    /// <summary>
    /// Maps banner languages onto LocalizationText.languages integers so they can be compared with
    /// the stored "language" preference; Dutch, Indonesian and Italian are all -1, so they can only
    /// match a stored -1.
    /// </summary>
    enum Language { Brazil = (int)LocalizationText.languages.Portuguese, Chinese = (int)LocalizationText.languages.ChineseSimplified, French = (int)LocalizationText.languages.French, German = (int)LocalizationText.languages.German, Japanese = (int)LocalizationText.languages.Japanese, Korean = (int)LocalizationText.languages.Korean, Dutch = -1, Indonesian = -1, Italian = -1 }
    private Vector3 originalSize;
    Color blueOutlineText = new Color(0f, 0.6627451f, 0.7882353f, 1f);

    public GameObject daysParent, dailyRewardsBanner;
    public SpriteRenderer storePlusImage;
    public Animator idleChest, yellowTagCount, fadeDailyRewards;

    /// <summary>
    /// startDay is parsed from FirstDayCicle and loginDay from LoginDay; actualDate is today's date
    /// captured in ButtonChecker and reused by DaysLogic and ActivateBanner.
    /// </summary>
    private DateTime startDay, loginDay, actualDate;
    private TimeSpan timeleft;
    private string timeString;
    /// <summary>
    /// showNumber asks the next banner opening to animate the countdown label; value becomes 1 only
    /// when ButtonChecker restarts a cycle, and it is added to the label for that first display.
    /// </summary>
    private bool showNumber;
    private int value;

    public Material pixelPerfect, blackWhite;

    void Awake()
    {
        value = 0;
        showNumber = false;

        EncryptedPlayerPrefs.Init();
        SpecialTreasureLogic();
        ButtonChecker();

        originalSize = transform.localScale;
        dailyRewardsBanner.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Creates or reloads the countdown stored in SpecialTreasure. On first run it picks 3, 5 or 7,
    /// copies it to GiftSpecialTreasure too, stamps LoginDay with today and writes the number
    /// straight onto the banner label.
    /// </summary>
    public void SpecialTreasureLogic()
    {
        if (!EncryptedPlayerPrefs.HasKey("SpecialTreasure"))
        {
            showNumber = true;
            int[] possibleNumbers = { 3, 5, 7 };
            int indexNumber = UnityEngine.Random.Range(0, possibleNumbers.Length);
            loginDay = DateTime.Now.Date;
            EncryptedPlayerPrefs.SetInt("GiftSpecialTreasure", possibleNumbers[indexNumber]);
            EncryptedPlayerPrefs.SetInt("SpecialTreasure", possibleNumbers[indexNumber]);
            // Dates are written and parsed with the invariant culture, so the stored string reads
            // back the same under any device locale.
            EncryptedPlayerPrefs.SetString("LoginDay", DateTime.Now.Date.ToString(CultureInfo.InvariantCulture));

            dailyRewardsBanner.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = (EncryptedPlayerPrefs.GetInt("SpecialTreasure")).ToString();
        }
        else
        {
            // A LoginDay of "0" or null counts as missing: the countdown is rerolled and restarted
            // from today, while GiftSpecialTreasure keeps its old value.
            if (EncryptedPlayerPrefs.GetString("LoginDay") == "0" || EncryptedPlayerPrefs.GetString("LoginDay") == null)
            {
                showNumber = true;
                int[] possibleNumbers = { 3, 5, 7 };
                int indexNumber = UnityEngine.Random.Range(0, possibleNumbers.Length);
                EncryptedPlayerPrefs.SetInt("SpecialTreasure", possibleNumbers[indexNumber]);
                EncryptedPlayerPrefs.SetString("LoginDay", DateTime.Now.Date.ToString(CultureInfo.InvariantCulture));
            }
            loginDay = DateTime.Parse(EncryptedPlayerPrefs.GetString("LoginDay"), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Decides whether the button's marker sprite shows and restarts the reward cycle when it has
    /// lapsed. It then lowers the countdown at most once per calendar day.
    /// </summary>
    public void ButtonChecker()
    {
        if (!EncryptedPlayerPrefs.HasKey("DailyRewards"))
        {
            EncryptedPlayerPrefs.SetInt("DailyRewards", 0);
            startDay = DateTime.Now.Date;

            EncryptedPlayerPrefs.SetString("FirstDayCicle", startDay.ToString(CultureInfo.InvariantCulture));
        }
        else
        {
            if (EncryptedPlayerPrefs.GetString("FirstDayCicle") == "0" || EncryptedPlayerPrefs.GetString("FirstDayCicle") == null)
            {
                EncryptedPlayerPrefs.SetInt("DailyRewards", 0);
                EncryptedPlayerPrefs.SetString("FirstDayCicle", DateTime.Now.Date.ToString(CultureInfo.InvariantCulture));
            }

            startDay = DateTime.Parse(EncryptedPlayerPrefs.GetString("FirstDayCicle"), CultureInfo.InvariantCulture);
        }

        actualDate = DateTime.Now.Date;
        // Due case: the cycle start plus the count lands on today. Example: a start on day D with
        // 3 counted shows the marker on D+3, as long as fewer than 10 are counted.
        if ((startDay.AddDays(EncryptedPlayerPrefs.GetInt("DailyRewards")) == actualDate.Date) && EncryptedPlayerPrefs.GetInt("DailyRewards") < 10)
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        }
        else if (startDay.AddDays(EncryptedPlayerPrefs.GetInt("DailyRewards")) > actualDate.Date)
        {
            // The count runs ahead of today, so nothing is due; the marker then shows only once
            // the countdown has reached 0.
            if (EncryptedPlayerPrefs.GetInt("SpecialTreasure") == 0)
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            else
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }
        else
        {
            // Reached when the due day has passed, or when it is today with 10 or more counted;
            // either way the cycle restarts from today with no days counted. With start D and
            // count 3, opening on D+5 lands here.
            if ((EncryptedPlayerPrefs.GetInt("DailyRewards") >= 10 && actualDate.Date >= startDay.AddDays(EncryptedPlayerPrefs.GetInt("DailyRewards"))) || startDay.AddDays(EncryptedPlayerPrefs.GetInt("DailyRewards")).Date < actualDate.Date)
            {
                // Flags the restart so that, when showNumber is also set, ActivateBanner first
                // shows the countdown one higher.
                value = 1;
                EncryptedPlayerPrefs.SetInt("DailyRewards", 0);
                EncryptedPlayerPrefs.SetString("FirstDayCicle", DateTime.Now.Date.ToString(CultureInfo.InvariantCulture));
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            }
        }

        // Lowers the countdown by one when at least one calendar day has passed since LoginDay,
        // and moves LoginDay to today so a second launch on the same day changes nothing. Example:
        // 5 stored and stamped yesterday becomes 4.
        if ((DateTime.Now.Date - loginDay.Date).Days > 0 && EncryptedPlayerPrefs.GetInt("SpecialTreasure") > 0)
        {
            showNumber = true;
            EncryptedPlayerPrefs.SetInt("SpecialTreasure", EncryptedPlayerPrefs.GetInt("SpecialTreasure") - 1);
            EncryptedPlayerPrefs.SetString("LoginDay", DateTime.Now.Date.ToString(CultureInfo.InvariantCulture));
            loginDay = DateTime.Parse(EncryptedPlayerPrefs.GetString("LoginDay"), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Styles each day slot under daysParent. Slots below the count are colored with child 0 shown,
    /// and the slot at the count is colored with child 4 shown only when it is due today. Every
    /// other slot is greyed with both children hidden.
    /// </summary>
    public void DaysLogic()
    {
        for (int i = 0; i < daysParent.transform.childCount; i++)
        {
            if (i < EncryptedPlayerPrefs.GetInt("DailyRewards"))
            {
                daysParent.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
                daysParent.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                daysParent.transform.GetChild(i).GetChild(2).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                daysParent.transform.GetChild(i).GetChild(4).gameObject.SetActive(false);
                daysParent.transform.GetChild(i).GetChild(8).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
            }
            else if (i == EncryptedPlayerPrefs.GetInt("DailyRewards") && startDay.AddDays(EncryptedPlayerPrefs.GetInt("DailyRewards")) == actualDate.Date)
            {
                daysParent.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                daysParent.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                daysParent.transform.GetChild(i).GetChild(2).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                daysParent.transform.GetChild(i).GetChild(4).gameObject.SetActive(true);
                daysParent.transform.GetChild(i).GetChild(8).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
            }
            else
            {
                daysParent.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
                daysParent.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                daysParent.transform.GetChild(i).GetChild(2).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
                daysParent.transform.GetChild(i).GetChild(4).gameObject.SetActive(false);
                daysParent.transform.GetChild(i).GetChild(8).GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
            }
        }
    }

    IEnumerator ActivateBanner()
    {
        // Turns off every collider under this button's parent so nothing behind the banner reacts
        // to taps; CancelDailyRewards turns the colliders under its mainMenu back on.
        foreach (Collider2D collider in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = false;
        }

        DaysLogic();

        // Per-language font sizes for banner children 4 and 6; any language not listed uses 0.95
        // and 0.52.
        if (PlayerPrefs.GetInt("language") == (int)Language.Brazil)
        {
            dailyRewardsBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = 0.95f;
            dailyRewardsBanner.transform.GetChild(6).GetComponent<EasyFontTextMesh>().Size = 0.52f;
        }
        else if (PlayerPrefs.GetInt("language") == (int)Language.Chinese)
        {
            dailyRewardsBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = 0.95f;
            dailyRewardsBanner.transform.GetChild(6).GetComponent<EasyFontTextMesh>().Size = 0.6f;
        }
        else if(PlayerPrefs.GetInt("language") == (int)Language.Dutch)
        {
            dailyRewardsBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = 0.95f;
            dailyRewardsBanner.transform.GetChild(6).GetComponent<EasyFontTextMesh>().Size = 0.6f;
        }
        else if(PlayerPrefs.GetInt("language") == (int)Language.French)
        {
            dailyRewardsBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = 0.95f;
            dailyRewardsBanner.transform.GetChild(6).GetComponent<EasyFontTextMesh>().Size = 0.42f;
        }
        else if(PlayerPrefs.GetInt("language") == (int)Language.German)
        {
            dailyRewardsBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = 0.80f;
            dailyRewardsBanner.transform.GetChild(6).GetComponent<EasyFontTextMesh>().Size = 0.41f;
        }
        else if(PlayerPrefs.GetInt("language") == (int)Language.Indonesian)
        {
            dailyRewardsBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = 0.80f;
            dailyRewardsBanner.transform.GetChild(6).GetComponent<EasyFontTextMesh>().Size = 0.33f;
        }
        else if(PlayerPrefs.GetInt("language") == (int)Language.Italian)
        {
            dailyRewardsBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = 0.95f;
            dailyRewardsBanner.transform.GetChild(6).GetComponent<EasyFontTextMesh>().Size = 0.6f;
        }
        else if(PlayerPrefs.GetInt("language") == (int)Language.Japanese)
        {
            dailyRewardsBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = 0.80f;
            dailyRewardsBanner.transform.GetChild(6).GetComponent<EasyFontTextMesh>().Size = 0.46f;
        }
        else if(PlayerPrefs.GetInt("language") == (int)Language.Korean)
        {
            dailyRewardsBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = 0.95f;
            dailyRewardsBanner.transform.GetChild(6).GetComponent<EasyFontTextMesh>().Size = 0.44f;
        }else
        {
            dailyRewardsBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = 0.95f;
            dailyRewardsBanner.transform.GetChild(6).GetComponent<EasyFontTextMesh>().Size = 0.52f;
        }

        // The store plus image stays hidden while the banner is open; CancelDailyRewards shows it
        // again.
        storePlusImage.enabled = false;
        dailyRewardsBanner.transform.parent.gameObject.SetActive(true);
        fadeDailyRewards.SetBool("Fade", true);

        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        dailyRewardsBanner.GetComponent<Animator>().SetBool("Grow", true);

        // A countdown at 0 starts the chest's repeating bounce right away.
        if (EncryptedPlayerPrefs.GetInt("SpecialTreasure") == 0)
            StartCoroutine(IdleChest());

        if (!showNumber)
            dailyRewardsBanner.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = (EncryptedPlayerPrefs.GetInt("SpecialTreasure")).ToString();
        else
        {
            // First display when showNumber is set: with a stored countdown of 4 and value 1 the
            // label reads 5, and after the 0.3 s wait it switches to 4 with a "Toing" trigger.
            dailyRewardsBanner.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = (EncryptedPlayerPrefs.GetInt("SpecialTreasure") + value).ToString();
        }

        // The close collider and today's slot collider are enabled only after this 0.3 s wait, so
        // taps stay blocked while the banner grows.
        yield return new WaitForSeconds(0.30f);

        if (showNumber)
        {
            showNumber = false;
            yellowTagCount.SetTrigger("Toing");
            dailyRewardsBanner.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = (EncryptedPlayerPrefs.GetInt("SpecialTreasure")).ToString();
        }

        dailyRewardsBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;


        // Only the slot at index DailyRewards can be enabled, and only when it is due today;
        // earlier slots stay unclickable.
        for (int i = 0; i < EncryptedPlayerPrefs.GetInt("DailyRewards") + 1; i++)
        {
            if (i == EncryptedPlayerPrefs.GetInt("DailyRewards") && startDay.AddDays(EncryptedPlayerPrefs.GetInt("DailyRewards")) == actualDate.Date)
            {
                daysParent.transform.GetChild(i).GetComponent<BoxCollider2D>().enabled = true;
            }
        }

        // With the countdown at 0, the chest animator is turned on and banner child 2 becomes
        // clickable.
        if (EncryptedPlayerPrefs.GetInt("SpecialTreasure") == 0)
        {
            idleChest.GetComponent<Animator>().enabled = true;
            StartCoroutine(IdleChest());
            dailyRewardsBanner.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    /// <summary>
    /// Fires "Toing" every 1.5 s without end: each run starts the next one and returns, so one
    /// chain exists per call until this object is deactivated.
    /// </summary>
    public IEnumerator IdleChest()
    {
        idleChest.SetTrigger("Toing");
        yield return new WaitForSeconds(1.5f);
        StartCoroutine(IdleChest());
    }

    /// <summary>
    /// Shrinks to 80% while pressed; OnMouseUp restores the size captured in Awake.
    /// </summary>
    void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(ActivateBanner());
    }
}
