/*
 * Exercises the daily rewards banner and the special chest by writing the date keys FirstDayCicle
 * and LoginDay relative to today, giving the game just over a second to reread them, then tapping
 * through the banner. Collect opens the banner, picks a day and presses Collect or CollectAd,
 * leaving it open for Close.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

public class DailyTests
{
	/// <summary>
	/// Midnight of today plus days in the invariant format ("MM/dd/yyyy 00:00:00"); Day(0) is also
	/// compared to what the game writes back.
	/// </summary>
	static string Day(int days) { return DateTime.Now.Date.AddDays(days).ToString(CultureInfo.InvariantCulture); }

	static void Collect(int day, string button)
	{
		Player.Tap("MainMenu/DailyRewardsButton");
		Player.Wait(1);
		Player.Tap("Day" + day);
		Player.Wait(1);
		Player.Tap(button);
		Player.Wait(1);
	}

	static void Close()
	{
		Player.Tap("CancelDailyRewards");
		Player.Wait(1);
	}

	[Fact]
	public void CollectTodayThenTwiceAfterAnAdTheNextDay()
	{
		using (var game = new Game())
		{
			EncryptedPlayerPrefs.SetInt("Level", 1);
			Player.Wait(6);
			Assert.Contains("Dot: sprite dot", Player.Show("MainMenu/DailyRewardsButton"));
			Collect(1, "Collect");
			// Day 1 gives 100 coins, starting from 0.
			Assert.Equal(100, Game.Int("coin_currency_ID"));
			Assert.Equal(1, Game.Int("DailyRewards"));
			Assert.Contains("Tick: sprite tick", Player.Show("DailyRewardsBanner/Days/Day1"));
			Assert.Contains("Day2: collider off", Player.Show("DailyRewardsBanner/Days/Day2"));
			Close();
			Assert.DoesNotContain("sprite dot", Player.Show("MainMenu/DailyRewardsButton"));

			// a day later (the cycle started yesterday): day 2 is due, the ad doubles it
			EncryptedPlayerPrefs.SetString("FirstDayCicle", Day(-1));
			Player.Wait(1.1f);
			Assert.Contains("Dot: sprite dot", Player.Show("MainMenu/DailyRewardsButton"));
			Collect(2, "CollectAd");
			Close();
			// 100 from day 1 plus 300 from day 2 collected with the ad.
			Assert.Equal(400, Game.Int("coin_currency_ID"));
			Assert.Equal(2, Game.Int("DailyRewards"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void DaysFiveAndTenGiveGemsTheCycleRestartsAfterDayTenOrAMissedDay()
	{
		using (var game = new Game())
		{
			EncryptedPlayerPrefs.SetInt("Level", 1);
			// Four days collected and a cycle that began four days ago: day 5 is due today.
			EncryptedPlayerPrefs.SetInt("DailyRewards", 4);
			EncryptedPlayerPrefs.SetString("FirstDayCicle", Day(-4));
			Player.Wait(6);
			Collect(5, "Collect");
			Close();
			// Day 5 gives 3 gems; day 10 with the ad adds 10, for 13, and neither gives coins.
			Assert.Equal(3, Game.Int("jewel_currency_ID"));
			EncryptedPlayerPrefs.SetInt("DailyRewards", 9);
			EncryptedPlayerPrefs.SetString("FirstDayCicle", Day(-9));
			Player.Wait(1.1f);
			Collect(10, "CollectAd");
			Close();
			Assert.Equal(13, Game.Int("jewel_currency_ID"));
			Assert.Equal(0, Game.Int("coin_currency_ID"));
			Assert.Equal(10, Game.Int("DailyRewards"));

			// ten days done: the next day starts a new cycle
			EncryptedPlayerPrefs.SetString("FirstDayCicle", Day(-10));
			Player.Wait(1.1f);
			Assert.Equal(0, Game.Int("DailyRewards"));
			Assert.Equal(Day(0), EncryptedPlayerPrefs.GetString("FirstDayCicle"));
			Assert.Contains("Dot: sprite dot", Player.Show("MainMenu/DailyRewardsButton"));

			// a missed day starts it again too
			EncryptedPlayerPrefs.SetInt("DailyRewards", 3);
			EncryptedPlayerPrefs.SetString("FirstDayCicle", Day(-5));
			Player.Wait(1.1f);
			Assert.Equal(0, Game.Int("DailyRewards"));
			Assert.Equal(Day(0), EncryptedPlayerPrefs.GetString("FirstDayCicle"));
		}
	}

	[Fact]
	public void TheSpecialChestOpensOnceItsDaysHavePassed()
	{
		// Kept so the second Game reopens the same save.
		string dir;
		using (var game = new Game())
		{
			dir = game.dir;
			EncryptedPlayerPrefs.SetInt("Level", 1);
			// Two days left with a last login yesterday: the start counts one day off, leaving 1,
			// and the chest stays shut.
			EncryptedPlayerPrefs.SetInt("SpecialTreasure", 2);
			EncryptedPlayerPrefs.SetInt("GiftSpecialTreasure", 5);
			EncryptedPlayerPrefs.SetString("LoginDay", Day(-1));
			Player.Wait(6);
			Assert.Equal(1, Game.Int("SpecialTreasure"));
			Player.Tap("MainMenu/DailyRewardsButton");
			Player.Wait(1);
			Assert.Contains("Count: \"1\"", Player.Show("DailyRewardsBanner/YellowTag"));
			Assert.Contains("Chest: collider off", Player.Show("DailyRewardsBanner/Chest"));
			Player.Tap("CancelDailyRewards");
			Player.Wait(1);
		}
		// the next day
		EncryptedPlayerPrefs.SetString("LoginDay", Day(-1));
		using (var game = new Game(dir))
		{
			Player.Wait(6);
			// The count has reached 0; tapping the chest gives 300 coins and 4 gems and starts a
			// new wait of 3, 5 or 7 days, copied to GiftSpecialTreasure and the tag.
			Assert.Equal(0, Game.Int("SpecialTreasure"));
			Player.Tap("MainMenu/DailyRewardsButton");
			Player.Wait(1);
			Player.Tap("DailyRewardsBanner/Chest");
			Player.Wait(1);
			Assert.Equal(300, Game.Int("coin_currency_ID"));
			Assert.Equal(4, Game.Int("jewel_currency_ID"));
			Assert.Contains(Game.Int("SpecialTreasure"), new[] { 3, 5, 7 });
			Assert.Equal(Game.Int("SpecialTreasure"), Game.Int("GiftSpecialTreasure"));
			Assert.Contains("Count: \"" + Game.Int("SpecialTreasure") + "\"", Player.Show("DailyRewardsBanner/YellowTag"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}
}
