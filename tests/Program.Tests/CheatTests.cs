using System.Reflection;
using UnityEngine;
using Xunit;

// ModifyPlayerPrefs' inspector switches, off in the scene, do what they say when its Awake reads them on; its
// three buttons, pressed while the game runs, set cat 1's catch, its treasure and the climate.
public class CheatTests
{
	[Fact]
	public void TheSwitchesGiveCoinsGemsALevelEveryFishASlotAndLaunches()
	{
		using (var game = SettingsTests.Menu())
		{
			var mod = Player.Find("ModifyPlayerPrefs").GetComponent<ModifyPlayerPrefs>();
			Assert.False(mod.coinsGive || mod.jewelsGive || mod.level || mod.allFishes || mod.activateSlotCat2 || mod.rodLaunches);
			// The switches are set before Awake runs again, since only Awake reads them.
			mod.coinsGive = mod.jewelsGive = mod.level = mod.allFishes = mod.activateSlotCat2 = mod.rodLaunches = true;
			mod.coins = 1000;
			mod.jewels = 50;
			mod.levelNumber = 10;
			mod.rodLaunchesNumber = 7;
			// Awake is private and the scene already ran it with every switch off, so it is called
			// here by reflection.
			typeof(ModifyPlayerPrefs).GetMethod("Awake", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mod, null);
			Player.Wait(3);
			Assert.Equal(1000, Game.Int("coin_currency_ID"));
			Assert.Equal(50, Game.Int("jewel_currency_ID"));
			Assert.Equal(10, Game.Int("Level"));
			Assert.DoesNotContain("0", EncryptedPlayerPrefs.GetString("FishNumbers"));
			Assert.Equal(1, Game.Int("ExtraSlot"));
			Assert.Equal(1, Game.Int("Slot2Rod1"));
			Assert.Equal(7, Game.Int("RodLaunches"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	// after Ready: SetFish makes the catch that fish, SetClimate turns the weather at once, SetTreasure picks the magnet's
	[Fact]
	public void TheButtonsSetTheCatchTheClimateAndTheTreasure()
	{
		using (var game = IdleTests.Fishing())
		{
			var mod = Player.Find("ModifyPlayerPrefs").GetComponent<ModifyPlayerPrefs>();
			mod.fish = 60;
			mod.fishLevel = 2;
			// A climate other than the current one, so the change shows on the weather button.
			mod.climate = Game.Int("ActualClimate") == 4 ? 5 : 4;
			Player.Send("ModifyPlayerPrefs", "SetFish");
			Player.Send("ModifyPlayerPrefs", "SetClimate");
			Player.Wait(1);
			Assert.Contains("sprite weather " + (mod.climate == 4 ? "starry night" : "sunny day"), Player.Show("MainMenu/WeatherButton"));
			// Waits until the catch is ready before tapping the cat.
			Player.Wait(10);
			Player.Tap("CatsButton1");
			Player.Wait(3.5f);
			Assert.Contains("Body: sprite fish60 Body", Player.Show("BGMainMenu/Cats/Fish1"));
			Assert.Equal(2, Game.Int("PossibleLevelFish1"));
			Assert.DoesNotContain("Exception", game.Out());
		}
		// One bait 7 and a fresh line, so a single launch can be made.
		using (var game = GearTests.Open(("SelectedBait1", 7), ("BaitQuantity7", 1), ("SlotSelectedLine1", 1), ("Slot1LineLife1", 3)))
		{
			Player.Tap("ReadyButton");
			Player.Wait(1);
			// Set after the launch and before the catch resolves.
			Player.Find("ModifyPlayerPrefs").GetComponent<ModifyPlayerPrefs>().treasure = 7;
			Player.Send("ModifyPlayerPrefs", "SetTreasure");
			Player.Wait(11);
			TreasureTests.Play();
			Assert.Contains("Treasure8: scale 2 2 1, sprite treasure7", Player.Show("CaptureBanner"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}
}
