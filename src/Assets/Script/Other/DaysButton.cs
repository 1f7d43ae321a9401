/*
 * A day tile in the daily-rewards screen. On release it blocks further input by disabling the
 * chest collider, its own collider and every 2D collider under its grandparent. It then plays a
 * sound and starts ActivateBanner. That coroutine gives the two collect buttons their RewardButton
 * quantities, opens the confirmation banner with its fade and grow animations, and picks diamond
 * or coin art by day. After 0.3 s it re-enables only the two buttons' circle colliders, so the
 * banner's buttons are the only tap targets. RewardButton then pays out and closes the banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class DaysButton : MonoBehaviour
{
    Vector3 originalSize;

    public int daysNumber;
    public int quantityGift;

    public GameObject confirmDailyRewardsBanner;

    public GameObject collectButton;
    public GameObject collectAdButton;

    public Sprite coinsImage, miniCoinImage;
    public Sprite diamondsImage, minidiamondImage;
    public Sprite adCoins, adDiamonds;

    public BoxCollider2D chestButton;

    public Animator fadeConfirmDailyReward;

    void Start()
    {
        originalSize = transform.localScale;
    }

    IEnumerator ActivateBanner()
    {
        // Quantities are written before the buttons become tappable, because RewardButton reads
        // its own quantity on release or after the ad. For example, quantityGift 50 gives the
        // plain button 50 and the ad button 100.
        collectButton.GetComponent<RewardButton>().quantity = quantityGift;
        collectAdButton.GetComponent<RewardButton>().quantity = quantityGift * 2;

        confirmDailyRewardsBanner.transform.parent.gameObject.SetActive(true);
        fadeConfirmDailyReward.SetBool("Fade", true);
        confirmDailyRewardsBanner.GetComponent<Animator>().SetBool("Grow", true);

        // A stored language value of 5 gets a slightly smaller size for the text in banner child
        // 5; every other value uses 0.435.
        if (PlayerPrefs.GetInt("language") == 5)
        {
            confirmDailyRewardsBanner.transform.GetChild(5).GetComponent<EasyFontTextMesh>().Size = .4F;
        }
        else
        {
            confirmDailyRewardsBanner.transform.GetChild(5).GetComponent<EasyFontTextMesh>().Size = .435F;
        }

        // Days 5 and 10 use diamond art. Every other day uses coin art.
        if (daysNumber == 5 || daysNumber == 10)
        {
            collectButton.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = diamondsImage;

            // The small currency icon (child 2) is moved per case. Diamonds sit at x -0.157 on
            // both buttons. Coins sit at -0.31 on the plain button and -0.48 on the ad button.
            collectButton.transform.GetChild(2).localPosition = new Vector3(-0.157F, -0.727F, 0F);

            collectButton.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = minidiamondImage;
            collectButton.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = quantityGift.ToString();

            collectAdButton.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = adDiamonds;

            collectAdButton.transform.GetChild(2).localPosition = new Vector3(-0.157F, -0.727F, 0F);

            collectAdButton.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = minidiamondImage;
            // Child 4 shows the amount; the ad button always shows double.
            collectAdButton.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = (quantityGift * 2).ToString();
        }
        else
        {
            collectButton.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = coinsImage;

            collectButton.transform.GetChild(2).localPosition = new Vector3(-0.31F, -0.727F, 0F);

            collectButton.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = miniCoinImage;
            collectButton.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = quantityGift.ToString();

            collectAdButton.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = adCoins;

            collectAdButton.transform.GetChild(2).localPosition = new Vector3(-0.48F, -0.727F, 0F);

            collectAdButton.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = miniCoinImage;
            collectAdButton.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = (quantityGift * 2).ToString();
        }

        // Both collect colliders are still off from earlier, so no tap can register during the
        // first 0.3 s of the banner opening.
        yield return new WaitForSeconds(.3F);
        collectButton.GetComponent<CircleCollider2D>().enabled = true;
        collectAdButton.GetComponent<CircleCollider2D>().enabled = true;
    }

    void OnMouseDown()
    {
        transform.localScale *= 0.8F;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        chestButton.enabled = false;
        GetComponent<BoxCollider2D>().enabled = false;

        // Disables every 2D collider below the grandparent, this tile's included, so no other day
        // or control responds while the banner is up. RewardButton.DeactivateBanner turns back on
        // only the banner's child 0, and child 2 when SpecialTreasure is 0.
        Collider2D[] colliders;
        colliders = transform.parent.parent.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c in colliders) c.enabled = false;

        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1F);

        StartCoroutine(ActivateBanner());
    }
}
