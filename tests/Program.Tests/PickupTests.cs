/*
 * Each test starts a game in a using block so it is disposed at the end, and seeds saved values
 * before the first Player.Wait. It then taps objects by name and checks saved ints, the text
 * Player.Show returns and the log from game.Out(). SettingsTests.Menu supplies a game that has
 * already waited onto the main menu.
 */
using UnityEngine;
using Xunit;

// The main menu's pickups and banners, and quitting with the back key.
public class PickupTests
{
	[Fact]
	public void TheBottleCountsForItsTaskSilentlyWhenSoundIsOffAndTheEnvelopeGivesAnAd()
	{
		using (var game = new Game())
		{
			// Task 3 with one step left, so the single bottle tap below finishes it; SFX 0, kept
			// in plain PlayerPrefs, turns sound off.
			EncryptedPlayerPrefs.SetInt("RodLaunches", 5);
			EncryptedPlayerPrefs.SetInt("ActualTask", 3);
			EncryptedPlayerPrefs.SetInt("Steps", 1);
			PlayerPrefs.SetInt("SFX", 0);
			Player.Wait(26);
			Player.Tap("BottleButton");
			// With SFX at 0, the fourth AudioSource on the main camera stays at volume 0 when the
			// bottle is tapped.
			Assert.Equal(0f, Camera.main.GetComponents<AudioSource>()[3].volume);
			Assert.Contains(Game.Int("coin_currency_ID"), new[] { 15, 20, 25 });
			Assert.Equal(0, Game.Int("Steps"));
			Assert.Contains("Text: \"Task complete!\"", Player.Show("MainMenu/TaskButton"));
			Player.Wait(1.5f);
			Assert.False(Player.Find("MainMenu/Bottle").activeSelf);
			// The coins after the bottle are the baseline: the envelope's rewarded ad adds 100 to
			// them, and GiveCoins adds 10 more on top.
			int coins = Game.Int("coin_currency_ID");
			Player.Wait(40);
			Player.Tap("EnvelopeButton");
			Player.Wait(0.5f);
			Assert.Contains("ad shown: rewardedVideo", game.Out());
			Assert.Equal(coins + 100, Game.Int("coin_currency_ID"));
			Assert.False(Player.Find("MainMenu/Envelope").activeSelf);
			Assert.Equal(Vector3.one, Player.Find("EnvelopeButton").transform.localScale);
			Player.Tap("GiveCoins");
			Assert.Equal(coins + 110, Game.Int("coin_currency_ID"));
		}
	}

	[Fact]
	public void TheNextUpdateBannerClosesAndGivesTheMenuBack()
	{
		using (var game = SettingsTests.Menu())
		{
			Player.Find("NextUpdateScreen").SetActive(true);
			Player.Tap("CancelNextUpdate");
			Player.Wait(0.5f);
			Assert.False(Player.Find("NextUpdateScreen").activeSelf);
		}
	}

	[Fact]
	public void BackOnTheMenuAsksToQuitOnlyWhenNothingIsOpen()
	{
		using (var game = SettingsTests.Menu())
		{
			Player.Tap("SettingsButton");
			Player.Wait(0.5f);
			// With settings open, back only closes them and leaves the exit dialog shut; the next
			// back, on a bare menu, asks to quit.
			Player.Back();
			Player.Wait(0.5f);
			Assert.False(Player.Find("SettingsScreen").activeSelf);
			Assert.False(Player.Find("ExitDialog").activeSelf);
			Player.Back();
			Player.Wait(0.5f);
			Assert.Contains("Question: \"Quit the game?\"", Player.Show("ExitDialog"));
			Assert.Contains("SettingsButton: collider off", Player.Show("MainMenu"));
			Player.Back();
			Player.Wait(0.5f);
			Assert.False(Player.Find("ExitDialog").activeSelf);
			Assert.Contains("SettingsButton: collider on", Player.Show("MainMenu"));
			Player.Back();
			Player.Wait(0.5f);
			// The fourth back reopens the dialog that the third closed, and YesExit then ends the
			// game.
			Player.Tap("YesExit");
			Assert.True(Player.Ended);
		}
	}

	// during the tutorial the settings button is hidden: back opens nothing, the cat stays locked
	[Fact]
	public void BackDuringTheTutorialOpensNothing()
	{
		using (var game = new Game(tutorial: -1))
		{
			Player.Wait(6);
			Player.Back();
			Player.Wait(0.5f);
			Assert.False(Player.Find("ExitDialog").activeSelf);
			Assert.Contains("CatsButton1: collider off", Player.Show("MainMenu/Spot1"));
		}
	}
}
