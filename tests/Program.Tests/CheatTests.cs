using System.Reflection;
using UnityEngine;
using Xunit;

// Job 29: ModifyPlayerPrefs' inspector switches, off in the scene, do what they say when its Awake reads them on.
public class CheatTests
{
	[Fact]
	public void TheSwitchesGiveCoinsGemsALevelEveryFishASlotAndLaunches()
	{
		using (var game = SettingsTests.Menu())
		{
			var mod = Player.Find("ModifyPlayerPrefs").GetComponent<ModifyPlayerPrefs>();
			Assert.False(mod.coinsGive || mod.jewelsGive || mod.level || mod.allFishes || mod.activateSlotCat2 || mod.rodLaunches);
			mod.coinsGive = mod.jewelsGive = mod.level = mod.allFishes = mod.activateSlotCat2 = mod.rodLaunches = true;
			mod.coins = 1000;
			mod.jewels = 50;
			mod.levelNumber = 10;
			mod.rodLaunchesNumber = 7;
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
}
