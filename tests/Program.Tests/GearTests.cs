using UnityEngine;
using Xunit;

// Equipping a cat in the gear banner (buy, repair, choose, Ready) and buying the second and third spot.
public class GearTests
{
	// a fresh save past the tutorial with these values, the main menu shown and cat 1's gear banner open
	public static Game Open(params (string key, int value)[] keys)
	{
		var game = new Game();
		// These keys are set after the constructor has seeded Tutorial and Level, so a Level given
		// here wins.
		foreach (var k in keys) EncryptedPlayerPrefs.SetInt(k.key, k.value);
		// Six seconds take the game past the splash to the main menu.
		Player.Wait(6);
		Player.Tap("CatsButton1");
		Player.Wait(1);
		return game;
	}

	static void Tap(string target, float wait = 0.5f) { Player.Tap(target); Player.Wait(wait); }
	/// <summary>
	/// Phase 0 is an unbought spot, 1 a cat not fishing, 2 waiting after Ready, and 3 the catch
	/// ready.
	/// </summary>
	static int Phase(int slot) { return Player.Find("CatsButton" + slot).GetComponent<CatsButton>().phase; }

	// the broken first line is repaired and chosen, a rod bought and chosen, the worm chosen, Ready: the cat fishes
	[Fact]
	public void RepairBuyChooseAndReadyStartsFishing()
	{
		using (var game = Open(("coin_currency_ID", 500), ("Level", 3)))
		{
			Assert.Contains("ReadyButton: collider off", Player.Show("GearBanner/ReadyButton"));
			Tap("LinesTab");
			Assert.Contains("Text: \"Repair\"", Player.Show("LineList/Line1/Tag"));
			Tap("LineList/Line1");
			Assert.Contains("Price: \"20\"", Player.Show("DescriptionBanner/PriceTag"));
			Tap("DescriptionBanner/ConfirmButton");
			// A repair gives the line a life of 3 and counts toward RepairGear.
			Assert.Equal(3, Game.Int("Slot1LineLife1"));
			Assert.Equal(1, Game.Int("RepairGear"));
			Tap("LineList/Line1");
			Tap("RodsTab");
			Tap("RodList/Rod2");
			Tap("DescriptionBanner/ConfirmButton");
			Assert.Equal(1, Game.Int("Slot1Rod2"));
			// 280 = 500 - 20 for the repair - 200 for rod 2.
			Assert.Equal(280, Game.Int("coin_currency_ID"));
			Tap("RodList/Rod2");
			Assert.Contains("Text: \"Ready\"", Player.Show("RodList/Rod2/Tag"));
			Assert.Contains("Rod: sprite rod 2", Player.Show("CatPuppet"));
			Tap("BaitsTab");
			Tap("BaitList/Bait0");
			Assert.Contains("Coins: \"280\"", Player.Show("StoreButton"));
			// The gear screen needs a full second to close.
			Tap("ReadyButton", 1);
			Assert.False(Player.Find("GearScreen").activeSelf);
			Assert.Equal(2, Phase(1));
			// The worm starts at 10 on a new save, and one launch uses one.
			Assert.Equal(9, Game.Int("BaitQuantity0"));
			Assert.Equal(1, Game.Int("RodLaunches"));
			Assert.Contains("Equipped", Player.Show("CatSlot1/Cat1/Body"));
			Assert.Contains("notification scheduled", game.Out());
		}
	}

	// short of coins the store opens over the description and nothing is bought; a locked rod only says its level
	[Fact]
	public void ShortOfCoinsOpensTheStoreAndLockedItemsSayTheirLevel()
	{
		using (var game = Open(("coin_currency_ID", 100), ("Level", 3)))
		{
			Tap("RodsTab");
			Tap("RodList/Rod2");
			Tap("DescriptionBanner/ConfirmButton");
			Assert.True(Player.Find("StoreScreen").activeSelf);
			Assert.Equal(0, Game.Int("Slot1Rod2"));
			// Short of coins, nothing is taken and the rod stays unbought.
			Assert.Equal(100, Game.Int("coin_currency_ID"));
			Tap("CancelStore", 1);
			Tap("CancelDescription");
			Assert.Contains("Unlock at level 6", Player.Show("RodList/Rod3"));
			Tap("RodList/Rod3");
			Assert.Contains("Text: \"Reach level 6 to unlock it.\"", Player.Show("DescriptionBanner"));
			Tap("DescriptionBanner/ConfirmButton");
			Assert.False(Player.Find("DescriptionBanner").activeSelf);
			Assert.Equal(0, Game.Int("Slot1Rod3"));
			Assert.Equal(100, Game.Int("coin_currency_ID"));
		}
		// the starter pack brings the cats 10 levels nearer: a locked cat's description says the level its card says
		using (var game = Open(("StarterPack", 1)))
		{
			// Four steps right bring the locked cat's card into Slot1.
			for (int i = 0; i < 4; i++) Tap("ArrowRight");
			Assert.Contains("Unlock: \"Unlock at level 5\"", Player.Show("Cards/Slot1"));
			Tap("Cards/Slot1/Card");
			Assert.Contains("Text: \"Reach level 5 to unlock it.\"", Player.Show("DescriptionBanner"));
		}
	}

