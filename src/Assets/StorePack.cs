using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Runs one store tile chosen by packSelected (1 to 8). On enable it prepares the tile. Pack 1 is a
/// rewarded-video offer: it is coloured when online with an ad ready, and greyed with children 1
/// and 2 hidden otherwise. Packs 2 to 8 write the store's localized price into child 6's text.
/// Packs 3, 4 and 8 switch to a promo product and show children 7 and 8 when PromoNumber matches. A
/// press shrinks the tile to 90 %. Release restores the size and runs PackLogic, which shows the ad
/// or asks IAPManager to buy. A finished ad grants 150 coins and 5 VIPMember.
/// </summary>
public class StorePack : MonoBehaviour
{
	/// <summary>
	/// Captured once in Start; OnMouseUp writes it back, so the 0.9 shrink never accumulates across
	/// presses.
	/// </summary>
	private Vector3 originalSize;

	/// <summary>
	/// Selects both the OnEnable display branch and the PackLogic action. A value outside 1 to 8
	/// matches no case, so the tile neither updates nor acts.
	/// </summary>
	public int packSelected;

	public GameObject storeButton;

	/// <summary>
	/// pixelPerfect is the normal look; blackWhite is swapped in to show that the ad pack can't be
	/// used now.
	/// </summary>
	public Material pixelPerfect, blackWhite;

	/// <summary>
	/// Runs every time the object becomes active, so ad availability and prices are re-read on each
	/// activation, not just once.
	/// </summary>
	private void OnEnable()
	{
		switch (packSelected)
		{
			case 1:
				// Language index 9 gets a slightly smaller label on child 4 (.25 instead of .27).
				if (PlayerPrefs.GetInt("language") == 9) transform.GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().Size = .25f;
				else transform.GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().Size = .27f;
				// SHOW REWARDED AD
				if (Application.internetReachability != NetworkReachability.NotReachable && Advertisement.IsReady("rewardedVideo"))
				{
					// Ad usable: the tile and its icons on children 0, 4 and 5 get the colour
					// material, and children 1 and 2 are shown.
					GetComponent<SpriteRenderer>().material = pixelPerfect;
					transform.GetChild(1).gameObject.SetActive(true);
					transform.GetChild(2).gameObject.SetActive(true);

					// ICONS MATERIAS

					transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
					transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
					transform.GetChild(5).GetComponent<SpriteRenderer>().material = pixelPerfect;
				}
				else
				{
					// No connection or no ad ready: everything goes grey and children 1 and 2 are
					// hidden.
					GetComponent<SpriteRenderer>().material = blackWhite;
					transform.GetChild(1).gameObject.SetActive(false);
					transform.GetChild(2).gameObject.SetActive(false);
					
					// ICONS MATERIAL
					transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
					transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
					transform.GetChild(5).GetComponent<SpriteRenderer>().material = blackWhite;
				}
				
				break;
			case 2:
				// The price is written only when online and the store controller exists; otherwise
				// child 6 keeps its previous text. Product ids run one behind packSelected: pack 2
				// reads pack1_id.
				if (Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null) transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack1_id").metadata.localizedPriceString;
				break;
			case 3:

				// PromoNumber 2 switches this tile to promo2_id and shows the promo extras on
				// children 7 and 8; any other value uses pack2_id and hides them. PackLogic tests
				// the same key, so the bought product matches the shown price unless the key
				// changes in between.
				if (EncryptedPlayerPrefs.GetInt("PromoNumber") == 2)
				{
					if (Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null) transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("promo2_id").metadata.localizedPriceString;
					transform.GetChild(7).gameObject.SetActive(true);
					transform.GetChild(8).gameObject.SetActive(true);
				}
				else
				{
					if (Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null) transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack2_id").metadata.localizedPriceString;
					transform.GetChild(7).gameObject.SetActive(false);
					transform.GetChild(8).gameObject.SetActive(false);
				}
				break;
			case 4:
				// Same pattern as pack 3, keyed on PromoNumber 3 with promo3_id or pack3_id.
				if (EncryptedPlayerPrefs.GetInt("PromoNumber") == 3)
				{
					if (Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null) transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("promo3_id").metadata.localizedPriceString;
					transform.GetChild(7).gameObject.SetActive(true);
					transform.GetChild(8).gameObject.SetActive(true);
				}
				else
				{
					if (Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null) transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack3_id").metadata.localizedPriceString;
					transform.GetChild(7).gameObject.SetActive(false);
					transform.GetChild(8).gameObject.SetActive(false);
				}
				break;
			case 5:
				// Packs 5 to 7 have no promo variant and map straight to pack4_id through
				// pack6_id.
				if (Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null) transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack4_id").metadata.localizedPriceString;
				break;
			case 6:
				if (Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null) transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack5_id").metadata.localizedPriceString;
				break;
			case 7:
				if (Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null) transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack6_id").metadata.localizedPriceString;
				break;
			case 8:
				// Same pattern again, keyed on PromoNumber 4 with promo4_id or pack7_id.
				if (EncryptedPlayerPrefs.GetInt("PromoNumber") == 4)
				{
					if (Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null) transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("promo4_id").metadata.localizedPriceString;
					transform.GetChild(7).gameObject.SetActive(true);
					transform.GetChild(8).gameObject.SetActive(true);
				}
				else
				{
					if (Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null) transform.GetChild(6).GetChild(0).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("pack7_id").metadata.localizedPriceString;
					transform.GetChild(7).gameObject.SetActive(false);
					transform.GetChild(8).gameObject.SetActive(false);
				}
				break;
		}
	}

	void Start ()
	{
		originalSize = transform.localScale;
	}

