/*
 * Each test starts from CatchTests.Ready with a magnet catch (-4) and seeded treasure values,
 * plays the treasure game and checks the save afterwards. Play taps cat 1, then taps the screen at
 * (0, 3) every 0.15 seconds while TreasureGameLogic is shown, up to 1500 taps, and finally waits
 * four seconds for the result. Shown uses activeInHierarchy, so an object under an inactive parent
 * counts as hidden.
 */
using UnityEngine;
using Xunit;

// The treasure mini-game from a magnet catch (PossibleCaptureFish -4): win and sell, lose to the barriers.
public class TreasureTests
{
	static bool Shown(string target) { return Player.Find(target).activeInHierarchy; }

	// taps the cat, then taps to raise the treasure until the game ends
	internal static void Play()
	{
		Player.Tap("CatsButton1");
		Player.Wait(3);
		// The 1500-tap cap stops the loop if the game never closes, after about 1500 × 0.15 = 225
		// seconds of taps.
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
			var banner = Player.Show("CaptureBanner");
			Assert.Contains("Title: \"Treasure!\"", banner);
			Assert.Matches("Treasures\n    Treasure8: scale 2 2 1, sprite \\w", banner);
			Assert.Contains("OkSellButton: collider on\n    Text: \"Sell\"", banner);
			// PossibleTreasure1 of 2 marks index 2 of the Treasures string with '1'; the win
			// counts one fish toward the level, moves MagnetTutorial to 3 and leaves the line's
			// life at 3.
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
		// On the loss, line life 2 drops to 0, the line is unequipped and cat 1's catch key is
		// deleted, with no capture banner shown.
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

	// cat 2 fishes too: its treasure game, after cat 1's tutorial one in the same session, still has the pause button
	[Fact]
	public void PauseResumesAndYesQuitLeavesWithTheCatchCleared()
	{
		using (var game = CatchTests.Ready(-4, 1, ("PossibleTreasure1", 2), ("ExtraSlot", 1), ("CatSelected2", 1),
			("PossibleCaptureFish2", -4), ("SlotSelectedRod2", 1), ("SlotSelectedLine2", 1), ("Slot2LineLife2", 3)))
		{
			// Cat 2 takes cat 1's idle time and the scene is reloaded, so the menu starts with
			// both catches waiting.
			EncryptedPlayerPrefs.SetString("IdleTime2", EncryptedPlayerPrefs.GetString("IdleTime1"));
			Player.LoadScene(0);
			Player.Wait(6);
			Play();
			Player.Tap("OkSellButton");
			Player.Wait(3);
			Player.Tap("CatsButton2");
			Player.Wait(3);
			Player.Tap("TreasureGameLogic/PauseButton");
			Player.Wait(0.5f);
			// Pausing sets Time.timeScale to 0, and resuming sets it back to 1.
			Assert.Equal(0, Time.timeScale);
			Player.Tap("TreasureGameLogic/PauseOverlay/ResumeButton");
			Player.Wait(0.5f);
			Assert.Equal(1, Time.timeScale);
			Player.Tap("TreasureGameLogic/PauseButton");
			Player.Wait(0.5f);
			// Release and then YesQuit leave the game: cat 2's catch and idle time are deleted,
			// its line keeps life 3 and Treasures index 0 stays '0'.
			Player.Tap("TreasureGameLogic/PauseOverlay/ReleaseButton");
			Player.Wait(0.5f);
			Player.Tap("TreasureGameLogic/PauseOverlay/YesQuit");
			Player.Wait(3);
			Assert.True(Shown("MainMenu"));
			Assert.False(Shown("TreasureGameLogic"));
			Assert.False(EncryptedPlayerPrefs.HasKey("PossibleCaptureFish2"));
			Assert.False(EncryptedPlayerPrefs.HasKey("IdleTime2"));
			Assert.Equal(3, Game.Int("Slot2LineLife2"));
			Assert.Equal('0', EncryptedPlayerPrefs.GetString("Treasures")[0]);
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	// a jar pays by the catch's level (money: 150 + 100 a level, jewels: level + 1); PowerUp2 doubles the level progress
	[Fact]
	public void JarsPayCoinsOrGemsByLevelAndPowerUp2DoublesProgress()
	{
		// The rewards match a level-2 catch: 150 + 2 × 100 = 350 coins and 2 + 1 = 3 jewels. With
		// PowerUp2 the level progress is 2, without it 1. Jars leave all 12 Treasures marks at
		// '0'.
		using (var game = CatchTests.Ready(-4, 2, ("PossibleTreasure1", -1), ("PowerUp2", 1)))
		{
			int coins = Game.Int("coin_currency_ID");
			Play();
			Assert.Equal(2, Game.Int("FishestoLevel"));
			Player.Tap("OkSellButton");
			Player.Wait(3);
			Assert.Equal(coins + 350, Game.Int("coin_currency_ID"));
			Assert.Equal(new string('0', 12), EncryptedPlayerPrefs.GetString("Treasures"));
		}
		using (var game = CatchTests.Ready(-4, 2, ("PossibleTreasure1", -2)))
		{
			int gems = Game.Int("jewel_currency_ID");
			Play();
			Assert.Equal(1, Game.Int("FishestoLevel"));
			Player.Tap("OkSellButton");
			Player.Wait(3);
			Assert.Equal(gems + 3, Game.Int("jewel_currency_ID"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void TheTimerRunningOutBreaksTheLineAndLoses()
	{
		using (var game = CatchTests.Ready(-4, 1, ("PossibleTreasure1", -1), ("MagnetTutorial", 3)))
		{
			Player.Tap("CatsButton1");
			Player.Wait(3);
			// The timer reads 49 three seconds after the tap, and the game is still running 45
			// seconds later. By 60 seconds it has ended, with the line's life untouched and no
			// level progress.
			Assert.Contains("Timer: \"49\"", Player.Show("TreasureGameLogic"));
			Player.Wait(45);
			Assert.True(Shown("TreasureGameLogic"));
			Player.Wait(15);
			Assert.True(Shown("MainMenu"));
			Assert.False(Shown("CaptureBanner"));
			Assert.False(EncryptedPlayerPrefs.HasKey("PossibleCaptureFish1"));
			Assert.Equal(0, Game.Int("FishestoLevel"));
			Assert.Equal(3, Game.Int("Slot1LineLife1"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}
}
