/*
 * Shows a tappable envelope only while the device is online and a rewarded video ad is ready,
 * plays that ad on tap, and pays 100 coins when the viewer finishes it. OnEnable decides whether
 * the envelope shows, OnMouseUp checks readiness again before ShowRewardedAd, and the ad's result
 * comes back through HandleShowResult.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class EnvelopeButton : MonoBehaviour
{
    Vector3 originalSize;
    public CircleCollider2D settingsButton;

    void OnEnable()
    {
        originalSize = transform.localScale;
        // If either check fails, the whole parent object is hidden, so the envelope never appears
        // without an ad behind it.
        if (Application.internetReachability != NetworkReachability.NotReachable && Advertisement.IsReady("rewardedVideo"))
        {
            // The tap collider is switched on only while the settings button's collider is
            // enabled; otherwise the envelope shows but takes no taps.
            if (settingsButton.enabled)
            {
                GetComponent<BoxCollider2D>().enabled = true;
            }               
        }
        else
        {
            transform.parent.gameObject.SetActive(false);
        }
    }

    void DeactivateEnvelope()
    {
        transform.parent.gameObject.SetActive(false);
    }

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

                GetComponent<BoxCollider2D>().enabled = false;
                CoinParticle.particlePosition = transform.position;
                CoinParticle.direct = false;
                CoinParticle.CallNonStaticEmission(10, 1);
                GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);
                // Coins are read, raised by 100 and written back; for example, 250 becomes 350.
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 100);
                transform.parent.gameObject.SetActive(false);
                break;
            // Skipped and failed views only log, so no coins are paid and the envelope stays up.
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    void OnMouseDown()
    {
        transform.localScale *= 0.9f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.7f);

        if (Application.internetReachability != NetworkReachability.NotReachable && Advertisement.IsReady("rewardedVideo"))
        {
            ShowRewardedAd();
        }
    }
}
