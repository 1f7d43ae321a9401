/*
 * Starts a new save with tutorial -1 and checks the values seeded once the splash is gone, along
 * with the menu. It then sets the coins and reopens the same save to see them kept and shown.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstStartSeedsTheSaveAndShowsTheMainMenu()
	{
		string dir;
		using (var game = new Game(tutorial: -1))
		{
			dir = game.dir;
			Assert.True(Player.Find("Splash").activeSelf);
			Player.Wait(6);
			Assert.False(Player.Find("Splash").activeInHierarchy);
			Assert.Equal(1, Game.Int("Level"));
			Assert.Equal(10, Game.Int("BaitQuantity0"));
			Assert.Equal(1, Game.Int("Slot1Rod1"));
			Assert.Equal(1, Game.Int("Slot1Line1"));
			Assert.Equal(new string('0', 158), EncryptedPlayerPrefs.GetString("FishNumbers"));
			int climate = Game.Int("ActualClimate");
			Assert.InRange(climate, 1, 8);
			for (int i = 0; i < 5; i++)
				Assert.True(EncryptedPlayerPrefs.HasKey("DailyFishes" + i));
			var menu = Player.Show("MainMenu");
			Assert.Contains("Coins: \"0\"", menu);
			Assert.Contains("Meow! Welcome to the dock!", Player.Show("TutorialButton"));
			Assert.DoesNotContain("Exception", game.Out());
			EncryptedPlayerPrefs.SetInt("coin_currency_ID", 123);
			Player.Wait(1);
		}
		using (var game = new Game(dir))
		{
			Player.Wait(6);
			// The 123 coins set before the first game was disposed survive into this session and
			// appear on the store button.
			Assert.Equal(123, Game.Int("coin_currency_ID"));
			Assert.Contains("Coins: \"123\"", Player.Show("MainMenu/StoreButton"));
		}
	}
}
