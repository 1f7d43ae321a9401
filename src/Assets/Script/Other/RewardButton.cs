/*
 * Collect button on the daily-reward confirmation banner, working in one of two modes. With
 * choiceReward 1 it pays quantity on release. Otherwise it shows a Unity Ads rewarded video and
 * pays in HandleShowResult once the ad finishes. A payout adds either jewels or coins depending on
 * quantity, plays a matching particle burst and sound, and raises DailyRewards, capped at 10.
 * DeactivateBanner then calls DailyRewardsButton.DaysLogic, reverses the fade and grow animations,
 * and after 0.3 s re-enables the daily banner's colliders and hides the banner. DaysButton sets
 * quantity and enables this button's collider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class RewardButton : MonoBehaviour
{
    Vector3 originalSize;

    /// <summary>
    /// 1 pays directly. Any other value takes the ad path in OnMouseUp, but only 2 gets the
    /// language sizing and availability tinting.
    /// </summary>
    public int choiceReward;

    public int quantity;

    public GameObject dailyRewardsButton;

    public GameObject dailyRewardsBanner;

    /// <summary>
    /// pixelPerfect shows the ad button as usable; blackWhite greys it out when no network is
    /// reachable or no rewarded ad is ready.
    /// </summary>
    public Material pixelPerfect;
    public Material blackWhite;

    public Animator fadeConfirmDailyRewards;

    /// <summary>
    /// Runs each time the banner is activated. This restyles the ad button's label for the stored
    /// language and tints it by current ad availability.
    /// </summary>
    private void OnEnable()
    {
        if (choiceReward == 2)
        {
            if (PlayerPrefs.GetInt("language") == 5)
            {
                transform.GetChild(3).GetChild(0).GetComponent<EasyFontTextMesh>().Size = .3F;
            }
            else if (PlayerPrefs.GetInt("language") == 7)
            {
                transform.GetChild(3).GetChild(0).GetComponent<EasyFontTextMesh>().Size = .25F;
            }
            else if (PlayerPrefs.GetInt("language") == 8)
            {
                transform.GetChild(3).GetChild(0).GetComponent<EasyFontTextMesh>().Size = .27F;
            }
            else if (PlayerPrefs.GetInt("language") == 9)
            {
                transform.GetChild(3).GetChild(0).GetComponent<EasyFontTextMesh>().Size = .24F;
            }
            else if (PlayerPrefs.GetInt("language") == 10)
            {
                transform.GetChild(3).GetChild(0).GetComponent<EasyFontTextMesh>().Size = .3F;
            }
            else
            {
                transform.GetChild(3).GetChild(0).GetComponent<EasyFontTextMesh>().Size = .35F;
            }

            if (Application.internetReachability != NetworkReachability.NotReachable && Advertisement.IsReady("rewardedVideo"))
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                transform.GetChild(1).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                transform.GetChild(3).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
            }
            else
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial = this.blackWhite;
                transform.GetChild(1).GetComponent<SpriteRenderer>().sharedMaterial = this.blackWhite;
                transform.GetChild(3).GetComponent<SpriteRenderer>().sharedMaterial = this.blackWhite;
            }
        }
    }

    void Start()
    {
        originalSize = transform.localScale;
    }

    /// <summary>
    /// The reward is not granted here; Unity Ads reports the outcome later through
    /// HandleShowResult.
    /// </summary>
    public void ShowRewardedAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        Advertisement.Show("rewardedVideo", options);
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // The ad path puts amounts below 11 into jewels: 10 gives jewels, 40 gives coins.
                // The direct path in OnMouseUp uses below 10 instead.
                if (quantity < 11)
                {
                    CoinParticle.CallNonStaticEmission(quantity, 0);
                    GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1F);
                    EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + quantity);
                }
                else
                {
                    // The coin burst is always 20 particles of kind 1, whatever the amount.
                    CoinParticle.CallNonStaticEmission(20, 1);
                    GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1F);
                    EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + quantity);
                }

                // The counter stops at 10; at 10 it is left unchanged.
                if (EncryptedPlayerPrefs.GetInt("DailyRewards") < 10)
                {
                    EncryptedPlayerPrefs.SetInt("DailyRewards", EncryptedPlayerPrefs.GetInt("DailyRewards") + 1);
                }

                StartCoroutine(DeactivateBanner());
                break;
            // No reward on skip or failure. The two buttons' colliders, turned off before the ad,
            // are turned back on so the player can choose again from the still-open banner.
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                transform.parent.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
                transform.parent.GetChild(1).GetComponent<CircleCollider2D>().enabled = true;
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                transform.parent.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
                transform.parent.GetChild(1).GetComponent<CircleCollider2D>().enabled = true;
                break;
        }
    }

    /// <summary>
    /// Hides the banner and restores the daily screen after a payout.
    /// </summary>
    IEnumerator DeactivateBanner()
    {
        dailyRewardsButton.GetComponent<DailyRewardsButton>().DaysLogic();
        fadeConfirmDailyRewards.SetBool("Fade", false);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSeconds(.3F);
        // The chest collider (banner child 2) comes back only when SpecialTreasure is 0. Child 0
        // is always re-enabled.
        if (EncryptedPlayerPrefs.GetInt("SpecialTreasure") == 0)
        {
            dailyRewardsBanner.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
        }
        dailyRewardsBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
        // Deactivates the banner's container, so OnEnable runs again the next time it is opened.
        transform.parent.parent.gameObject.SetActive(false);

    }

    void OnMouseDown()
    {
        transform.localScale *= 0.8F;

        // Re-checks ad availability on press so the tint is current before the release decides
        // what to do.
        if(choiceReward == 2)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable && Advertisement.IsReady("rewardedVideo"))
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                transform.GetChild(1).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
                transform.GetChild(3).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
            }
            else
            {
                transform.GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial = this.blackWhite;
                transform.GetChild(1).GetComponent<SpriteRenderer>().sharedMaterial = this.blackWhite;
                transform.GetChild(3).GetComponent<SpriteRenderer>().sharedMaterial = this.blackWhite;
            }
        }
        
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        // The particle origin must be set before any CallNonStaticEmission call below.
        CoinParticle.particlePosition = transform.GetChild(0).position;

        if (choiceReward == 1)
        {
            // Direct path: below 10 goes to jewels, for example 5; 10 or more goes to coins.
            if (quantity < 10)
            {
                CoinParticle.CallNonStaticEmission(quantity, 0);
                GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1F);
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + quantity);
            }
            else
            {
                CoinParticle.CallNonStaticEmission(20, 1);
                GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1F);
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + quantity);
            }

            if (EncryptedPlayerPrefs.GetInt("DailyRewards") < 10)
            {
                EncryptedPlayerPrefs.SetInt("DailyRewards", EncryptedPlayerPrefs.GetInt("DailyRewards") + 1);
            }

            StartCoroutine(DeactivateBanner());

            // Both buttons are disabled right after paying, so another tap during the 0.3 s close
            // cannot pay twice.
            transform.parent.GetChild(0).GetComponent<CircleCollider2D>().enabled = false;
            transform.parent.GetChild(1).GetComponent<CircleCollider2D>().enabled = false;
        }
        else
        {
            if(Application.internetReachability != NetworkReachability.NotReachable && Advertisement.IsReady("rewardedVideo"))
            {
                // Colliders go off before the ad starts so it cannot be requested twice.
                // HandleShowResult turns them back on only on skip or failure.
                transform.parent.GetChild(0).GetComponent<CircleCollider2D>().enabled = false;
                transform.parent.GetChild(1).GetComponent<CircleCollider2D>().enabled = false;
                ShowRewardedAd();
            }
            else
            {
                // Without an ad the button just greys out and stays enabled; nothing is paid.
                transform.GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial = this.blackWhite;
                transform.GetChild(1).GetComponent<SpriteRenderer>().sharedMaterial = this.blackWhite;
                transform.GetChild(3).GetComponent<SpriteRenderer>().sharedMaterial = this.blackWhite;
            }
        }
        
    }
    
}