	// a bait bought for coins that is not today's climate's makes the cat angry; the worm calms it
	[Fact]
	public void WrongBaitMakesTheCatAngry()
	{
		using (var game = Open(("coin_currency_ID", 100)))
		{
			// Bait 1 is taken in every climate but 1, where bait 2 is taken instead.
			int bait = Game.Int("ActualClimate") == 1 ? 2 : 1;
			Tap("BaitsTab");
			Tap("BaitList/Bait" + bait);
			Tap("DescriptionBanner/ConfirmButton");
			Assert.Equal(10, Game.Int("BaitQuantity" + bait));
			// Ten baits cost 20 coins: 100 - 20 = 80.
			Assert.Equal(80, Game.Int("coin_currency_ID"));
			Tap("BaitList/Bait" + bait);
			var face = Player.Find("CatPuppet/Cat1/Body");
			Assert.True(face.GetComponent<Animator>().GetBool("Angry"));
			Assert.True(face.GetComponent<MissedTapCat>().wrongBait);
			Assert.Contains("sprite tab wrong bait", Player.Show("BaitsTab"));
			Tap("BaitList/Bait0");
			Assert.False(face.GetComponent<Animator>().GetBool("Angry"));
			Tap("CancelGear", 1);
			Assert.Equal(1, Phase(1));
			// Closing the gear banner puts the cat's body back under the slot's third child.
			Assert.Same(face.transform.parent, Player.Find("CatSlot1").transform.GetChild(2));
		}
	}

	// a cat is bought for gems and chosen: the puppet is rebuilt with it
	[Fact]
	public void CatsAreBoughtWithGemsAndRebuildThePuppet()
	{
		using (var game = Open(("jewel_currency_ID", 25), ("Level", 3)))
		{
			Tap("ArrowRight");
			Assert.Contains("cat Siamese", Player.Show("Cards/Slot1"));
			Tap("Cards/Slot1/Card");
			Tap("DescriptionBanner/ConfirmButton");
			// 25 - 20 = 5 gems. The Siamese becomes cat 2, and the collection grows to 2.
			Assert.Equal(1, Game.Int("CatCharacter2"));
			Assert.Equal(2, Game.Int("CatCollection"));
			Assert.Equal(5, Game.Int("jewel_currency_ID"));
			Tap("Cards/Slot1/Card");
			Assert.Equal(2, Game.Int("CatSelected1"));
			Assert.Contains("sprite Siamese", Player.Show("CatPuppet/Cat1"));
		}
	}

	// the second spot costs 50 gems and comes with its own cat and gear; the third costs 100, short of it the store opens
	[Fact]
	public void SpotsAreBoughtWithGems()
	{
		using (var game = new Game())
		{
			// 60 gems pays for the second spot (50) but not the third (100).
			EncryptedPlayerPrefs.SetInt("jewel_currency_ID", 60);
			Player.Wait(6);
			Tap("CatsButton2", 1);
			Assert.Contains("Price: \"50\"", Player.Show("SpotBanner"));
			Tap("BuySpotButton", 1);
			Assert.Equal(1, Game.Int("ExtraSlot"));
			// 60 - 50 = 10.
			Assert.Equal(10, Game.Int("jewel_currency_ID"));
			Assert.Equal(2, Game.Int("CatSelected2"));
			Assert.Equal(1, Game.Int("Slot2Rod1"));
			// -1 means no bait is chosen for the new spot.
			Assert.Equal(-1, Game.Int("SelectedBait2"));
			Assert.False(Player.Find("SpotScreen").activeSelf);
			Assert.True(Player.Find("CatSlot2").activeSelf);
			Assert.Equal(1, Phase(2));
			Assert.Contains("achievement \"Finally a partner!\": 100%", game.Out());
			Tap("CatsButton3", 1);
			Assert.Contains("Price: \"100\"", Player.Show("SpotBanner"));
			Tap("BuySpotButton", 1);
			Assert.True(Player.Find("StoreScreen").activeSelf);
			Assert.Equal(1, Game.Int("ExtraSlot"));
			Tap("CancelStore", 1);
			Tap("CancelSpot", 1);
			Assert.False(Player.Find("SpotScreen").activeSelf);
			// The third spot stays unbought after its store is cancelled.
			Assert.Equal(0, Phase(3));
			Tap("CatsButton2", 1);
			Assert.True(Player.Find("GearScreen").activeSelf);
		}
	}
}
