/*
 * Exercises the settings banner's Google buttons, once signed in and once offline. OpenSettings
 * waits out the start and then opens settings. Material reads the GoogleConnect sprite's shared
 * material name, which ends in pixelPerfect while GoogleSignIn is 1 and in blackWhite after a
 * sign-out or a failed sign-in.
 */
using System;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	static string Material() { return Player.Find("GoogleConnect").GetComponent<SpriteRenderer>().sharedMaterial.name; }

	static void OpenSettings()
	{
		Player.Wait(6);
		Player.Tap("SettingsButton");
		Player.Wait(1);
	}

	// signed in at start: GoogleConnect signs out and in again; the achievements button signs in when needed and shows
	// the progress the game reported; the leaderboard
	[Fact]
	public void SignOutAndInAndShowAchievementsAndLeaderboard()
	{
		using (var game = new Game())
		{
			// Level 9 with 23 fish toward the next level levels up at start, so the achievements
			// list reports "You have potential!" complete at 10 steps.
			EncryptedPlayerPrefs.SetInt("Level", 9);
			EncryptedPlayerPrefs.SetInt("FishestoLevel", 23);
			OpenSettings();
			Assert.Equal("GoogleConnect.pixelPerfect", Material());
			Player.Tap("GoogleConnect");
			Assert.Contains("google sign-out", game.Out());
			Assert.Equal(0, Game.Int("GoogleSignIn"));
			Assert.Equal("GoogleConnect.blackWhite", Material());
			Player.Tap("GoogleAchievementButton");
			Player.Wait(1);
			var shown = game.Out();
			Assert.Contains("firebase sign-in", shown);
			Assert.Contains("  \"You have potential!\": 100% of 10 steps", shown);
			Assert.Equal(1, Game.Int("GoogleSignIn"));
			Player.Tap("GoogleLeaderboardButton");
			Assert.Contains("leaderboard \"Captured Fishes\" (ALL_TIME)", game.Out());
			// Two taps sign out and then back in; after the wait the button is coloured again and
			// GoogleSignIn is back at 1.
			Player.Tap("GoogleConnect");
			Player.Tap("GoogleConnect");
			Player.Wait(1);
			Assert.Equal("GoogleConnect.pixelPerfect", Material());
			Assert.Equal(1, Game.Int("GoogleSignIn"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	// offline: the button stays grey, the achievements button says it can't connect, nothing signs in
	[Fact]
	public void OfflineNothingSignsIn()
	{
		// UNITY_NETWORK set to "none" runs the game offline, and the finally clears it so later
		// tests run online again.
		Environment.SetEnvironmentVariable("UNITY_NETWORK", "none");
		try
		{
			using (var game = new Game())
			{
				OpenSettings();
				Assert.Equal("GoogleConnect.blackWhite", Material());
				Player.Tap("GoogleAchievementButton");
				Assert.Contains("dialog \"Error\": Could not connect. [OK]", game.Out());
				Player.Press("OK");
				Player.Tap("GoogleLeaderboardButton");
				Player.Tap("GoogleConnect");
				Player.Wait(1);
				var shown = game.Out();
				Assert.Contains("google sign-in failed", shown);
				Assert.DoesNotContain("leaderboard", shown);
				Assert.Equal("GoogleConnect.blackWhite", Material());
				Assert.NotEqual(1, Game.Int("GoogleSignIn"));
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("UNITY_NETWORK", null);
		}
	}
}
