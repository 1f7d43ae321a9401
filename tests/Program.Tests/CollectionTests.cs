/*
 * Drives the aquarium's collection screens through the test player: each test seeds caught fish
 * (AquariumTests.Caught) or the Treasures string on a fresh save, opens the aquarium, taps tiles,
 * arrows and cancel buttons, and checks the shown text, sprites, colliders and saved keys. Taps
 * that open or close a screen are mostly followed by Player.Wait(1) before Show or Find reads the
 * result.
 */
using UnityEngine;
using Xunit;

public class CollectionTests
{
	/// <summary>
	/// Path prefixes joined to child names for Player.Show, Tap and Find.
	/// </summary>
	const string Banner = "FishCollectionScreen/FishCollectionBanner/", Description = "FishDescriptionScreen/FishDescriptionBanner/";

	[Fact]
	public void TheCollectionPagesOpenACaughtFishAndStepToTheNextCaughtOne()
	{
		using (var game = new Game())
		{
			// Four caught fish, so the banner count reads 4 of 158.
			AquariumTests.Caught((3, '2'), (7, '1'), (20, '3'), (152, '1'));
			AquariumTests.OpenAquarium();
			Player.Tap("FishInventory");
			Player.Wait(1);
			Assert.Contains("\"4/158\"", Player.Show(Banner + "Count"));
			Player.Tap(Banner + "CommonFishes/FishTile2");
			Player.Wait(1);
			Assert.False(Player.Find("FishDescriptionScreen").activeSelf); // fish 2 is not caught
			Player.Tap(Banner + "CommonFishes/FishTile3");
			Player.Wait(1);
			Assert.Contains("Name: \"Blue Bass\"", Player.Show("FishDescriptionScreen"));
			Assert.Contains("Star2: sprite star RGBA(1.000, 1.000, 1.000, 0.300)", Player.Show(Description + "Stars"));
			// ArrowRight steps to the next caught fish in index order and skips uncaught ones: 3,
			// then 7, then 20, then 152.
			Player.Tap(Description + "ArrowsFishDescription/ArrowRight");
			Assert.Contains("\"Blue Cod\"", Player.Show(Description + "Name"));
			Player.Tap(Description + "ArrowsFishDescription/ArrowRight");
			// Fish 20's expected name comes from the localization key rather than a literal.
			Assert.Contains("\"" + LocalizationText.GetText("FishName20") + "\"", Player.Show(Description + "Name"));
			// Reaching fish 20 moves the static collection page to 1.
			Assert.Equal(1, ArrowsFishCollection.pagesSection);
			Player.Tap(Description + "ArrowsFishDescription/ArrowRight");
			Assert.Contains("\"Golden Whale\"", Player.Show(Description + "Name"));
			Player.Tap(Description + "ArrowsFishDescription/ArrowRight"); // the last caught fish: no arrow to the right
			var shown = game.Out();
			Assert.Contains("can't tap ArrowRight: its collider is off", shown);
			Assert.DoesNotContain("Exception", shown);
			Player.Tap("CancelFishDescription");
			Player.Wait(1);
			// After the description closes, its PuppetFish holder has no children left.
			Assert.Equal("Puppet", Player.Find(Banner + "LegendaryFishes/LegFish2").transform.GetChild(1).name);
			Assert.Equal(0, Player.Find(Description + "PuppetFish").transform.childCount);
			// Ten taps are more than enough; the page stops at 0 and does not go below it.
			for (int i = 0; i < 10; i++) Player.Tap(Banner + "ArrowsFishCollection/ArrowLeft");
			Assert.Equal(0, ArrowsFishCollection.pagesSection);
			Assert.Contains("Body: sprite fish3 Body", Player.Show(Banner + "CommonFishes/FishTile3"));
			// An uncaught fish is drawn as a black silhouette.
			Assert.Contains("Body: sprite fish2 Body RGBA(0.000, 0.000, 0.000, 1.000)", Player.Show(Banner + "CommonFishes/FishTile2"));
			Player.Tap("CancelFishCollection");
			Player.Wait(1);
			Assert.False(Player.Find("FishCollectionScreen").activeSelf);
			// Closing the collection turns the aquarium's scrolling back on.
			Assert.True(Player.Find("Aquarium/AquariumScroll").GetComponent<AquariumScroll>().enabled);
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void TheTreasureBannerCountsTheFoundTreasures()
	{
		using (var game = new Game())
		{
			// One character per treasure, 12 in all; the three '1's give the 3/12 count.
			EncryptedPlayerPrefs.SetString("Treasures", "100000000011");
			EncryptedPlayerPrefs.SetInt("NewTreasure", 1);
			AquariumTests.Caught((0, '1'));
			AquariumTests.OpenAquarium();
			// The badge shows because NewTreasure is 1; opening the screen resets it to 0.
			Assert.True(Player.Find("TreasureCollection/Badge").activeSelf);
			Player.Tap("TreasureCollection");
			Player.Wait(1);
			var shown = Player.Show("TreasureCollectionScreen");
			Assert.Contains("Count: \"3/12\"", shown);
			// The trailing newline proves no colour follows the sprite, so a found treasure is
			// drawn in full colour.
			Assert.Contains("Treasure0: sprite treasure0\n", shown);
			Assert.Contains("Treasure1: sprite treasure1 RGBA(0.000, 0.000, 0.000, 1.000)", shown);
			Assert.Equal(0, Game.Int("NewTreasure"));
			Player.Tap("CancelTreasureCollection");
			Player.Wait(1);
			Assert.False(Player.Find("TreasureCollectionScreen").activeSelf);
		}
	}

	// the banner counts the special-tank fish (135..149 and 157) of 16; the tank swims them, the tanks button closes it
	[Fact]
	public void TheTankBannerCountsTheSpecialFishAndTheTankShowsThem()
	{
		using (var game = new Game())
		{
			// Fish 0 and 150 are outside the special range, so only 135, 149 and 157 count: 3 of
			// 16.
			AquariumTests.Caught((0, '1'), (135, '1'), (149, '3'), (150, '1'), (157, '1'));
			// Marking 149 as new puts the New marker on the tanks button and the banner.
			EncryptedPlayerPrefs.SetInt("NewFish", 149);
			AquariumTests.OpenAquarium();
			Assert.Contains("NewFish", Player.Show("TanksButton"));
			Player.Tap("TanksButton");
			Player.Wait(1);
			Assert.Contains("Count: \"3/16\"\n      New", Player.Show("MoreTanksScreen"));
			Player.Tap("ButtonTanks");
			Player.Wait(1);
			Assert.False(Player.Find("BGAquarium").activeSelf);
			Assert.False(Player.Find("MoreTanksScreen").activeSelf);
			var tank = Player.Show("Aquariums/Tank0");
			Assert.Contains("sprite fish135 Body", tank);
			Assert.Contains("sprite fish149 Body", tank);
			Assert.Contains("TankLegendFish", tank);
			Assert.Equal(0.8f, Player.Find("TankFish1").transform.localScale.y, 3);
			Player.Tap("TanksButton");
			Player.Wait(1);
			// A second tap on TanksButton closes the tank, shows the aquarium's fish again and
			// clears the New marker.
			Assert.False(Player.Find("Tank0").activeSelf);
			Assert.True(Player.Find("AquaFish0").activeInHierarchy);
			Assert.DoesNotContain("NewFish", Player.Show("TanksButton"));
			Player.Tap("TanksButton");
			Player.Wait(1);
			Assert.DoesNotContain("New", Player.Show("MoreTanksScreen"));
			Player.Tap("CancelMoreTanks");
			Player.Wait(1);
			Assert.False(Player.Find("MoreTanksScreen").activeSelf);
			Assert.DoesNotContain("Exception", game.Out());
		}
	}
}
