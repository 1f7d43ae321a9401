using System;
using System.IO;
using UnityEngine;
using Xunit;

public class CloudTests
{
	// a cloud save copied beside an empty save: a fresh install of the same player
	static string FreshInstall(string dir)
	{
		// A new empty folder holding only cloud.json: the same player on a device with no local
		// save.
		var fresh = Directory.CreateTempSubdirectory("game").FullName;
		File.Copy(Path.Combine(dir, "cloud.json"), Path.Combine(fresh, "cloud.json"));
		return fresh;
	}

	// nothing reaches the cloud during the tutorial; after it every change does (treasures too); a fresh install is
	// offered the cloud save at start and Yes, before the splash ends, brings it back with its daily rewards
	[Fact]
	public void ChangesAfterTheTutorialAreSavedAndAFreshInstallRestoresThem()
	{
		string dir;
		using (var game = new Game(tutorial: -1))
		{
			dir = game.dir;
			Player.Wait(6);
			EncryptedPlayerPrefs.SetInt("coin_currency_ID", 50);
			// Still in the tutorial, so the 50 coins never reach the cloud.
			Assert.False(NPBinding.CloudServices.HasKey("coin_currency_ID"));
			// Tutorial 9 ends the tutorial; every change from here on is copied to the cloud.
			EncryptedPlayerPrefs.SetInt("Tutorial", 9);
			EncryptedPlayerPrefs.SetInt("coin_currency_ID", 1234);
			// Fish 2 caught at level 1: the "1 fish" the restore dialog counts.
			EncryptedPlayerPrefs.SetString("FishNumbers", "0010" + new string('0', 154));
			EncryptedPlayerPrefs.SetString("Treasures", "010000000000");
			EncryptedPlayerPrefs.SetInt("DailyRewards", 1);
			Assert.Equal(1234, NPBinding.CloudServices.GetLong("coin_currency_ID"));
			Assert.Equal("010000000000", NPBinding.CloudServices.GetString("Treasures"));
		}
		using (var game = new Game(FreshInstall(dir)))
		{
			Player.Wait(1);
			// Coins are shown grouped by thousands: 1234 reads "1,234".
			Assert.Contains("dialog \"Restore\": A saved game was found: 1 fish, 1,234 coins, 0 gems. Restore it? [No] [Yes]", game.Out());
			// Answered before the splash ends, as restoring at start requires.
			Player.Press("Yes");
			Player.Wait(7);
			Assert.Equal(1234, Game.Int("coin_currency_ID"));
			Assert.Equal('1', EncryptedPlayerPrefs.GetString("FishNumbers")[2]);
			Assert.Equal("010000000000", EncryptedPlayerPrefs.GetString("Treasures"));
			Assert.Equal(9, Game.Int("Tutorial"));
			Assert.Equal(1, Game.Int("RestoreSuccess"));
			Assert.Contains("Coins: \"1,234\"", Player.Show("MainMenu/StoreButton"));
			Player.Tap("MainMenu/DailyRewardsButton");
			Player.Wait(1);
			Assert.Contains("Tick: sprite tick", Player.Show("DailyRewardsBanner/Days/Day1"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	// settings' restore replaces this game with the cloud save, once; offline it is refused, and no restore is offered at start
	[Fact]
	public void SettingsRestoreWorksOnceAndIsRefusedOffline()
	{
		using (var game = new Game())
		{
			Player.Wait(6);
			EncryptedPlayerPrefs.SetInt("coin_currency_ID", 10);
			Assert.Equal(10, NPBinding.CloudServices.GetLong("coin_currency_ID"));
			var fresh = FreshInstall(game.dir);
			// Set before the offline games start; cleared in finally so later tests have the
			// network.
			Environment.SetEnvironmentVariable("UNITY_NETWORK", "none");
			try
			{
				using (var offline = new Game(fresh))
				{
					Player.Wait(6);
					// Offline, no restore is offered at start.
					Assert.DoesNotContain("dialog", offline.Out());
					// Saved so the second offline game starts past the tutorial.
					EncryptedPlayerPrefs.SetInt("Tutorial", 9);
				}
				using (var offline = new Game(fresh))
				{
					Player.Wait(6);
					Player.Tap("SettingsButton");
					Player.Wait(1);
					Player.Tap("RestoreButton");
					Assert.Contains("dialog \"Error\": Could not connect. [OK]", offline.Out());
					Player.Press("OK");
				}
			}
			finally
			{
				Environment.SetEnvironmentVariable("UNITY_NETWORK", null);
			}
		}
		using (var game = new Game())
		{
			Player.Wait(6);
			// Written straight to the cloud, so the restore must bring back 777 and not the local
			// coins.
			NPBinding.CloudServices.SetLong("coin_currency_ID", 777);
			Player.Tap("SettingsButton");
			Player.Wait(1);
			Player.Tap("RestoreButton");
			Assert.Contains("dialog \"Restore\": Cloud save: 0 fish, 777 coins", game.Out());
			Player.Press("Yes");
			Player.Wait(7);
			Assert.Equal(777, Game.Int("coin_currency_ID"));
			Player.Tap("SettingsButton");
			Player.Wait(1);
			Player.Tap("RestoreButton");
			// A second restore offers nothing: restore works once.
			Assert.DoesNotContain("dialog", game.Out());
		}
	}
}
