/*
 * Drives the aquarium's two mini-games through Player taps, drags and waits, and checks their
 * scores, coin payouts, saved best scores and end screens. Each test seeds a save with
 * AquariumTests.Caught and starts a game through Play, which goes the same way to the aquarium as
 * AquariumTests.OpenAquarium. Kids and Piranhas read the live children of scene objects, so the
 * test can act on what the game has spawned. Each test runs inside a Game whose output must hold
 * no "Exception". The screen test sets UNITY_SCREEN and clears it again afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AquariumGameTests
{
	/// <summary>
	/// AquariumGameLogic2.fishSelected is a static field, so a value set by a test that tapped a
	/// fish would stay for the next test; it is set back to -1 before opening the aquarium, tapping
	/// MiniGames and the game's button, and waiting 2.5 s for the game to start.
	/// </summary>
	static void Play(string game)
	{
		AquariumGameLogic2.fishSelected = -1;
		AquariumTests.OpenAquarium();
		Player.Tap("MiniGames");
		Player.Wait(1);
		Player.Tap(game);
		Player.Wait(2.5f);
	}

	/// <summary>
	/// Lists the direct children of the named object in child order; callers pick the ones they
	/// want by activeSelf.
	/// </summary>
	static List<Transform> Kids(string target)
	{
		var t = Player.Find(target).transform;
		var l = new List<Transform>();
		for (int i = 0; i < t.childCount; i++) l.Add(t.GetChild(i));
		return l;
	}

	/// <summary>
	/// A piranha counts as a target only when it is active and its CircleCollider2D is enabled, so
	/// an active one with its collider off is skipped.
	/// </summary>
	static List<GameObject> Piranhas()
	{
		var l = new List<GameObject>();
		foreach (var p in Kids("Piranhas"))
			if (p.gameObject.activeSelf && p.GetComponent<CircleCollider2D>().enabled) l.Add(p.gameObject);
		return l;
	}

	// scaring piranhas scores; one reaching the worm ends it: best score, a coin for every 10 points; retry, home
	[Fact]
	public void PiranhasScoreUntilOneReachesTheWorm()
	{
		using (var game = new Game())
		{
			AquariumTests.Caught((0, '1'));
			Play("PlayMiniGames");
			// Sixty rounds of a quarter second, about 15 s of play, each tapping every piranha
			// that is a target at that moment.
			for (int t = 0; t < 60; t++)
			{
				foreach (var p in Piranhas()) Player.Tap("Piranhas/" + p.name);
				Player.Wait(0.25f);
			}
			// Score and coins are read before the game ends, so the payout at the end can be
			// checked as a difference.
			int score = AquariumGameLogic.score, coins = Game.Int("coin_currency_ID");
			Assert.True(score >= 10, "score " + score);
			Assert.Contains("\"" + score + "\"", Player.Show("AquariumGameLogic/Score"));
			// With no more taps, the 15 s give a piranha time to reach the worm and the end screen
			// time to fade in.
			Player.Wait(15);
			Assert.Contains("Score: \"" + score + "\", animator Fade", Player.Show("AquariumGameLogic/EndComponents"));
			Assert.Equal(score, Game.Int("MaxScore1"));
			// The payout uses integer division: a score of 27 adds 27 / 10 = 2 coins.
			Assert.Equal(coins + score / 10, Game.Int("coin_currency_ID"));
			Player.Tap("RetryMiniGames");
			Player.Wait(3);
			// Retry starts again with the static score back at 0 and the HUD showing.
			Assert.Equal(0, AquariumGameLogic.score);
			Assert.True(Player.Find("AquariumGameLogic/Hud").activeSelf);
			Player.Tap("AquariumGameLogic/Hud/HomeButton");
			Player.Wait(1);
			Assert.False(Player.Find("AquariumGameLogic").activeSelf);
			Assert.True(Player.Find("Aquarium").activeSelf);
			// The best score appears on the mini-games screen, reached again from the aquarium by
			// tapping MiniGames.
			Assert.Contains("BestScore1: \"" + score + "\"", Shown("MiniGames", "MiniGamesScreen"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	/// <summary>
	/// Taps a button, waits a second for the next screen and returns the printout of another
	/// object.
	/// </summary>
	static string Shown(string tap, string show)
	{
		Player.Tap(tap);
		Player.Wait(1);
		return Player.Show(show);
	}

	[Fact]
	public void AGoldenPiranhaGivesThreeCoins()
	{
		using (var game = new Game())
		{
			AquariumTests.Caught((0, '1'));
			Play("PlayMiniGames");
			// The first target piranha is made golden by hand. The loop then taps it with no wait
			// until its lifeFish reaches 0.
			var p = Piranhas()[0].GetComponent<FishGameAquarium>();
			p.golden = true;
			int coins = Game.Int("coin_currency_ID");
			while (p.lifeFish > 0) Player.Tap("Piranhas/" + p.name);
			// Exactly three coins for the golden piranha, and the score rises by one, as for any
			// piranha that is scared off.
			Assert.Equal(coins + 3, Game.Int("coin_currency_ID"));
			Assert.Equal(1, AquariumGameLogic.score);
		}
	}

	// screens of no listed aspect take the 16:9 sizes: on 3:2 the aquarium fish swim across and the balloon game places
	// coins; on an iPhone X's 2.16 the seven coin lanes differ
	[Fact]
	public void OtherScreensKeepTheTankAndTheLanes()
	{
		// The finally clears UNITY_SCREEN even when an assert fails, so later tests get the
		// default screen.
		try
		{
			// 1620x1080 is a 3:2 screen (1620 / 1080 = 1.5).
			Environment.SetEnvironmentVariable("UNITY_SCREEN", "1620x1080");
			using (var game = new Game())
			{
				AquariumTests.Caught((0, '1'));
				AquariumTests.OpenAquarium();
				var fish = Player.Find("AquariumFishes").transform.GetChild(0);
				float min = 0, max = 0;
				// Samples the first fish's local x every half second for 20 s. Going below -5 and
				// above 5 shows that it swims across the tank.
				for (int i = 0; i < 40; i++)
				{
					Player.Wait(0.5f);
					min = Math.Min(min, fish.localPosition.x);
					max = Math.Max(max, fish.localPosition.x);
				}
				Assert.True(min < -5 && max > 5, min + ".." + max);
				// After 10 s of the balloon game, the game must still be running and at least one
				// coin must have its collider on.
				Play("PlayMiniGames2");
				Player.Wait(10);
				Assert.False(Player.Find("AquariumGameLogic2/EndComponents").activeSelf);
				Assert.Contains("Coin: collider on", Player.Show("AquariumGameLogic2/Coins"));
				Assert.DoesNotContain("Exception", game.Out());
			}
			// 2336x1080 gives an aspect of about 2.16 (2336 / 1080 ≈ 2.163).
			Environment.SetEnvironmentVariable("UNITY_SCREEN", "2336x1080");
			using (var game = new Game())
			{
				AquariumTests.Caught((0, '1'));
				Play("PlayMiniGames2");
				// Seven distinct values in coinsLane means that no two lanes fall on the same
				// value on this screen.
				Assert.Equal(7, new HashSet<float>(Player.Find("AquariumGameLogic2").GetComponent<AquariumGameLogic2>().coinsLane).Count);
			}
		}
		finally { Environment.SetEnvironmentVariable("UNITY_SCREEN", null); }
	}

	// the fish follows the finger; a coin takes its lane until collected; a balloon ends the game
	[Fact]
	public void BalloonsDodgedCoinsCollectedUntilABalloonHits()
	{
		using (var game = new Game())
		{
			// Both fish 0 and the legendary 150 are caught. The balloon game must still use fish 0
			// as the player.
			AquariumTests.Caught((0, '1'), (150, '1'));
			// Task 14 with 5 steps left. At the end, Steps must drop to 0 only if the score
			// reached 5.
			EncryptedPlayerPrefs.SetInt("ActualTask", 14);
			EncryptedPlayerPrefs.SetInt("Steps", 5);
			Play("PlayMiniGames2");
			Assert.Contains("Body: sprite fish0 Body", Player.Show("FishPlayer")); // never the legendary 150
			var logic = Player.Find("AquariumGameLogic2").GetComponent<AquariumGameLogic2>();
			var fish = Player.Find("FishPlayer").transform;
			GameObject coin = null;
			// Polls every half second until some coin child is active. The last active coin in
			// child order is the one taken.
			while (coin == null)
			{
				Player.Wait(0.5f);
				foreach (var c in Kids("AquariumGameLogic2/Coins")) if (c.gameObject.activeSelf) coin = c.gameObject;
			}
			// Six lanes are free while a coin holds one; collecting it gives the lane back, which
			// makes seven.
			Assert.Equal(6, logic.coinsLane.Count);
			int coins = Game.Int("coin_currency_ID");
			Vector3 at = coin.transform.position;
			// Drags from the fish's world position to the coin's over 1 s.
			Player.Drag(fish.position.x, fish.position.y, at.x, at.y, 1);
			Player.Wait(2);
			Assert.False(coin.activeSelf);
			Assert.Equal(7, logic.coinsLane.Count);
			Assert.Equal(coins + 1, Game.Int("coin_currency_ID"));
			// into the next balloon's way
			while (Player.Find("AquariumGameLogic2/EndComponents").activeSelf == false)
			{
				foreach (var b in Kids("AquariumGameLogic2/Balloons"))
					if (b.gameObject.activeSelf && b.position.y < -2) { Player.Drag(fish.position.x, fish.position.y, b.position.x, 0, 0.3f); break; }
				Player.Wait(0.5f);
			}
			Player.Wait(2);
			int score = AquariumGameLogic2.score;
			Assert.Contains("Score: \"" + score + "\"", Player.Show("AquariumGameLogic2/EndComponents"));
			Assert.Equal(score, Game.Int("MaxScore2"));
			// Coins at the start, plus 1 for the collected coin, plus score / 10: a score of 23
			// gives coins + 4 in all.
			Assert.Equal(coins + 1 + score / 10, Game.Int("coin_currency_ID"));
			Assert.Equal(score >= 5 ? 0 : 5, Game.Int("Steps"));
			Assert.Contains("Dead", Player.Show("FishPlayer"));
			Player.Tap("AquariumGameLogic2/EndComponents/Home");
			Player.Wait(1);
			// Home goes back to the aquarium, where AquaFish0 is active again.
			Assert.True(Player.Find("AquaFish0").activeInHierarchy);
			Assert.DoesNotContain("Exception", game.Out());
		}
	}
}
