/*
 * Special treasure chest. On release it disables its collider, plays the DissChest animation and
 * bursts 30 particles from child 0. It grants coins and jewels according to GiftSpecialTreasure,
 * then deletes the three treasure keys. Finally it stops DailyRewardsButton's coroutines and has
 * it rerun SpecialTreasureLogic.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class TreasureButton : MonoBehaviour
{
    Vector3 originalSize;

    public GameObject dailyRewardsButton;

    void Start()
    {
        originalSize = transform.localScale;
    }

    /// <summary>
    /// Clears DissChest so the chest animation can be triggered again.
    /// </summary>
    void DeactivateAnimator()
    {
        GetComponent<Animator>().SetBool("DissChest", false);
    }

    void OnMouseDown()
    {
        // The Animator is off while pressed and re-enabled on release before DissChest is set.
        GetComponent<Animator>().enabled = false;
        transform.localScale *= 0.8F;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().SetBool("DissChest", true);

        CoinParticle.particlePosition = transform.GetChild(0).position;
        // Position and direct are static settings read by the emission call that follows, so they
        // are set first.
        CoinParticle.direct = false;
        CoinParticle.CallNonStaticEmission(30, 2);

        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);

        // 3 gives 200 coins and 3 jewels, 5 gives 300 and 4, 7 gives 500 and 5. Any other value
        // grants nothing, though the keys below are still deleted.
        switch (EncryptedPlayerPrefs.GetInt("GiftSpecialTreasure"))
        {
            case 3:
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 200);
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 3);
                break;
            case 5:
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 300);
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 4);
                break;
            case 7:
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 500);
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 5);
                break;
        }

        // The keys are removed only after the gift value has been read above.
        EncryptedPlayerPrefs.DeleteKey("SpecialTreasure");
        EncryptedPlayerPrefs.DeleteKey("FirstDayTreasure");
        EncryptedPlayerPrefs.DeleteKey("GiftSpecialTreasure");

        // Running coroutines are stopped first, then SpecialTreasureLogic runs again with the keys
        // already cleared.
        dailyRewardsButton.GetComponent<DailyRewardsButton>().StopAllCoroutines();

        dailyRewardsButton.GetComponent<DailyRewardsButton>().SpecialTreasureLogic();


    }
}
