/*
 * Confirms the exchange on release. It starts the No button's CancelTransaction to close the
 * prompt, then converts currency if the balance allows. transactionNumber 1 trades 1000 coins for
 * 3 jewels; any other value trades 2 jewels for 500 coins. Each trade plays a particle burst and a
 * sound. With too little currency the prompt still closes and nothing is charged.
 */
using UnityEngine;

public class YesTransaction : MonoBehaviour
{
	private Vector3 originalSize;
	public int transactionNumber;

	// BUTTON SELECTION
	public GameObject storeBanner, storeButton, needGems, needCoins, noButton;

	void Start ()
	{
		originalSize = transform.localScale;
	}

	void OnMouseDown ()
	{
		transform.localScale = transform.localScale * .9f;
	}

	void OnMouseUp ()
	{
		transform.localScale = originalSize;

		// The coroutine is started on the NoTransaction component itself, so it runs under that
		// object rather than this one.
		noButton.GetComponent<NoTransaction>().StartCoroutine(noButton.GetComponent<NoTransaction>().CancelTransaction());

		CoinParticle.direct = false;

		// Example: 1250 coins become 250 coins and jewels rise by 3. With 999 coins nothing
		// happens.
		if (transactionNumber == 1)
		{
			// ASSET TO SHOP WITH GEMS
			if (EncryptedPlayerPrefs.GetInt("coin_currency_ID") >= 1000)
			{
				CoinParticle.particlePosition = needGems.transform.position;
				CoinParticle.CallNonStaticEmission(3,0);
				GetComponent<AudioFromAnim>().PlayAudioSFX(1,1);
				EncryptedPlayerPrefs.SetInt("coin_currency_ID",EncryptedPlayerPrefs.GetInt("coin_currency_ID")-1000);
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID",EncryptedPlayerPrefs.GetInt("jewel_currency_ID")+3);
			}
		}
		else
		{
			// ASSET TO SHOP WITH COINS
			if (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") >= 2)
			{
				// Example: 5 jewels become 3, and 200 coins become 700.
				CoinParticle.particlePosition = needCoins.transform.position;
				CoinParticle.CallNonStaticEmission(10,1);
				GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
				EncryptedPlayerPrefs.SetInt("jewel_currency_ID",EncryptedPlayerPrefs.GetInt("jewel_currency_ID")-2);
				EncryptedPlayerPrefs.SetInt("coin_currency_ID",EncryptedPlayerPrefs.GetInt("coin_currency_ID")+500);
			}
		}
	}
}
