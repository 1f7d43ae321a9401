/*
 * Sells in-app products through Unity IAP and credits each purchase to values kept in
 * EncryptedPlayerPrefs. Start registers every promo, power-up and pack id as a consumable and
 * starts initialization. OnInitialized stores the controller that BuyConsumable needs, so a
 * purchase asked for before then is only logged. The store then calls ProcessPurchase for each
 * purchase: power-ups set or add to their PowerUp key, and packs and promos add coins and gems
 * from two parallel tables.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPManager : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// Points to the instance whose Awake ran last.
	/// </summary>
	public static IAPManager Instance;
	/// <summary>
	/// Stays null until OnInitialized runs and is cleared again in OnDestroy; BuyConsumable checks
	/// it before every purchase.
	/// </summary>
	public static IStoreController m_StoreController;

	// FISH NOT CAUGHT YET (INDEXES OF FishNumbers)
	public List<int> noCaughtFishes = new List<int>();

	public PowerUpButton[] powerUpButtons;

	// WHAT EACH PACK AND PROMO GIVES (PROMO 1 IS THE STARTER PACK; PROMOS 2, 3, 4 ARE SHOWN IN PLACE OF PACKS 2, 3, 7)
	static readonly string[] packs = { "pack1_id", "pack2_id", "pack3_id", "pack4_id", "pack5_id", "pack6_id", "pack7_id", "promo1_id", "promo2_id", "promo3_id", "promo4_id" };
	/// <summary>
	/// Parallel to packs: entry i is what packs[i] adds, e.g. pack4_id (index 3) gives 60000 coins
	/// and 0 gems, and promo1_id (index 7) gives 5000 coins and 50 gems.
	/// </summary>
	static readonly int[] packCoins = { 5000, 0, 0, 60000, 0, 0, 0, 5000, 0, 0, 0 };
	static readonly int[] packGems = { 0, 40, 110, 0, 500, 1400, 3000, 50, 100, 250, 700 };

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		// The loop bounds register promo1..promo4, powerup1..powerup6 and pack1..pack7; Initialize
		// answers asynchronously through OnInitialized or OnInitializeFailed.
		for (int i = 1; i < 5; i++) builder.AddProduct("promo" + i + "_id", ProductType.Consumable);
		for (int i = 1; i < 7; i++) builder.AddProduct("powerup" + i + "_id", ProductType.Consumable);
		for (int i = 1; i < 8; i++) builder.AddProduct("pack" + i + "_id", ProductType.Consumable);
		UnityPurchasing.Initialize(this, builder);
	}

	void OnDestroy ()
	{
		m_StoreController = null;
	}

	public void BuyConsumable (string productId)
	{
		if (m_StoreController == null)
		{
			Debug.Log("BuyConsumable FAIL. Not initialized.");
			return;
		}
		Product product = m_StoreController.products.WithID(productId);
		if (product != null && product.availableToPurchase)
		{
			m_StoreController.InitiatePurchase(product);
		}
		else
		{
			Debug.Log("BuyConsumable FAIL. Product not found or not available: " + productId);
		}
	}

	public void CheckNoCaughtFish ()
	{
		noCaughtFishes = new List<int>();
		char[] array = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			// char.GetNumericValue gives -1 for a non-digit, so only a '0' marks fish i as not
			// caught; e.g. "1001" yields indexes 1 and 2.
			if ((int)char.GetNumericValue(array[i]) == 0) noCaughtFishes.Add(i);
		}
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		m_StoreController = controller;
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
		Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
	}

	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args)
	{
		string id = args.purchasedProduct.definition.id;
		for (int n = 1; n < 7; n++)
		{
			if (id == "powerup" + n + "_id")
			{
				// Power-up 1 is a counter; every other power-up is a flag set to 1, so buying one
				// again adds nothing.
				if (n == 1)
				{
					// 3 NEW FISH: THE CATS ALREADY FISHING GET ONE NOW
					EncryptedPlayerPrefs.SetInt("PowerUp1", EncryptedPlayerPrefs.GetInt("PowerUp1") + 3);
					CheckNoCaughtFish();
					// Each slot with a PossibleCaptureFish key takes a random uncaught fish, which
					// is removed from the list so no two slots get the same one, and spends one of
					// the three; with two such slots and enough uncaught fish, PowerUp1 ends one
					// higher than before.
					for (int slot = 1; slot < 4; slot++)
					{
						if (EncryptedPlayerPrefs.HasKey("PossibleCaptureFish" + slot) && noCaughtFishes.Count > 0)
						{
							int fish = noCaughtFishes[Random.Range(0, noCaughtFishes.Count)];
							noCaughtFishes.Remove(fish);
							EncryptedPlayerPrefs.SetInt("PossibleCaptureFish" + slot, fish);
							EncryptedPlayerPrefs.SetInt("PowerUp1", EncryptedPlayerPrefs.GetInt("PowerUp1") - 1);
						}
					}
				}
				else EncryptedPlayerPrefs.SetInt("PowerUp" + n, 1);
				foreach (PowerUpButton button in powerUpButtons)
				{
					// Only buttons for this power-up that are active in the hierarchy redraw.
					if (button.powerupNumber == n && button.gameObject.activeInHierarchy) button.CheckPowerUp();
				}
			}
		}
		for (int i = 0; i < packs.Length; i++)
		{
			if (id == packs[i])
			{
				EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + packCoins[i]);
				EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + packGems[i]);
			}
		}
		if (id == "promo1_id") EncryptedPlayerPrefs.SetInt("StarterPack", 1);
		Debug.Log("ProcessPurchase: PASS. Product: " + id);
		// Complete tells Unity IAP the reward has already been granted, so this purchase is not
		// delivered again.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason)
	{
		Debug.Log("OnPurchaseFailed: FAIL. Product: " + (product == null ? "" : product.definition.id) + ", PurchaseFailureReason: " + failureReason);
	}
}