	/// <summary>
	/// The reward is not granted here. Unity Ads reports the outcome later through
	/// HandleShowResult, the callback set in the options.
	/// </summary>
	public void ShowRewardedAd()
	{
		const string rewardedVideo = "rewardedVideo";
		var options = new ShowOptions { resultCallback = HandleShowResult };
		Advertisement.Show(rewardedVideo, options);
	}

	/// <summary>
	/// Only a finished view pays out; skipped or failed views just log and change nothing.
	/// </summary>
	void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			// The coin burst starts from the tile's first child, so the effect rises from this
			// pack's icon.
			CoinParticle.particlePosition = transform.GetChild(0).position;
			CoinParticle.direct = false;
			CoinParticle.CallNonStaticEmission(10,1);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
			// Example: VIPMember 1990 becomes 1995, and coins 300 become 450.
			EncryptedPlayerPrefs.SetInt("VIPMember",EncryptedPlayerPrefs.GetInt("VIPMember")+5);
			EncryptedPlayerPrefs.SetInt("coin_currency_ID",EncryptedPlayerPrefs.GetInt("coin_currency_ID")+150);
			// The label is the parent's child 11, child 0, and it shows 2000 minus VIPMember
			// between two localized fragments. With 1995 it shows 5.
			transform.parent.GetChild(11).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("BecomeVIP1-1")+(2000-EncryptedPlayerPrefs.GetInt("VIPMember"))+LocalizationText.GetText("BecomeVIP1-2");
            break;
		case ShowResult.Skipped:
            Debug.Log("The ad was skipped before reaching the end.");
            break;
		case ShowResult.Failed:
            Debug.LogError("The ad failed to be shown.");
            break;
        }
	}

	/// <summary>
	/// Called on mouse-up. Pack 1 checks ad readiness again at click time, because it can change
	/// after OnEnable; if the ad isn't ready, the tile just turns grey.
	/// </summary>
	private void PackLogic ()
	{
		switch (packSelected)
		{
			case 1:
				// SHOW REWARDED AD
				if (Application.internetReachability != NetworkReachability.NotReachable && Advertisement.IsReady("rewardedVideo"))
				{
					ShowRewardedAd();
				}
				else
				{
					GetComponent<SpriteRenderer>().material = blackWhite;
					transform.GetChild(1).gameObject.SetActive(false);
					transform.GetChild(2).gameObject.SetActive(false);

					// ICONS MATERIAL
					transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
					transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
					transform.GetChild(5).GetComponent<SpriteRenderer>().material = blackWhite;
				}
				
				break;
			case 2:
				// Purchases start only on Android or iPhone players; on any other platform the
				// release only restores the scale.
				if (Application.isMobilePlatform)
				{
					if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
					{
						// Only the purchase request happens here; nothing in this class reacts to
						// its success or failure.
						IAPManager.Instance.BuyConsumable("pack1_id");
						GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
				    }
				}
				break;
			case 3:
				if (Application.isMobilePlatform)
				{
					if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
					{
						GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
						// The same PromoNumber test as in OnEnable picks promo or regular id, so
						// the request matches the price on display.
						if (EncryptedPlayerPrefs.GetInt("PromoNumber") == 2) IAPManager.Instance.BuyConsumable("promo2_id");
						else IAPManager.Instance.BuyConsumable("pack2_id");
				    }
				}
				break;
			case 4:
				if (Application.isMobilePlatform)
				{
					if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
					{
						GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
						if (EncryptedPlayerPrefs.GetInt("PromoNumber") == 3) IAPManager.Instance.BuyConsumable("promo3_id");
						else IAPManager.Instance.BuyConsumable("pack3_id");
				    }
				}
				break;
			case 5:
				if (Application.isMobilePlatform)
				{
					if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
					{
						IAPManager.Instance.BuyConsumable("pack4_id");
						GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
				    }
				}
				break;
			case 6:
				if (Application.isMobilePlatform)
				{
					if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
					{
						IAPManager.Instance.BuyConsumable("pack5_id");
						GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
				    }
				}
				break;
			case 7:
				if (Application.isMobilePlatform)
				{
					if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
					{
						IAPManager.Instance.BuyConsumable("pack6_id");
						GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
				    }
				}
				break;
			case 8:
				if (Application.isMobilePlatform)
				{
					if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
					{
						GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
						if (EncryptedPlayerPrefs.GetInt("PromoNumber") == 4) IAPManager.Instance.BuyConsumable("promo4_id");
						else IAPManager.Instance.BuyConsumable("pack7_id");
				    }
				}
				break;
		}
	}

	void OnMouseDown ()
	{
		transform.localScale = transform.localScale * .9f;
		// Pack 1 refreshes its ad look on press, so the tile shows whether the ad is usable before
		// release runs PackLogic.
		if (packSelected == 1)
		{
			if (Application.internetReachability != NetworkReachability.NotReachable && Advertisement.IsReady("rewardedVideo"))
			{
				GetComponent<SpriteRenderer>().material = pixelPerfect;
				transform.GetChild(1).gameObject.SetActive(true);
				transform.GetChild(2).gameObject.SetActive(true);

				// ICONS MATERIAS

				transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
				transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
				transform.GetChild(5).GetComponent<SpriteRenderer>().material = pixelPerfect;
			}
			else
			{
				GetComponent<SpriteRenderer>().material = blackWhite;
				transform.GetChild(1).gameObject.SetActive(false);
				transform.GetChild(2).gameObject.SetActive(false);

				// ICONS MATERIALS
				transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
				transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
				transform.GetChild(5).GetComponent<SpriteRenderer>().material = blackWhite;
			}
		}
	}

	void OnMouseUp ()
	{
		transform.localScale = originalSize;
		// The scale is restored before PackLogic runs, so a tile left grey or hidden by it still
		// returns to full size.
		PackLogic();
	}
}
