/*
 * Shrinks while pressed; on release it restores its size, starts the store animation, emits coin
 * particles here and adds 10 saved coins.
 */
using UnityEngine;

public class GiveCoins : MonoBehaviour
{
    Vector3 originalSize;

    public Animator storeCount;

    // Start is called before the first frame update
    void Start()
    {
        // Saved once so release restores the exact scale rather than undoing the 0.8 shrink.
        originalSize = this.transform.localScale;
    }

    private void OnMouseDown()
    {
        this.transform.localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        this.transform.localScale = originalSize;
        storeCount.SetBool("Enter", true);
        CoinParticle.particlePosition = this.transform.position;
        CoinParticle.direct = false;
        CoinParticle.CallNonStaticEmission(10, 1);
        EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 10);
    }
}
