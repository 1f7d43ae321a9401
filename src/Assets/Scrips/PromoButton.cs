/*
 * Shows one of four promo banners behind this button and changes which one on a saved timer, with
 * a countdown label. It also runs a once-a-second day, dusk and night climate cycle. OnEnable
 * fills in store prices, shows the banner named by the saved PromoNumber, reloads the saved change
 * date and starts CountDown with InvokeRepeating. Each tick may roll a new climate and queue the
 * weather banner. It then updates the countdown and, once the change date passes, picks a new
 * promo and restarts the timer. Tapping runs ActivateBanner, and resuming the app restarts the
 * timer.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Child 0 of this object holds the notification sprite and child 1 the countdown text. OnMouseDown
/// and OnMouseUp only fire if this object has a collider, and CountDown reads its CircleCollider2D.
/// </summary>
public class PromoButton : MonoBehaviour {

    private Vector3 originalSize; //starting size of the button


    // Variables
    [HideInInspector] //variables to check if the weather forecast banner has appeared
    public bool bannerEnter;
    /// <summary>
    /// Its ChangeComponents is called right after every climate change in CountDown.
    /// </summary>
    public ClimateLogic climateLogic;
    /// <summary>
    /// CountDown starts the weather banner coroutine on this component, not on the promo button.
    /// </summary>
    public WeatherButton weatherButton; //reference to the weatherButton script
    /// <summary>
    /// CountDown shows child 8 only when ActualClimate is 7, and hides child 1 before the weather
    /// banner plays.
    /// </summary>
    public GameObject weatherBanner; //reference to the banner main parent
    /// <summary>
    /// Asked to recheck the daily reward on every tick once Tutorial equals 9.
    /// </summary>
    public DailyRewardsButton dailyRewards; //reference to the dailyrewards script

    /// <summary>
    /// Children 1 to 4 are the four promo banners, indexed the same as PromoNumber. Its parent is
    /// hidden in OnEnable and shown again by ActivateBanner.
    /// </summary>
    public GameObject promosBanner; //reference to promos banner

    /// <summary>
    /// ActivateBanner gives all four localized text, but only this one gets a size tuned for
    /// languages 1 and 9.
    /// </summary>
    public EasyFontTextMesh QuantityText1; //promo text2
    public EasyFontTextMesh QuantityText2; //promo text3
    public EasyFontTextMesh QuantityText3; //promo text4
    public EasyFontTextMesh QuantityText4; //promo text5

    /// <summary>
    /// Switched off whenever the promo banner opens.
    /// </summary>
    public SpriteRenderer storePlusSprite; //notification sprite for store

    /// <summary>
    /// Its Fade bool is set to true as the banner opens.
    /// </summary>
    public Animator fadePromos; //reference to promo banner fader

    /// <summary>
    /// Kept in step with the ChangeDayPromo pref, which is written and parsed with the invariant
    /// culture so the date reads back the same on any device locale.
    /// </summary>
    public System.DateTime changeDay; //day that the promo banner will be changed
    private System.DateTime actualDate; //storage for the actual date
    /// <summary>
    /// Goes negative once the change date has passed; the swap in that same tick then sets a new
    /// target.
    /// </summary>
    private TimeSpan timeLeft; //time difference
    private String timeString; //timespan converted into string
    /// <summary>
    /// Rebuilt on each swap from 2, 3 and 4 only, so after the first rotation promo 1 is never
    /// picked again.
    /// </summary>
    private List<int> promoChoice; //range of promo to pick from

    /// <summary>
    /// Runs on every enable, not once, so the banner choice, notification and timer are restored
    /// from prefs each time the object comes back.
    /// </summary>
    private void OnEnable()
    {
        originalSize = transform.localScale; //original size of the button
        // Kept hidden until ActivateBanner turns it on, so the banner cannot show before the
        // button is tapped.
        promosBanner.transform.parent.gameObject.SetActive(false); //no active to avoid any error later


        EncryptedPlayerPrefs.Init(); //Init the encrypted

        //Promos Text
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // Prices are only written when online and the store controller exists; otherwise the
            // labels keep whatever text they already had.
            if (IAPManager.m_StoreController != null)
            {
                //Banner 1
                promosBanner.transform.GetChild(1).GetChild(7).GetComponent<EasyFontTextMesh>().Text =
                IAPManager.m_StoreController.products.WithID("promo1_id").metadata.localizedPriceString; //price for promo 1

                //Banner 2
                promosBanner.transform.GetChild(2).GetChild(5).GetComponent<EasyFontTextMesh>().Text =
                IAPManager.m_StoreController.products.WithID("pack2_id").metadata.localizedPriceString; //price for pack 2

                // Banners 2 to 4 each carry two prices: a pack price at child 5 and a promo price
                // at child 10.
                promosBanner.transform.GetChild(2).GetChild(10).GetComponent<EasyFontTextMesh>().Text =
                IAPManager.m_StoreController.products.WithID("promo2_id").metadata.localizedPriceString; //price for promo 2

                //Banner 3
                promosBanner.transform.GetChild(3).GetChild(5).GetComponent<EasyFontTextMesh>().Text =
                IAPManager.m_StoreController.products.WithID("pack3_id").metadata.localizedPriceString; //price for pack 3

                promosBanner.transform.GetChild(3).GetChild(10).GetComponent<EasyFontTextMesh>().Text =
                IAPManager.m_StoreController.products.WithID("promo3_id").metadata.localizedPriceString; //price for promo 3

                //Banner 4
                promosBanner.transform.GetChild(4).GetChild(5).GetComponent<EasyFontTextMesh>().Text =
                IAPManager.m_StoreController.products.WithID("pack7_id").metadata.localizedPriceString; //price for pack 7

                promosBanner.transform.GetChild(4).GetChild(10).GetComponent<EasyFontTextMesh>().Text =
                IAPManager.m_StoreController.products.WithID("promo4_id").metadata.localizedPriceString; //price for promo 4
            }
        }

        // A missing PromoNumber key marks the first launch: promo 1 is shown and the first
        // rotation is scheduled three days out.
        if(!EncryptedPlayerPrefs.HasKey("PromoNumber"))//start of the game
        {
            EncryptedPlayerPrefs.SetInt("PromoNumber", 0); //number that will be used to picj the promo at random
            EncryptedPlayerPrefs.SetInt("PromoNotif", 1); //first time play game activate notification for promo

            // Only this first wait is three days; later rotations use 24 hours. For example, a
            // first launch at 10:00 on day 1 rotates at 10:00 on day 4.
            changeDay = System.DateTime.Now.AddDays(3); //change on Date every 3 day at start of game
            EncryptedPlayerPrefs.SetString("ChangeDayPromo", changeDay.ToString(CultureInfo.InvariantCulture)); //save day where promo will be changed

            //promo banner only player 1 offer
            promosBanner.transform.GetChild(1).gameObject.SetActive(true);
            promosBanner.transform.GetChild(2).gameObject.SetActive(false);
            promosBanner.transform.GetChild(3).gameObject.SetActive(false);
            promosBanner.transform.GetChild(4).gameObject.SetActive(false);
        }

        else if(EncryptedPlayerPrefs.GetInt("PromoNumber") == 0) //if ever the promotion banner dont appear, it will be set to show the first promo
        {
            //promo banner only player 1 offer
            promosBanner.transform.GetChild(1).gameObject.SetActive(true);
            promosBanner.transform.GetChild(2).gameObject.SetActive(false);
            promosBanner.transform.GetChild(3).gameObject.SetActive(false);
            promosBanner.transform.GetChild(4).gameObject.SetActive(false);
        }

        else //check the other player sale
        {
            // PromoNumber 1 to 4 selects the child with the same index; a value outside 1 to 4
            // leaves every banner hidden.
            for(int i = 1; i < 5; i++)
            {
                if(i == EncryptedPlayerPrefs.GetInt("PromoNumber"))
                {
                    //activate correct promo banner after check the number where you store it
                    promosBanner.transform.GetChild(i).gameObject.SetActive(true);
                }

                else
                {
                    //deactivate all the others
                    promosBanner.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        //activate notification sprite by flow the prefs value
        if (EncryptedPlayerPrefs.GetInt("PromoNotif") == 1)
        {
            // PromoNotif stays 1 until the player taps the button (OnMouseUp sets 0), and goes
            // back to 1 on every promo swap.
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        }

        else
        {
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        }

        // Seeded once so the DaysLogged counter in CountDown has a date to compare against.
        if (!EncryptedPlayerPrefs.HasKey("LastDayLogged"))
        {
            EncryptedPlayerPrefs.SetString("LastDayLogged", System.DateTime.Now.Date.ToString());
        }

        actualDate = System.DateTime.Now; //actual time at the start of the game
        // Reloaded from prefs because both the first-launch branch and CountDown write it, parsed
        // with the same invariant culture it was saved with.
        changeDay = System.DateTime.Parse(EncryptedPlayerPrefs.GetString("ChangeDayPromo"), CultureInfo.InvariantCulture); //time for the change promo
        // Cancelling first keeps a repeated enable from stacking a second one-second CountDown
        // loop.
        CancelInvoke("CountDown"); //cancel countdown
        // A zero delay makes the first tick run right away, so the label and climate are current
        // without waiting a second.
        InvokeRepeating("CountDown", 0.0f, 1.0f); //start countdown
    }

    /// <summary>
    /// Runs once a second. The climate part runs only while the parent is active and ActualClimate
    /// is not 8; the countdown text and promo swap run on every tick regardless.
    /// </summary>
    void CountDown()
    {
        string hour;
        DateTime timeHour = DateTime.Now;
        // HHmm turns the clock into a 24-hour number, so 19:05 becomes 1905 and 05:59 becomes 559,
        // and time ranges compare as plain integers.
        hour = timeHour.ToString("HHmm");
        if (transform.parent.gameObject.activeSelf == true)
        {
            if (EncryptedPlayerPrefs.GetInt("ActualClimate") != 8)
            {
                // DayNight holds the phase: 0 after a day roll, 1 after a night roll, 2 after
                // dusk. A phase switches only when the clock leaves its hours, so each switch
                // fires once. A phase re-rolls its own climate only after the EndTime date is
                // reached.
                if (EncryptedPlayerPrefs.GetInt("DayNight") == 0)
                {
                    //test night
                    if (int.Parse(hour) >= 1900 || int.Parse(hour) <= 559)
                    {
                        // Night roll from the day phase fires as soon as the clock is between
                        // 19:00 and 05:59, with no EndTime check. Random.Range on ints excludes
                        // the top, so values run from 0 to 100: 0 to 55 picks 2, 57 to 85 picks 4,
                        // and the rest picks 6.
                        int probability = UnityEngine.Random.Range(0, 101);
                        List<int> possiblePick = new List<int>();
                        possiblePick.Add(2);
                        possiblePick.Add(4);
                        possiblePick.Add(6);
                        if (probability <= 55)
                        {
                            probability = possiblePick[0];
                        }

                        else if (probability > 56 && probability <= 85)
                        {
                            probability = possiblePick[1];
                        }

                        else
                        {
                            probability = possiblePick[2];
                        }

                        // Every climate change writes the same set: the new phase, the new
                        // climate, EndTime one day ahead, and the five DailyFishes keys cleared.
                        // Then bannerEnter is raised and DailyFish and ChangeComponents are
                        // called.
                        EncryptedPlayerPrefs.SetInt("DayNight", 1);
                        EncryptedPlayerPrefs.SetInt("ActualClimate", probability);
                        // EndTime goes to plain PlayerPrefs, unlike the encrypted keys, and the
                        // re-roll checks below read it back from there.
                        PlayerPrefs.SetString("EndTime", DateTime.Now.AddDays(1.0f).ToString());
                        for (int i = 0; i < 5; i++)
                        {
                            EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
                        }

                        // Raised here and consumed below only when the weather banner can show, so
                        // a change that happens earlier stays pending across ticks.
                        bannerEnter = true;
                        GameLogic.Instance.DailyFish();
                        climateLogic.ChangeComponents();
                    }

                    //test Dusk
                    else if (int.Parse(hour) >= 1700 && int.Parse(hour) < 1900 && EncryptedPlayerPrefs.GetInt("DaysLogged") > 1)
                    {
                        // Dusk needs DaysLogged above 1, so on the first logged day the day phase
                        // runs on until night begins at 19:00.
                        EncryptedPlayerPrefs.SetInt("DayNight", 2);
                        EncryptedPlayerPrefs.SetInt("ActualClimate", 7);
                        PlayerPrefs.SetString("EndTime", DateTime.Now.AddDays(1.0f).ToString());
                        for (int i = 0; i < 5; i++)
                        {
                            EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
                        }

                        bannerEnter = true;
                        GameLogic.Instance.DailyFish();
                        climateLogic.ChangeComponents();
                    }

                    else if (DateTime.Now.Date >= DateTime.Parse(PlayerPrefs.GetString("EndTime")).Date && ((int.Parse(hour) >= 600 && int.Parse(hour) < 1900 && EncryptedPlayerPrefs.GetInt("DaysLogged") == 1) || (int.Parse(hour) >= 600 && int.Parse(hour) < 1700 && EncryptedPlayerPrefs.GetInt("DaysLogged") > 1)))
                    {
                        // Day re-roll while already in the day phase, once today reaches the
                        // EndTime date. Its upper hour bound matches where dusk or night takes
                        // over for the current DaysLogged: 18:30 qualifies when DaysLogged is 1
                        // but not when it is 3.
                        int probability = UnityEngine.Random.Range(0, 101);
                        List<int> possiblePick = new List<int>();
                        possiblePick.Add(1);
                        possiblePick.Add(3);
                        possiblePick.Add(5);
                        if (probability <= 55)
                        {
                            probability = possiblePick[0];
                        }

                        else if (probability > 56 && probability <= 85)
                        {
                            probability = possiblePick[1];
                        }

                        else
                        {
                            probability = possiblePick[2];
                        }
                        EncryptedPlayerPrefs.SetInt("DayNight", 0);
                        EncryptedPlayerPrefs.SetInt("ActualClimate", probability);
                        PlayerPrefs.SetString("EndTime", DateTime.Now.AddDays(1.0f).ToString());
                        for (int i = 0; i < 5; i++)
                        {
                            EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
                        }

                        bannerEnter = true;
                        GameLogic.Instance.DailyFish();
                        climateLogic.ChangeComponents();
                    }
                }

                else if (EncryptedPlayerPrefs.GetInt("DayNight") == 1)
                {
                    //test Day
                    if (int.Parse(hour) >= 600 && int.Parse(hour) <= 1659)
                    {
                        // Morning switch from night: any time from 06:00 to 16:59 rolls a day
                        // climate of 1, 3 or 5, using the same 0–55, 57–85 and rest split.
                        int probability = UnityEngine.Random.Range(0, 101);
                        List<int> possiblePick = new List<int>();
                        possiblePick.Add(1);
                        possiblePick.Add(3);
                        possiblePick.Add(5);
                        if (probability <= 55)
                        {
                            probability = possiblePick[0];
                        }

                        else if (probability > 56 && probability <= 85)
                        {
                            probability = possiblePick[1];
                        }

                        else
                        {
                            probability = possiblePick[2];
                        }

                        EncryptedPlayerPrefs.SetInt("DayNight", 0);
                        EncryptedPlayerPrefs.SetInt("ActualClimate", probability);
                        PlayerPrefs.SetString("EndTime", DateTime.Now.AddDays(1.0f).ToString());
                        for (int i = 0; i < 5; i++)
                        {
                            EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
                        }

                        bannerEnter = true;
                        GameLogic.Instance.DailyFish();
                        climateLogic.ChangeComponents();
                    }
                    //test Dusk
                    else if (int.Parse(hour) >= 1700 && int.Parse(hour) < 1900 && EncryptedPlayerPrefs.GetInt("DaysLogged") > 1)
                    {
                        // When DaysLogged is above 1 and the clock is between 17:00 and 18:59, the
                        // night phase goes straight to dusk without a day roll.
                        EncryptedPlayerPrefs.SetInt("DayNight", 2);
                        EncryptedPlayerPrefs.SetInt("ActualClimate", 7);
                        PlayerPrefs.SetString("EndTime", DateTime.Now.AddDays(1.0f).ToString());
                        for (int i = 0; i < 5; i++)
                        {
                            EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
                        }

                        bannerEnter = true;
                        GameLogic.Instance.DailyFish();
                        climateLogic.ChangeComponents();
                    }

                    //Test Night once the day has passed the end time
                    else if (DateTime.Now.Date > DateTime.Parse(PlayerPrefs.GetString("EndTime")).Date && (int.Parse(hour) >= 1900 || int.Parse(hour) < 600))
                    {
                        // Night re-roll needs today's date strictly after the EndTime date. A roll
                        // at 20:00 on day 1 sets EndTime to day 2, so the next night re-roll comes
                        // no sooner than 00:00 on day 3, and only if no day switch happened in
                        // between.
                        int probability = UnityEngine.Random.Range(0, 101);
                        List<int> possiblePick = new List<int>();
                        possiblePick.Add(2);
                        possiblePick.Add(4);
                        possiblePick.Add(6);
                        if (probability <= 55)
                        {
                            probability = possiblePick[0];
                        }

                        else if (probability > 56 && probability <= 85)
                        {
                            probability = possiblePick[1];
                        }

                        else
                        {
                            probability = possiblePick[2];
                        }
                        EncryptedPlayerPrefs.SetInt("DayNight", 1);
                        EncryptedPlayerPrefs.SetInt("ActualClimate", probability);
                        PlayerPrefs.SetString("EndTime", DateTime.Now.AddDays(1.0f).ToString());
                        for (int i = 0; i < 5; i++)
                        {
                            EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
                        }

                        bannerEnter = true;
                        GameLogic.Instance.DailyFish();
                        climateLogic.ChangeComponents();
                    }
                }

                else
                {
                    //test Night
                    if (int.Parse(hour) >= 1900 || int.Parse(hour) <= 559)
                    {
                        // From dusk, or any other phase value, the clock alone decides: night
                        // hours roll 2, 4 or 6, and 06:00 to 16:59 rolls 1, 3 or 5, with no
                        // EndTime check.
                        int probability = UnityEngine.Random.Range(0, 101);
                        List<int> possiblePick = new List<int>();
                        possiblePick.Add(2);
                        possiblePick.Add(4);
                        possiblePick.Add(6);
                        if (probability <= 55)
                        {
                            probability = possiblePick[0];
                        }

                        else if (probability > 56 && probability <= 85)
                        {
                            probability = possiblePick[1];
                        }

                        else
                        {
                            probability = possiblePick[2];
                        }
                        EncryptedPlayerPrefs.SetInt("DayNight", 1);
                        EncryptedPlayerPrefs.SetInt("ActualClimate", probability);
                        PlayerPrefs.SetString("EndTime", DateTime.Now.AddDays(1.0f).ToString());
                        for (int i = 0; i < 5; i++)
                        {
                            EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
                        }
                        bannerEnter = true;
                        GameLogic.Instance.DailyFish();
                        climateLogic.ChangeComponents();
                    }
                    //test Day
                    else if (int.Parse(hour) >= 600 && int.Parse(hour) <= 1659)
                    {
                        int probability = UnityEngine.Random.Range(0, 101);
                        List<int> possiblePick = new List<int>();
                        possiblePick.Add(1);
                        possiblePick.Add(3);
                        possiblePick.Add(5);
                        if (probability <= 55)
                        {
                            probability = possiblePick[0];
                        }

                        else if (probability > 56 && probability <= 85)
                        {
                            probability = possiblePick[1];
                        }

                        else
                        {
                            probability = possiblePick[2];
                        }
                        EncryptedPlayerPrefs.SetInt("DayNight", 0);
                        EncryptedPlayerPrefs.SetInt("ActualClimate", probability);
                        PlayerPrefs.SetString("EndTime", DateTime.Now.AddDays(1.0f).ToString());
                        for (int i = 0; i < 5; i++)
                        {
                            EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
                        }
                        bannerEnter = true;
                        GameLogic.Instance.DailyFish();
                        climateLogic.ChangeComponents();
                    }

                    //Test Dusk once the end time day is reached
                    else if (DateTime.Now.Date >= DateTime.Parse(PlayerPrefs.GetString("EndTime")).Date && int.Parse(hour) >= 1700 && int.Parse(hour) < 1900)
                    {
                        // Dusk re-roll sets climate 7 again. It fires between 17:00 and 18:59 once
                        // today reaches the EndTime date, with no DaysLogged check in this branch.
                        EncryptedPlayerPrefs.SetInt("DayNight", 2);
                        EncryptedPlayerPrefs.SetInt("ActualClimate", 7);
                        PlayerPrefs.SetString("EndTime", DateTime.Now.AddDays(1.0f).ToString());
                        for (int i = 0; i < 5; i++)
                        {
                            EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
                        }

                        bannerEnter = true;
                        GameLogic.Instance.DailyFish();
                        climateLogic.ChangeComponents();
                    }
                }

                // The weather banner waits for Tutorial 9 and for this button's collider to be on
                // (ActivateBanner can switch it off while the promo is open). Until then
                // bannerEnter stays true and the banner shows on a later tick.
                if (bannerEnter == true && EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && GetComponent<CircleCollider2D>().enabled == true)
                {
                    //check if there is night
                    if (EncryptedPlayerPrefs.GetInt("ActualClimate") != 7)
                    {
                        //deactivate dusk sprite
                        weatherBanner.transform.GetChild(8).gameObject.SetActive(false);
                    }

                    else
                    {
                        //activate dusk sprite
                        weatherBanner.transform.GetChild(8).gameObject.SetActive(true);
                    }
                    //deactivate back to default
                    weatherBanner.transform.GetChild(1).gameObject.SetActive(false);


                    //start banner
                    weatherButton.StartCoroutine(weatherButton.ActivateBanner());
                    // Cleared only after the banner starts, so several climate changes before it
                    // can show still produce one banner.
                    bannerEnter = false;

                }

                if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                {
                    dailyRewards.ButtonChecker(); //check daily reward activation 
                }

                //count how many days the game was launched
                if (DateTime.Now.Date > DateTime.Parse(EncryptedPlayerPrefs.GetString("LastDayLogged")).Date)
                {
                    // Counts distinct calendar days on which this code ran, not days elapsed:
                    // after a week away it still goes up by only one.
                    EncryptedPlayerPrefs.SetInt("DaysLogged", EncryptedPlayerPrefs.GetInt("DaysLogged") + 1);
                    EncryptedPlayerPrefs.SetString("LastDayLogged", System.DateTime.Now.Date.ToString());
                }
            }

        }
        actualDate = System.DateTime.Now; //update time
        // Time left until the saved change date. For example, a change at 18:00 with the clock at
        // 15:20:10 gives 2h 39m 50s.
        timeLeft = changeDay - actualDate; //check the difference of time

        //check the remaning days and put correct text
        if ((int)timeLeft.TotalHours == 0)
        {
            // Under an hour the label shows minutes and seconds, so 45m 7s left gives 45m:07s. The
            // int cast truncates, so 59m 59s still counts as 0 hours.
            timeString = timeLeft.Minutes.ToString("D2") + "m:" + timeLeft.Seconds.ToString("D2") + "s";
        }

        else
        {
            // Otherwise it shows whole hours and minutes, so 26h 5m left gives 26h: 05m. Hours are
            // not folded into days, so the first three-day wait starts near 72h.
            timeString = ((int)timeLeft.TotalHours).ToString("D2") + "h" + ": " + timeLeft.Minutes.ToString("D2") + "m";
        }
        
        transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = timeString; //assign text to the textmesh

        //allow next promo to be activated and reset counter
        if (actualDate >= changeDay)
        {
            // Stops the countdown while the swap runs; it is restarted below with a fresh 24-hour
            // target.
            CancelInvoke();
            if (EncryptedPlayerPrefs.GetInt("PromoNumber") == 0)
            {
                //Not all possibility have to be equal so you do not have the contrary of logic
                promoChoice = new List<int> { 2, 3, 4 };
            }

            else
            {
                {
                    // Removing the current promo forces a different banner. For promo 1, which is
                    // not in the list, nothing is removed and all three choices stay possible.
                    promoChoice = new List<int> { 2, 3, 4 };
                    promoChoice.Remove(EncryptedPlayerPrefs.GetInt("PromoNumber"));
                }//all possibility excepted current promo
            }
            // The int overload of Random.Range excludes its upper bound, so with two choices left
            // the index is 0 or 1.
            int choosePromo = UnityEngine.Random.Range(0, promoChoice.Count); //pick a promo
            EncryptedPlayerPrefs.SetInt("PromoNotif", 1);
            EncryptedPlayerPrefs.SetInt("PromoNumber", promoChoice[choosePromo]); //assign new promo number promo number

            for(int i = 1; i < 5; i++)
            {
                if(i == EncryptedPlayerPrefs.GetInt("PromoNumber"))
                {
                    //activate corresponding banner
                    promosBanner.transform.GetChild(i).gameObject.SetActive(true); //activate new promo
                }

                else
                {
                    //deactivate all else
                    promosBanner.transform.GetChild(i).gameObject.SetActive(false); //deactivate old promo
                }
            }

            // PromoNotif was set to 1 just above, so this path shows the notification sprite for
            // the new promo.
            if(EncryptedPlayerPrefs.GetInt("PromoNotif") == 1)
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true; //notification appear again new promo
            }

            else
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false; //notification hidden
            }

            actualDate = System.DateTime.Now; //update actual date
            // Each rotation after the first waits 24 hours from the tick that fired it. If the app
            // was closed past the old date, the schedule shifts to whenever it next runs.
            changeDay = actualDate.AddHours(24); //add hours to wait
            EncryptedPlayerPrefs.SetString("ChangeDayPromo", changeDay.ToString(CultureInfo.InvariantCulture));
            CancelInvoke("CountDown");
            InvokeRepeating("CountDown", 0.0f, 1.0f); //new wait for next promo bcs for the moment it will always choose a new promotion
            
        }
    }

    /// <summary>
    /// Opens the promo banner. It switches off input on the button's siblings, localizes the
    /// quantity texts, shows and animates the banner, and after 0.3 seconds switches the colliders
    /// inside promosBanner back on.
    /// </summary>
    public IEnumerator ActivateBanner()
    {
        // Covers every active collider under this button's parent, this button's own collider
        // included, so the menu cannot be tapped while the banner grows.
        foreach (Collider2D Button in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            Button.enabled = false; //disable clic on tout les boutons
        }

        storePlusSprite.enabled = false; //desactive sprite notif next

        //adapt quantity text size to the language
        if (PlayerPrefs.GetInt("language") == 1)
        {
            // Only languages 1 and 9 get a smaller QuantityText1 size; every other language uses
            // 0.417.
            QuantityText1.Size = 0.37f;
        }

        else if (PlayerPrefs.GetInt("language") == 9)
        {
            QuantityText1.Size = 0.36f;
        }

        else
        {
            QuantityText1.Size = 0.417f;
        }

        QuantityText1.Text = LocalizationText.GetText("QuantityText1");
        QuantityText2.Text = LocalizationText.GetText("QuantityText2");
        QuantityText3.Text = LocalizationText.GetText("QuantityText3");
        QuantityText4.Text = LocalizationText.GetText("QuantityText4");

        // Undoes the hide done in OnEnable.
        promosBanner.transform.parent.gameObject.SetActive(true); //Activation de l'offre

        fadePromos.SetBool("Fade", true);

        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1.0f);//play audio
        promosBanner.GetComponent<Animator>().SetBool("Grow", true); //anim montée shop

        yield return new WaitForSeconds(0.3f);
        // Only colliders inside promosBanner are switched back on here; the ones switched off at
        // the start stay off.
        foreach (Collider2D Button in promosBanner.GetComponentsInChildren<Collider2D>())
        {
            Button.enabled = true; //enable clic sur les boutons du shop
        }
    }

    private void OnMouseDown() //on mouse hold
    {
        transform.localScale *= 0.9f; //animate to simulate a simple click
    }

    private void OnMouseUp() //on mouse up
    {
        // Resets to the size saved in OnEnable rather than dividing by 0.9, so no rounding error
        // builds up across taps.
        transform.localScale = originalSize;
        // Clearing PromoNotif keeps the notification hidden on later enables until the next promo
        // swap sets it back to 1.
        EncryptedPlayerPrefs.SetInt("PromoNotif", 0);
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false; //desactive notification
        StartCoroutine(ActivateBanner()); //calling coroutinee
    }

    /// <summary>
    /// Unity calls this with false when the app resumes. The saved change date is reloaded and the
    /// loop restarted, so the label and any swap that came due catch up on the first tick.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus == false)
        {
            actualDate = System.DateTime.Now; //actual time at the start of the game
            changeDay = System.DateTime.Parse(EncryptedPlayerPrefs.GetString("ChangeDayPromo"), CultureInfo.InvariantCulture); //time for the change promo
            CancelInvoke("CountDown"); //cancel countdown
            InvokeRepeating("CountDown", 0.0f, 1.0f); //start countdown
        }
    }
}
