/*
 * Starts games with set coins and gems, or with seeded prefs, and walks the store, the promotions
 * and the power-ups. Start seeds both currencies before waiting past the splash. Exchange taps a
 * transaction button and then the answer. On reports whether a target's Collider2D is enabled.
 * Paid turns on UnityPurchasing.approvePurchases for one action only and resets it in finally,
 * even if the action throws. Purchases made outside Paid are logged as failed with "not paid" and
 * grant nothing.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The store (exchange, packs), the promotions and the power-ups.
public class StoreTests
{
	static Game Start(int coins, int gems)
	{
		var game = new Game();
		// The currencies are set before the wait, so the menu starts with them.
		EncryptedPlayerPrefs.SetInt("coin_currency_ID", coins);
		EncryptedPlayerPrefs.SetInt("jewel_currency_ID", gems);
		Player.Wait(6);
		return game;
	}

	static void Exchange(int n, string answer = "YesTransaction")
	{
		Player.Tap("TransactionButton" + n);
		Player.Wait(0.5f);
		Player.Tap(answer);
		Player.Wait(0.5f);
	}

	static bool On(string target) { return Player.Find(target).GetComponent<Collider2D>().enabled; }

	// approves the purchases of one action (the store answers "not paid" otherwise)
	static void Paid(Action act)
	{
		UnityPurchasing.approvePurchases = true;
		try { act(); }
		finally { UnityPurchasing.approvePurchases = false; }
	}

	[Fact]
	public void ExchangeTakesOnlyWhatThePlayerHasAndTheBackKeyClosesTheStore()
	{
		using (var game = Start(1500, 1))
		{
			Player.Tap("MainMenu/StoreButton");
			Player.Wait(0.5f);
			Assert.False(On("MainMenu/Powerups"));
			Assert.Contains("Text: \"Watch 2000 more to become VIP\"", Player.Show("StoreBanner/Vip"));
			// Button 2 turns 2 gems into 500 coins (4 and 500 become 2 and 1000 below), so with 1
			// gem this tap changes nothing; from 1500 coins and 1 gem, the two taps on button 1
			// end at 500 and 4.
			Exchange(2);
			Assert.Equal((1500, 1), (Game.Int("coin_currency_ID"), Game.Int("jewel_currency_ID")));
			Exchange(1);
			Exchange(1);
			Assert.Equal((500, 4), (Game.Int("coin_currency_ID"), Game.Int("jewel_currency_ID")));
			// Answering NoTransaction cancels the exchange, so the gems stay at 4.
			Exchange(2, "NoTransaction");
			Assert.Equal(4, Game.Int("jewel_currency_ID"));
			Exchange(2);
			Assert.Equal((1000, 2), (Game.Int("coin_currency_ID"), Game.Int("jewel_currency_ID")));
			Player.Wait(1);
			// The coin label groups thousands with a comma, so 1000 reads "1,000".
			Assert.Contains("Coins: \"1,000\"", Player.Show("MainMenu/StoreButton"));
			Player.Back();
			Player.Wait(0.5f);
			Assert.False(Player.Find("StoreScreen").activeSelf);
			// Closing the store with back enables the power-ups and store buttons again.
			Assert.True(On("MainMenu/Powerups") && On("MainMenu/StoreButton"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void StoreOpenedOverTheWeatherBannerGoesBackToIt()
	{
		using (var game = Start(0, 0))
		{
			Player.Tap("MainMenu/WeatherButton");
			Player.Wait(0.5f);
			Player.Tap("MainMenu/StoreButton");
			Player.Wait(0.5f);
			// While the store is open over the weather banner, that banner's close button is
			// disabled; closing the store enables it again, and the power-ups button stays off.
			Assert.False(On("CancelWeather"));
			Player.Tap("CancelStore");
			Player.Wait(0.5f);
			Assert.False(Player.Find("StoreScreen").activeSelf);
			Assert.True(On("CancelWeather"));
			Assert.False(On("MainMenu/Powerups"));
		}
	}

	[Fact]
	public void AdPackGivesCoinsAndVipPointsOnlyWhenAnAdCanBeShown()
	{
		using (var game = Start(0, 0))
		{
			Player.Tap("MainMenu/StoreButton");
			Player.Wait(0.5f);
			Player.Tap("StorePack1");
			Player.Wait(0.5f);
			// The ad pack gives 150 coins and 5 VIP points, which lowers the VIP counter from 2000
			// to 1995.
			Assert.Equal((150, 5), (Game.Int("coin_currency_ID"), Game.Int("VIPMember")));
			Assert.Contains("Watch 1995 more to become VIP", Player.Show("StoreBanner/Vip"));
		}
		// With the network off, the pack's ad icon is hidden and tapping the pack grants nothing;
		// the finally puts the network back.
		Environment.SetEnvironmentVariable("UNITY_NETWORK", "none");
		try
		{
			using (var game = Start(0, 0))
			{
				Player.Tap("MainMenu/StoreButton");
				Player.Wait(0.5f);
				Assert.False(Player.Find("StorePack1/AdIcon").activeSelf);
				Player.Tap("StorePack1");
				Player.Wait(0.5f);
				Assert.Equal(0, Game.Int("coin_currency_ID"));
			}
		}
		finally { Environment.SetEnvironmentVariable("UNITY_NETWORK", null); }
	}

	[Fact]
	public void PacksGrantTheirGoodsOnlyWhenTheStoreIsPaid()
	{
		using (var game = new Game())
		{
			// With PromoNumber 2, StorePack3 sells the promo2_id product at $4.99, and StorePack5
			// sells pack4_id.
			EncryptedPlayerPrefs.SetInt("PromoNumber", 2);
			Player.Wait(6);
			Player.Tap("MainMenu/StoreButton");
			Player.Wait(0.5f);
			Assert.Contains("Price: \"$4.99\"", Player.Show("StorePack3"));
			Player.Tap("StorePack5");
			Player.Wait(0.5f);
			// Outside Paid, the pack4_id purchase fails with "not paid" and the coins stay at 0.
			Assert.Contains("purchase failed: pack4_id (not paid)", game.Out());
			Assert.Equal(0, Game.Int("coin_currency_ID"));
			Paid(() => { Player.Tap("StorePack3"); Player.Wait(0.5f); });
			Assert.Contains("purchase approved: promo2_id", game.Out());
			Assert.Equal(100, Game.Int("jewel_currency_ID"));
		}
	}

	[Fact]
	public void PromotionCountsDownThenRotatesAndBuys()
	{
		string dir;
		using (var game = Start(0, 0))
		{
			dir = game.dir;
			// A fresh promotion timer starts at 71h 59m, and the dot on the promo button
			// disappears once the promotions are opened.
			Assert.Contains("Timer: \"71h: 59m\"", Player.Show("MainMenu/PromoButton"));
			Assert.True(Player.Find("MainMenu/PromoButton/Dot").GetComponent<SpriteRenderer>().enabled);
			Player.Tap("MainMenu/PromoButton");
			Player.Wait(0.5f);
			Assert.False(Player.Find("MainMenu/PromoButton/Dot").GetComponent<SpriteRenderer>().enabled);
			Assert.Contains("Price: \"$1.99\"", Player.Show("PromosBanner/Promo1"));
			Paid(() => { Player.Tap("PromosBanner/Promo1/BuyPromo"); Player.Wait(0.5f); });
			// Promo 1 grants 5000 coins and 50 gems, and sets StarterPack to 1.
			Assert.Equal((5000, 50, 1), (Game.Int("coin_currency_ID"), Game.Int("jewel_currency_ID"), Game.Int("StarterPack")));
			Player.Tap("CancelPromos");
			Player.Wait(0.5f);
			Assert.False(Player.Find("PromosScreen").activeSelf);
			// Putting the promotion change time one second in the past makes the next start rotate
			// to another promotion.
			EncryptedPlayerPrefs.SetString("ChangeDayPromo", DateTime.Now.AddSeconds(-1).ToString(CultureInfo.InvariantCulture));
		}
		using (var game = new Game(dir))
		{
			Player.Wait(6);
			int promo = Game.Int("PromoNumber");
			// After the rotation, the promotion is one of 2 to 4, PromoNotif is 1 and the timer
			// runs one day instead of three.
			Assert.InRange(promo, 2, 4);
			Assert.Equal(1, Game.Int("PromoNotif"));
			Assert.Contains("Timer: \"23h: 59m\"", Player.Show("MainMenu/PromoButton"));
			Player.Tap("MainMenu/PromoButton");
			Player.Wait(0.5f);
			Assert.True(Player.Find("PromosBanner/Promo" + promo).activeSelf);
			Assert.False(Player.Find("PromosBanner/Promo1").activeSelf);
			Player.Tap("PromosBanner/Promo" + promo + "/BuyPromo");
			Player.Wait(0.5f);
			// The unpaid purchase leaves the 5000 coins from the first session untouched.
			Assert.Contains("purchase failed: promo" + promo + "_id (not paid)", game.Out());
			Assert.Equal(5000, Game.Int("coin_currency_ID"));
		}
	}

	[Fact]
	public void PowerUpsShowPriceOrBoughtScrollAndBuy()
	{
		using (var game = new Game())
		{
			// PowerUp2, already owned, shows "Bought", and tapping it starts no purchase for
			// powerup2_id.
			EncryptedPlayerPrefs.SetInt("PowerUp2", 1);
			Player.Wait(6);
			Player.Tap("MainMenu/Powerups");
			Player.Wait(0.5f);
			Assert.Contains("Watch 2000 more to become VIP", Player.Show("PowerupsBanner/Become"));
			Assert.Contains("Price: \"$0.99\"", Player.Show("PowerUpButton1"));
			Assert.Contains("Price: \"Bought\"", Player.Show("PowerUpButton2"));
			// PowerUpButton5 starts with its collider off; dragging from x 4 to x -4 moves the
			// scroll 8 units left and enables it.
			Assert.False(On("PowerUpButton5"));
			Player.Tap("PowerUpButton2");
			Player.Wait(0.5f);
			Assert.DoesNotContain("powerup2_id", game.Out());
			Player.Drag(4, 0, -4, 0, 0.5f);
			Player.Wait(1);
			Assert.True(Player.Find("PowerUpScroll").transform.localPosition.x < -7);
			Assert.True(On("PowerUpButton5"));
			Player.Tap("PowerUpButton5");
			Player.Wait(0.5f);
			Assert.Contains("purchase failed: powerup5_id (not paid)", game.Out());
			Assert.Equal(0, Game.Int("PowerUp5"));
			// A paid tap sets PowerUp5 to 1 and turns its price label to "Bought".
			Paid(() => { Player.Tap("PowerUpButton5"); Player.Wait(0.5f); });
			Assert.Equal(1, Game.Int("PowerUp5"));
			Assert.Contains("Price: \"Bought\"", Player.Show("PowerUpButton5"));
			Player.Back();
			Player.Wait(1);
			Assert.False(Player.Find("PowerupsScreen").activeSelf);
			Assert.True(On("MainMenu/StoreButton"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	// from the twentieth launch, every tenth offers one power-up not owned, with its picture and price
	[Fact]
	public void TheTwentiethLaunchOffersAPowerUp()
	{
		// The game starts with 20 rod launches and PromoPowerups 1; the offer shows a power-up
		// sprite numbered 1 to 6 and a dollar price.
		using (var game = IdleTests.Fishing(("RodLaunches", 20), ("PromoPowerups", 1)))
		{
			var offer = Player.Show("PowerUpBanner");
			Assert.Matches("Image: sprite power-up [1-6]\n  Price: \"\\$", offer);
			Player.Tap("CancelPowerUps");
			Player.Wait(1);
			Assert.False(Player.Find("PowerUpBanner").activeInHierarchy);
			Assert.DoesNotContain("Exception", game.Out());
		}
	}
}
