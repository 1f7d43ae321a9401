using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class WeatherTests
{
	static readonly string[] Names = { "day", "night", "storm", "starry night", "sunny day", "red moon", "dusk fog", "water fest" };
	/// <summary>
	/// The clock as HHmm, e.g. 14:30 gives 1430, so 600 means 06:00.
	/// </summary>
	static int Hour { get { return int.Parse(DateTime.Now.ToString("HHmm")); } }

	// today's five fish are of today's climate and the banner, when open, shows them
	static void AssertDailyFish()
	{
		string banner = Player.Show("WeatherBanner/DailyFishes");
		for (int i = 0; i < 5; i++)
		{
			int id = Game.Int("DailyFishes" + i);
			Assert.Equal(Game.Int("ActualClimate"), GameLogic.Instance.fishes[id].climateNumber);
			if (Player.Find("WeatherScreen").activeSelf) Assert.Contains("sprite fish" + id + " ", banner);
		}
	}

	[Fact]
	public void TheWeatherBannerShowsTodaysFishAndAnAdChangesTheClimateAndScenery()
	{
		string dir = null;
		// Read once, so all three rounds share the same time of day.
		bool day = Hour >= 600 && Hour <= 1759;
		// the ad rolls another climate of the same time of day: from each pair to one of the other two
		foreach (int from in new[] { 1, 3, 5 })
		{
			// Odd climates are day and even ones night. From 1, 3 and 5 each round starts at that
			// climate or the night one after it.
			int start = day ? from : from + 1;
			using (var game = new Game(dir))
			{
				// All three rounds share one save directory.
				dir = game.dir;
				EncryptedPlayerPrefs.SetInt("Level", 1);
				Player.Wait(6);
				Assert.Contains("sprite sky " + Names[Game.Int("ActualClimate") - 1], Player.Show("BGMainMenu/Sky"));
				Player.Tap("MainMenu/WeatherButton");
				Player.Wait(1);
				Assert.Contains("Text: \"Today's fish\"", Player.Show("WeatherBanner"));
				AssertDailyFish();
				// The climate is set after the banner opens, so the ad starts from the chosen
				// value.
				EncryptedPlayerPrefs.SetInt("ActualClimate", start);
				Player.Tap("ChangeClimate");
				Player.Wait(3);
				int now = Game.Int("ActualClimate");
				// (c + 1) / 2 gives the pair: 1 and 2 give 1, 3 and 4 give 2, 5 and 6 give 3.
				// Starting at 3, the result must come from pair 1 or 3.
				Assert.NotEqual((start + 1) / 2, (now + 1) / 2);
				Assert.InRange(now, 1, 6);
				// The parity keeps the time of day: odd by day, even by night.
				Assert.Equal(day ? 1 : 0, now % 2);
				Assert.Contains("sprite sky " + Names[now - 1], Player.Show("BGMainMenu/Sky"));
				// a storm keeps the sun that it finds (ClimateLogic sets no astro for 3), grown
				Assert.Contains(now == 3 ? "SunRig: scale 1.85 1.85 1" : "sprite astro " + Names[now - 1], Player.Show("BGMainMenu/SunRig"));
				Assert.Contains("sprite weather " + Names[now - 1], Player.Show("MainMenu/WeatherButton"));
				AssertDailyFish();
				// the banner opens again with the new fish (to 1 or 2 it first waits for every star and raindrop to
				// die out, longer than here: see the night below)
				if (Game.Int("ActualClimate") > 2) Assert.True(Player.Find("WeatherScreen").activeSelf);
				Assert.DoesNotContain("Exception", game.Out());
			}
		}
		// at night (the clock's zone set to 22:00) a second ad in the same game: from the stars that the first one
		// brought back to night, the stars stop and the banner opens again
		int offset = (46 - DateTime.UtcNow.Hour) % 24;
		// East zones stop at +14, so larger offsets go west. UTC 03 gives 19, which becomes
		// Etc/GMT+5, i.e. UTC-5, reaching 22:00 the day before.
		Environment.SetEnvironmentVariable("TZ", offset > 14 ? "Etc/GMT+" + (24 - offset) : "Etc/GMT-" + offset);
		// Drops the cached local zone so the new TZ takes effect. The finally does the same after
		// clearing TZ.
		TimeZoneInfo.ClearCachedData();
		try
		{
			using (var game = new Game())
			{
				Player.Wait(6);
				Player.Tap("MainMenu/WeatherButton");
				Player.Wait(1);
				EncryptedPlayerPrefs.SetInt("ActualClimate", 6);
				Player.Tap("ChangeClimate");
				// The night change waits longer (8 s) than the day rounds (3 s).
				Player.Wait(8);
				Assert.Equal(4, Game.Int("ActualClimate"));
				Player.Tap("CancelWeather");
				Player.Wait(1);
				Player.Tap("MainMenu/WeatherButton");
				Player.Wait(1);
				Player.Tap("ChangeClimate");
				Player.Wait(8);
				Assert.Equal(2, Game.Int("ActualClimate"));
				Assert.True(Player.Find("WeatherScreen").activeSelf);
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("TZ", null);
			TimeZoneInfo.ClearCachedData();
		}
		Environment.SetEnvironmentVariable("UNITY_NETWORK", "none");
		try
		{
			using (var game = new Game())
			{
				Player.Wait(6);
				Player.Tap("MainMenu/WeatherButton");
				Player.Wait(1);
				int climate = Game.Int("ActualClimate");
				Player.Tap("ChangeClimate");
				Player.Wait(2);
				Assert.Equal(climate, Game.Int("ActualClimate"));
				// Offline the ad does not run: the climate stays and the button turns grey.
				Assert.Equal("ChangeClimate.blackWhite", Player.Find("ChangeClimate").GetComponent<SpriteRenderer>().material.name);
			}
		}
		finally { Environment.SetEnvironmentVariable("UNITY_NETWORK", null); }
	}

	[Fact]
	public void TheClockTurnsDayDuskOrNightAndOpensTheWeatherBanner()
	{
		using (var game = new Game())
		{
			EncryptedPlayerPrefs.SetInt("Level", 1);
			Player.Wait(6);
			int hour = Hour;
			// Night runs from 19:00 to 05:59, dusk from 17:00 to 18:59.
			bool night = hour >= 1900 || hour < 600, dusk = hour >= 1700 && hour < 1900;
			// the save says the other time of day (a day of several logins, so dusk comes too)
			EncryptedPlayerPrefs.SetInt("DayNight", night ? 0 : 1);
			EncryptedPlayerPrefs.SetInt("DaysLogged", 2);
			Player.Wait(1.5f);
			int climate = Game.Int("ActualClimate");
			if (dusk) Assert.Equal(7, climate);
			else Assert.Contains(climate, night ? new[] { 2, 4, 6 } : new[] { 1, 3, 5 });
			Assert.Equal(dusk ? 2 : night ? 1 : 0, Game.Int("DayNight"));
			// EndTime is read from plain PlayerPrefs, not the encrypted ones, and falls on the
			// next day.
			Assert.Equal(DateTime.Now.Date.AddDays(1), DateTime.Parse(PlayerPrefs.GetString("EndTime")).Date);
			Assert.True(Player.Find("WeatherScreen").activeSelf);
			Assert.Contains("sprite weather " + Names[climate - 1], Player.Show("MainMenu/WeatherButton"));
			if (!dusk) AssertDailyFish();
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void TheRedEnvelopeOpensTheEventAndComesBackLaterEachTime()
	{
		using (var game = new Game())
		{
			EncryptedPlayerPrefs.SetInt("Level", 5);
			EncryptedPlayerPrefs.SetInt("RodLaunches", 5);
			Player.Wait(7);
			// Each click pushes the envelope further away: 1 hour, 6 hours, 2 days. The range
			// allows a minute of test time.
			var waits = new[] { TimeSpan.FromHours(1), TimeSpan.FromHours(6), TimeSpan.FromDays(2) };
			for (int n = 1; n <= 3; n++)
			{
				Player.Tap("RedEnvelopeButton");
				Player.Wait(1);
				Assert.Equal(n, Game.Int("ClickedRedEnvelope"));
				Assert.True(Player.Find("EventScreen").activeSelf);
				Player.Tap("CancelEventBanner");
				Player.Wait(6);
				Assert.False(Player.Find("MainMenu/RedEnvelope").activeSelf);
				var next = DateTime.Parse(EncryptedPlayerPrefs.GetString("RedEnvelope"));
				Assert.InRange(next - DateTime.Now, waits[n - 1] - TimeSpan.FromMinutes(1), waits[n - 1]);
				// that time has passed: it is back
				Player.Find("MainMenu/RedEnvelope").SetActive(true);
			}
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void DuringTheEventTheWeatherButtonOpensTheEventBanner()
	{
		using (var game = new Game())
		{
			// the event's start (not in the game's code) sets the climate and when the event ends
			EncryptedPlayerPrefs.SetInt("Level", 1);
			EncryptedPlayerPrefs.SetInt("ActualClimate", 8);
			EncryptedPlayerPrefs.SetString("EventEnd", DateTime.Now.AddHours(1).ToString());
			Player.Wait(6);
			// One hour left shows as 00:5x once the first seconds have passed.
			Assert.Contains("EventTimer: \"00:5", Player.Show("MainMenu/WeatherButton"));
			Player.Tap("MainMenu/WeatherButton");
			Player.Wait(1);
			Assert.False(Player.Find("WeatherScreen").activeSelf);
			string banner = Player.Show("EventBanner");
			Assert.Contains("EventText", banner);
			Assert.Contains("Timer: \"00:5", banner);
			Assert.DoesNotContain("Exception", game.Out());
		}
	}
}
