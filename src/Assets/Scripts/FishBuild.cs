/*
 * Builds the fish display shown before the main menu and reschedules daily reminders when the
 * object wakes. It makes sure the Treasures and FishNumbers strings exist in EncryptedPlayerPrefs
 * and pads FishNumbers to the current fish count. Every non-'0' character in the leading part of
 * FishNumbers then counts as an available fish whose digit picks a size. Each child slot receives
 * a different, randomly chosen fish from gameLogic.fishes with a random position and animation
 * timing. FadeMainMenu plays music, then after a delay and a fade swaps this display for the
 * background, main menu and game logic.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;

public class FishBuild : MonoBehaviour
{
    public Animator fade;
    public GameLogic gameLogic;
    public GameObject backGround, mainMenu;
    private CrossPlatformNotification midDayNotif, nightNotif, sunSetNotif;

    void Start() { }

    void Awake()
    {
        int fishCount = 0;

        EncryptedPlayerPrefs.Init();

        string treasureNumbers;
        // A missing Treasures string gets one '0' per entry in gameLogic.treasures; existing
        // strings are not touched here.
        if (!EncryptedPlayerPrefs.HasKey("Treasures"))
        {
            treasureNumbers = string.Empty;
            for (int t = 0; t < gameLogic.treasures.Count; t++)
            {
                treasureNumbers = treasureNumbers + "0";
            }
            EncryptedPlayerPrefs.SetString("Treasures", treasureNumbers);
        }

        string fishNumbers;
        // The same applies to FishNumbers, one '0' per fish; the padding below then lengthens this
        // fresh string further.
        if (!EncryptedPlayerPrefs.HasKey("FishNumbers"))
        {
            fishNumbers = string.Empty;
            for (int i = 0; i < gameLogic.fishes.Count; i++)
            {
                fishNumbers = fishNumbers + "0";
            }
            EncryptedPlayerPrefs.SetString("FishNumbers", fishNumbers);
        }

        string sampleString = EncryptedPlayerPrefs.GetString("FishNumbers");
        List<int> availableFish = new List<int>();
        List<int> availableSpecial = new List<int>();

        NPBinding.NotificationService.RegisterNotificationTypes(NotificationType.Badge | NotificationType.Alert | NotificationType.Sound);

        DateTime loginDay = DateTime.Now;
        DateTime date = loginDay.AddDays(1);
        int actualTime = int.Parse(DateTime.Now.ToString("HHmm"));

        // Reminders from the previous launch are removed first so rescheduling does not stack
        // copies: Android cancels the three saved IDs, and other platforms cancel all repeating
        // notifications.
        if (Application.platform == RuntimePlatform.Android)
        {
            NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("midDayId"));
            NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("nightId"));
            NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("sunSetId"));
        }
        else
        {
            NPBinding.NotificationService.CancelAllRepeatedNotifications();
        }

        #region DailyNotification
        // Daily repeats at 12:00 and 21:00 starting tomorrow, both with the Notif2 text; the
        // returned IDs are saved so the next launch can cancel them.
        midDayNotif = CreateNotification("Notif2", 99999, eNotificationRepeatInterval.DAY, new DateTime(date.Year, date.Month, date.Day, 12, 0, 0));
        EncryptedPlayerPrefs.SetString("midDayId", NPBinding.NotificationService.ScheduleLocalNotification(midDayNotif));
        nightNotif = CreateNotification("Notif2", 99999, eNotificationRepeatInterval.DAY, new DateTime(date.Year, date.Month, date.Day, 21, 0, 0));
        EncryptedPlayerPrefs.SetString("nightId", NPBinding.NotificationService.ScheduleLocalNotification(nightNotif));

        // The 17:00 Notif3 reminder, dated today, is added only when DaysLogged is not 1 and
        // Tutorial equals 9.
        if (EncryptedPlayerPrefs.GetInt("DaysLogged") != 1 && EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
        {
            sunSetNotif = CreateNotification("Notif3", 99999, eNotificationRepeatInterval.DAY, new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 17, 0, 0));
            EncryptedPlayerPrefs.SetString("sunSetId", NPBinding.NotificationService.ScheduleLocalNotification(sunSetNotif));
        }
        #endregion

        // The coroutine runs up to its first wait immediately, so music starts before the fish are
        // built; the menu swap follows four seconds later.
        StartCoroutine(FadeMainMenu());
        #region ActivateFishReplaced
        #region Fix FishNumbers PlayerPrefs Variable
        // Pads FishNumbers so its leading section covers every fish. At length 111 the last 6
        // characters are kept as a tail, zeros fill the gap just before that tail (the insert
        // index simplifies to Length - 6), and one more '0' is appended. Example: 111 characters
        // with 110 fish gives 105 < 110, so 5 zeros go in at index 105 and the result has 117.
        if (sampleString.Length == 111)
        {
            if (sampleString.Length - 6 < gameLogic.fishes.Count && sampleString.Length != 0)
            {
                string extension = string.Empty;
                for (int v = 0; v < gameLogic.fishes.Count - (sampleString.Length - 6); v++)
                {
                    extension = extension + "0";
                }
                sampleString = sampleString.Insert(gameLogic.fishes.Count - (gameLogic.fishes.Count - (sampleString.Length - 6)), extension);
                sampleString = sampleString + "0";
                EncryptedPlayerPrefs.SetString("FishNumbers", sampleString);
            }
        }
        else if (sampleString.Length == 127 || sampleString.Length == 142)
        {
            // Lengths 127 and 142 are padded the same way, with a 7-character tail.
            if (sampleString.Length - 7 < gameLogic.fishes.Count && sampleString.Length != 0)
            {
                string extension = string.Empty;
                for (int v = 0; v < gameLogic.fishes.Count - (sampleString.Length - 7); v++)
                {
                    extension = extension + "0";
                }
                sampleString = sampleString.Insert(gameLogic.fishes.Count - (gameLogic.fishes.Count - (sampleString.Length - 7)), extension);
                sampleString = sampleString + "0";
                EncryptedPlayerPrefs.SetString("FishNumbers", sampleString);
            }
        }
        else
        {
            // Every other length uses an 8-character tail, and an empty string is never padded. A
            // fresh string of N zeros (N not one of the lengths above) gains 8 zeros before its
            // last 8 characters plus one at the end, reaching N + 9. Length - 8 = N + 1 is then no
            // longer below N, so later launches leave it alone.
            if (sampleString.Length - 8 < gameLogic.fishes.Count && sampleString.Length != 0)
            {
                string extension = string.Empty;
                for (int v = 0; v < gameLogic.fishes.Count - (sampleString.Length - 8); v++)
                {
                    extension = extension + "0";
                }
                sampleString = sampleString.Insert(gameLogic.fishes.Count - (gameLogic.fishes.Count - (sampleString.Length - 8)), extension);
                sampleString = sampleString + "0";
                EncryptedPlayerPrefs.SetString("FishNumbers", sampleString);
            }
        }

        // A 159-character string is cut to 158 by dropping its last character.
        if (sampleString.Length == 159)
        {
            sampleString = sampleString.Remove(158);
            EncryptedPlayerPrefs.SetString("FishNumbers", sampleString);
        }
        #endregion

        // The last 8 characters are never read as fish. The position of each non-'0' character is
        // a fish index, and its digit goes into the parallel availableSpecial list.
        for (int a = 0; a < sampleString.Length - 8; a++)
        {
            if (sampleString[a] != '0')
            {
                availableFish.Add(a);
                availableSpecial.Add((int)Char.GetNumericValue(sampleString[a]));
            }
        }

        fishCount = availableFish.Count;

        // Fills at most as many child slots as there are available fish; children beyond that are
        // neither configured nor activated here.
        for (int i = 0; i < fishCount && i < transform.childCount; i++)
        {
            int temporalId = 0;
            // Draws without repetition: the chosen entry is removed from both lists at the same
            // index, which keeps them aligned.
            int randomIndex = UnityEngine.Random.Range(0, availableFish.Count);
            int randomSelect = availableFish[randomIndex];

            #region Special Fish Size Check
            // Digits 1, 2 and 3 shrink the fish to 0.5, 0.65 or 0.8; any other digit leaves its
            // current scale.
            if (availableSpecial[randomIndex] == 1)
            {
                transform.GetChild(i).GetChild(0).localScale = new Vector3(0.5f, 0.5f, 1f);
            }
            else if (availableSpecial[randomIndex] == 2)
            {
                transform.GetChild(i).GetChild(0).localScale = new Vector3(0.65f, 0.65f, 1f);
            }
            else if (availableSpecial[randomIndex] == 3)
            {
                transform.GetChild(i).GetChild(0).localScale = new Vector3(0.8f, 0.8f, 1f);
            }
            #endregion

            availableSpecial.RemoveAt(randomIndex);
            availableFish.RemoveAt(randomIndex);
            transform.GetChild(i).localPosition = new Vector3(UnityEngine.Random.Range(-2f, 2f), UnityEngine.Random.Range(-3f, 0.5f), 0f);
            // Float Random.Range includes both ends, so the speed lies from 0.6 to 1; the body
            // animator later runs at five times this value.
            float animatorSpeed = UnityEngine.Random.Range(0.6f, 1);
            transform.GetChild(i).GetChild(0).GetComponent<Animator>().speed = animatorSpeed;

            for (int j = 0; j < transform.GetChild(i).GetChild(0).GetChild(0).childCount; j++)
            {
                if (j < gameLogic.fishes[randomSelect].partName.Length)
                {
                    transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).name = gameLogic.fishes[randomSelect].partName[j];

                    if (randomSelect == 59 && j == 3)
                    {
                        transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).localScale = new Vector3(1.204f, 1.204f, 1f);
                    }

                    transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).localPosition = gameLogic.fishes[randomSelect].assetsPositions[j];
                    transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sprite = gameLogic.fishes[randomSelect].sprites[j];
                    // Each slot adds 4 * i on top of the fixed 5, so slot 2's parts sort 13 above
                    // their base value. Later slots draw over earlier ones as long as a fish's
                    // sortLayer values span less than 4.
                    transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().sortingOrder = gameLogic.fishes[randomSelect].sortLayer[j] + 5 + (4 * i);

                    // Mirrored fish flip the parts whose name contains "Right"; flipX is set in
                    // both cases, so no earlier value survives.
                    if (gameLogic.fishes[randomSelect].isMirrored && gameLogic.fishes[randomSelect].partName[j].Contains("Right"))
                    {
                        transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().flipX = true;
                    }
                    else
                    {
                        transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().flipX = false;
                    }
                }
                else
                {
                    // Extra children are renamed extraPart0, extraPart1 and so on; their sprite
                    // and position are left as they were.
                    transform.GetChild(i).GetChild(0).GetChild(0).GetChild(j).name = "extraPart" + temporalId;
                    temporalId += 1;
                }
            }
            transform.GetChild(i).gameObject.SetActive(true);
            // Starts layer 1's VerticalMovement at a random point so the fish do not move in step,
            // and sets AnimatorSpeed to a random value from 0.5 to 1.2.
            transform.GetChild(i).GetChild(0).GetComponent<Animator>().Play("VerticalMovement", 1, UnityEngine.Random.Range(0f, 1f));
            transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetFloat("AnimatorSpeed", UnityEngine.Random.Range(0.5f, 1.2f));
            transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<Animator>().speed = 5 * animatorSpeed;
        }
        #endregion
    }

    #region Notification Logging
    /// <summary>
    /// Builds a notification whose body is LocalizationText's text for the content key, firing on
    /// date and repeating at the given interval with a fixed sound and per-platform properties;
    /// date falls back to default(DateTime) when omitted.
    /// </summary>
    private CrossPlatformNotification CreateNotification(string content, long _fireAfterSec, eNotificationRepeatInterval _repeatInterval, DateTime date = default(DateTime))
    {
        IDictionary sampleDictionary = new Dictionary<string, string>();
        sampleDictionary["data"] = "custom data";
        CrossPlatformNotification.iOSSpecificProperties iosProperties = new CrossPlatformNotification.iOSSpecificProperties();

        iosProperties.HasAction = true;
        iosProperties.AlertAction = "alert action";

        CrossPlatformNotification.AndroidSpecificProperties androidProperties = new CrossPlatformNotification.AndroidSpecificProperties();

        androidProperties.ContentTitle = "CatFish";
        androidProperties.TickerText = "ticker ticks over here";
        androidProperties.LargeIcon = "CatFish_ICON_128.jpg";

        CrossPlatformNotification _notification = new CrossPlatformNotification
        {
            AlertBody = LocalizationText.GetText(content),
            FireDate = date,
            RepeatInterval = _repeatInterval,
            SoundName = "CatWin.wav",
            UserInfo = sampleDictionary,

            iOSProperties = iosProperties,
            AndroidProperties = androidProperties
        };

        return _notification;
    }
    #endregion

    /// <summary>
    /// Turns music on by default and plays this object's AudioSource only when music is on. It
    /// waits 4 s and starts the fade, then 0.25 s later shows the background, main menu and game
    /// logic before clearing the fade.
    /// </summary>
    IEnumerator FadeMainMenu()
    {
        if (!PlayerPrefs.HasKey("music"))
            PlayerPrefs.SetInt("music", 1);

        if (PlayerPrefs.GetInt("music") == 1)
            GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(4);
        fade.GetComponent<Animator>().SetBool("Fade", true);
        yield return new WaitForSeconds(0.25f);
        backGround.SetActive(true);
        mainMenu.SetActive(true);
        gameLogic.gameObject.SetActive(true);
        fade.GetComponent<Animator>().SetBool("Fade", false);
        // Hiding the grandparent also deactivates this object, which ends the coroutine, so this
        // must stay the last step.
        transform.parent.parent.gameObject.SetActive(false);
    }
}
