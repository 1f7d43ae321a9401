using UnityEngine;
using Xunit;

// Job 6: the treasure mini-game from a magnet catch (PossibleCaptureFish -4): win and sell, lose to the barriers.
public class TreasureTests
{
	static bool Shown(string target) { return Player.Find(target).activeInHierarchy; }

	// taps the cat, then taps to raise the treasure until the game ends
	static void Play()
	{
		Player.Tap("CatsButton1");
		Player.Wait(3);
		for (int i = 0; i < 1500 && Shown("TreasureGameLogic"); i++)
		{
			Player.Tap(0, 3);
			Player.Wait(0.15f);
		}
		Player.Wait(4);
	}

	[Fact]
	public void TheTutorialTreasureRisesToTheTopIsMarkedAndPays()
	{
		using (var game = CatchTests.Ready(-4, 1, ("PossibleTreasure1", 2)))
		{
			int coins = Game.Int("coin_currency_ID");
			Play();
			Assert.Contains("Title: \"Treasure!\"", Player.Show("CaptureBanner"));
			Assert.Equal('1', EncryptedPlayerPrefs.GetString("Treasures")[2]);
			Assert.Equal(1, Game.Int("NewTreasure"));
			Assert.Equal(3, Game.Int("MagnetTutorial"));
			Assert.Equal(1, Game.Int("FishestoLevel"));
			Assert.Equal(3, Game.Int("Slot1LineLife1"));
			Player.Tap("OkSellButton");
			Player.Wait(3);
			Assert.True(Game.Int("coin_currency_ID") > coins);
			Assert.True(Shown("MainMenu"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void BarrierHitsCostHeartsAndTheLastBreaksTheLine()
	{
		using (var game = CatchTests.Ready(-4, 2, ("PossibleTreasure1", -1), ("MagnetTutorial", 3), ("Slot1LineLife1", 2)))
		{
			Play();
			Assert.Equal(0, Game.Int("Slot1LineLife1"));
			Assert.Equal(0, Game.Int("SlotSelectedLine1"));
			Assert.False(EncryptedPlayerPrefs.HasKey("PossibleCaptureFish1"));
			Assert.False(Shown("CaptureBanner"));
			Assert.True(Shown("MainMenu"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}
}
