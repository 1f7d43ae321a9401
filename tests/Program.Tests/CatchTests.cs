/*
 * Plays cat 1's catch through CatsButton1 and checks the banners it shows and the saved keys each
 * outcome leaves. Ready creates the Game, writes the catch keys into EncryptedPlayerPrefs and
 * reloads scene 0 so that the game starts from them. Play loops on taps and swipes, reading the
 * direction of the arrow from its angle, while the mini-game runs. The tests then read the screens
 * with Player.Show and the saved ints with Game.Int. The rate test starts instead from
 * IdleTests.Fishing.
 */
using System;
using System.Globalization;
using UnityEngine;
using Xunit;

// The catch mini-game from a ready catch (phase 3), its results, pause and quit, garbage, share and rate.
public class CatchTests
{
	// a save whose cat 1 fished and has its catch ready (as idle fishing leaves it), loaded afresh
	public static Game Ready(int fish, int level = 1, params (string key, int value)[] keys)
	{
		var game = new Game();
		// The keys are written after the game has run 6 s and before scene 0 loads again, so the
		// reload starts from them.
		Player.Wait(6);
		EncryptedPlayerPrefs.SetInt("PossibleCaptureFish1", fish);
		EncryptedPlayerPrefs.SetInt("PossibleLevelFish1", level);
		// Written with the invariant culture, so the text of the date does not depend on the
		// machine's culture.
		EncryptedPlayerPrefs.SetString("IdleTime1", DateTime.Now.AddMinutes(-1).ToString(CultureInfo.InvariantCulture));
		// Rod and line in slot 1, with 3 lives on the line. The tests that lose the fish check
		// both line keys at 0 afterwards.
		EncryptedPlayerPrefs.SetInt("SlotSelectedRod1", 1);
		EncryptedPlayerPrefs.SetInt("SlotSelectedLine1", 1);
		EncryptedPlayerPrefs.SetInt("Slot1LineLife1", 3);
		// Extra keys go last, so they can overwrite the ones above, as Slot1LineLife1 does in the
		// legend test.
		foreach (var k in keys) EncryptedPlayerPrefs.SetInt(k.key, k.value);
		Player.LoadScene(0);
		Player.Wait(6);
		return game;
	}

	static MiniGame1 MiniGame { get { return Player.Find("BGMainMenu/Cats").GetComponent<MiniGame1>(); } }
	/// <summary>
	/// Uses activeInHierarchy, so an object under an inactive parent counts as hidden.
	/// </summary>
	static bool Shown(string target) { return Player.Find(target).activeInHierarchy; }

	// taps to reel in; while the fish jumps (or a legend's buoy shows the arrow), swipes the way the arrow points (or not
	// at all) until the game ends
	static void Play(bool answer, string wrong = null, float start = 3.5f, float pause = 1.5f)
	{
		// Starts the catch and waits start seconds (3.5 by default, 6 in the legend tests) before
		// the loop.
		Player.Tap("CatsButton1");
		Player.Wait(start);
		// At most 1500 rounds. The loop stops once MiniGame1 is disabled, the capture banner shows
		// or the pause button is gone.
		for (int i = 0; i < 1500 && MiniGame.enabled && !Shown("CaptureBanner") && Shown("MiniGameInterface/PauseButton"); i++)
		{
			if (MiniGame.swipe && Player.Find("ArrowRig").GetComponent<Animator>().GetBool("Enter"))
			{
				// Angle to direction: 180 is left, 90 is up, 270 is down and any other angle is
				// right. A non-null wrong replaces the direction, as "none" does.
				float z = Player.Find("Arrow").transform.localEulerAngles.z;
				string way = z == 180 ? "left" : z == 90 ? "up" : z == 270 ? "down" : "right";
				// With answer false no swipe is made, so the arrow is missed, but the pause still
				// passes.
				if (answer) Player.Swipe(wrong ?? way);
				Player.Wait(pause);
			}
			else Player.Tap(0, 3);
		}
		// Six seconds for the result to settle before the test reads it.
		Player.Wait(6);
	}

	[Fact]
	public void ANewFishWonCountsAndOkPaysByDifficulty()
	{
		using (var game = Ready(5, 2))
		{
			int coins = Game.Int("coin_currency_ID");
			Play(true);
			var banner = Player.Show("CaptureBanner");
			Assert.Contains("Title: \"New fish!\"", banner);
			Assert.Contains("Name: \"Blue Mackerel\"", banner);
			Assert.Contains("Star1: sprite star\n", banner);
			Assert.Contains("Star2: sprite star RGBA(1.000, 1.000, 1.000, 0.300)", banner);
			// FishNumbers records the level of the catch: '2' at index 5.
			Assert.Equal('2', EncryptedPlayerPrefs.GetString("FishNumbers")[5]);
			Assert.Equal(5, Game.Int("NewFish"));
			Assert.Equal(1, Game.Int("TotalCapture"));
			Assert.Equal(1, Game.Int("FishestoLevel"));
			Assert.False(EncryptedPlayerPrefs.HasKey("PossibleCaptureFish1"));
			Player.Tap("OkSellButton");
			Player.Wait(3);
			// OK pays between 50 and 75 coins for fish 5 at level 2.
			Assert.InRange(Game.Int("coin_currency_ID") - coins, 50, 75);
			Assert.True(Shown("MainMenu"));
			Assert.False(Shown("MiniGameInterface"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void AFishAlreadyCaughtAsBigIsSold()
	{
		// PowerUp2 is 1, and fish 5 is marked at level 3 before play, so this level 1 catch is not
		// new.
		using (var game = Ready(5, 1, ("PowerUp2", 1)))
		{
			var numbers = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
			numbers[5] = '3';
			EncryptedPlayerPrefs.SetString("FishNumbers", new string(numbers));
			int coins = Game.Int("coin_currency_ID");
			Play(true);
			var banner = Player.Show("CaptureBanner");
			Assert.Contains("Title: \"This one again!\"", banner);
			Assert.Contains("Text: \"Sell\"", banner);
			Assert.Equal(0, Game.Int("NewFish"));
			// FishestoLevel is 2 here, where the new-fish test, which had no PowerUp2, got 1.
			Assert.Equal(2, Game.Int("FishestoLevel"));
			Player.Tap("OkSellButton");
			Player.Wait(3);
			Assert.True(Game.Int("coin_currency_ID") > coins);
			// Selling keeps the recorded level at 3.
			Assert.Equal('3', EncryptedPlayerPrefs.GetString("FishNumbers")[5]);
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void MissedAndWrongSwipesCostHeartsAndLineLifeUntilTheLineBreaks()
	{
		using (var game = Ready(7, 3))
		{
			// Swiping "none" answers every arrow wrongly, so the hearts and the line lives run
			// out.
			Play(true, "none");
			// The line's 3 lives drop to 0 and the slot's line is cleared. No catch is counted and
			// FishNumbers is all '0' again.
			Assert.Equal(0, Game.Int("Slot1LineLife1"));
			Assert.Equal(0, Game.Int("SlotSelectedLine1"));
			Assert.False(EncryptedPlayerPrefs.HasKey("PossibleCaptureFish1"));
			Assert.Equal(0, Game.Int("TotalCapture"));
			Assert.Equal(new string('0', 158), EncryptedPlayerPrefs.GetString("FishNumbers"));
			Assert.True(Shown("MainMenu"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void PauseResumesAndQuitReleasesTheFish()
	{
		using (var game = Ready(5))
		{
			Player.Tap("CatsButton1");
			Player.Wait(4);
			Player.Tap("PauseButton");
			Player.Wait(0.5f);
			// Pause sets timeScale to 0, and Resume sets it back to 1.
			Assert.Equal(0, Time.timeScale);
			Assert.Contains("PauseText: \"Pause\", animator Fade", Player.Show("PauseOverlay"));
			Player.Tap("ResumeButton");
			Player.Wait(0.5f);
			Assert.Equal(1, Time.timeScale);
			Player.Tap("PauseButton");
			Player.Wait(0.5f);
			Player.Tap("ReleaseButton");
			Player.Wait(0.5f);
			// NoQuit goes back to play: timeScale is 1 again, both quit buttons have their
			// colliders off and no quit text is shown.
			Player.Tap("NoQuit");
			Player.Wait(0.5f);
			Assert.Equal(1, Time.timeScale);
			Assert.Contains("YesQuit: collider off\n  NoQuit: collider off\n", Player.Show("PauseOverlay"));
			Assert.DoesNotContain("QuitText: \"Quit?\", animator", Player.Show("PauseOverlay"));
			Player.Tap("PauseButton");
			Player.Wait(0.5f);
			Player.Tap("ReleaseButton");
			Player.Wait(0.5f);
			// YesQuit releases the fish without costing line life, so Slot1LineLife1 stays at 3.
			Player.Tap("YesQuit");
			Player.Wait(3);
			Assert.True(Shown("MainMenu"));
			Assert.False(Shown("MiniGameInterface"));
			Assert.False(EncryptedPlayerPrefs.HasKey("PossibleCaptureFish1"));
			Assert.Equal(3, Game.Int("Slot1LineLife1"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	// a common fish not reeled in gets away: the cat loses and the lose splash plays
	[Fact]
	public void ACommonFishThatGetsAwayPlaysTheLoseSplash()
	{
		using (var game = Ready(5))
		{
			Player.Tap("CatsButton1");
			// 40 s with no taps lets the fish get away.
			Player.Wait(40);
			Assert.Contains("MiniGame1.splashCat: animator Lose", Player.Show());
			Assert.False(EncryptedPlayerPrefs.HasKey("PossibleCaptureFish1"));
			Assert.Equal(0, Game.Int("TotalCapture"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void GarbageIsSoldForFortyToSeventyFiveCoins()
	{
		// A possible fish of -1 gives the garbage screen instead of the mini-game.
		using (var game = Ready(-1))
		{
			int coins = Game.Int("coin_currency_ID");
			Player.Tap("CatsButton1");
			Player.Wait(3);
			Assert.Contains("GarbageBanner: animator Grow", Player.Show("GarbageScreen"));
			Player.Tap("SellGarbageButton");
			Player.Wait(1);
			Assert.InRange(Game.Int("coin_currency_ID") - coins, 40, 75);
			Assert.False(EncryptedPlayerPrefs.HasKey("PossibleCaptureFish1"));
			// After the sale, the cat's button is back at phase 1.
			Assert.Equal(1, Player.Find("CatsButton1").GetComponent<CatsButton>().phase);
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void AfterEnoughCatchesTheRateBannerOpensTheStorePage()
	{
		// Fishing starts with ShareApp at 9, and the count is already 10 by the time it returns.
		using (var game = IdleTests.Fishing(("ShareApp", 9)))
		{
			Assert.Equal(10, Game.Int("ShareApp"));
			Player.Wait(11);
			Play(true);
			Player.Tap("OkSellButton");
			Player.Wait(3);
			Assert.Contains("Banner: animator Grow", Player.Show("RateBanner"));
			game.Out();
			Player.Tap("Rate");
			Player.Wait(1);
			Assert.Contains("open url", game.Out());
			// Rate sets Later to 1 and resets ShareApp to 0.
			Assert.Equal(1, Game.Int("Later"));
			Assert.Equal(0, Game.Int("ShareApp"));
			Assert.False(Shown("RateBanner"));
		}
	}

	// with five launches behind, the start opens the rate banner grown; Later closes it
	[Fact]
	public void TheRateBannerOfTheStartClosesWithLater()
	{
		using (var game = Ready(-1, 1, ("RodLaunches", 5)))
		{
			var banner = Player.Show("RateBanner");
			Assert.Contains("Banner: animator Grow\n    Later: collider on\n    Share: collider on\n    Rate: collider on\n", banner);
			Assert.Contains("Text: \"Do you like the game? Rate us!\"", banner);
			Player.Tap("Later");
			Player.Wait(1);
			// Later counts up to 2.
			Assert.Equal(2, Game.Int("Later"));
			Assert.False(Shown("RateBanner"));
		}
	}

	// a legend (after the 150 fish) is pulled in, the buoy's arrow makes the cat jump and the arrows in the air are swiped
	[Fact]
	public void ALegendWonIsSharedAndOpensTheShareBanner()
	{
		using (var game = Ready(150, 2))
		{
			// Legends get a 6 s start and only 0.3 s between swipes.
			Play(true, null, 6, 0.3f);
			var banner = Player.Show("CaptureBanner");
			Assert.Contains("Name: \"Kraken\"", banner);
			Assert.Contains("Legend0", banner);
			Assert.Equal('2', EncryptedPlayerPrefs.GetString("FishNumbers")[150]);
			Assert.Equal(150, Game.Int("NewFish"));
			// A legend that is won costs no line life.
			Assert.Equal(3, Game.Int("Slot1LineLife1"));
			Assert.True(Player.Find("CatSlot1/Cat1/Body").transform.GetChild(9).GetChild(6).gameObject.activeSelf);
			game.Out();
			Player.Tap("ShareButton");
			// ShareButton prints its share line at once, with no wait.
			Assert.Contains("share: ", game.Out());
			Player.Tap("OkSellButton");
			Player.Wait(3);
			Assert.Contains("ShareBanner: animator Grow", Player.Show("ShareScreen"));
			Assert.True(Shown("MainMenu"));
			Player.Tap("ShareScreen/ShareBanner/Share");
			Player.Wait(1);
			Assert.Contains("share: ", game.Out());
			// Sharing from the banner sets ShareLater to 1 and closes the screen.
			Assert.Equal(1, Game.Int("ShareLater"));
			Assert.False(Shown("ShareScreen"));
			Assert.True(Player.Find("MainMenu/StoreButton").GetComponent<BoxCollider2D>().enabled);
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void MissingTheBuoysArrowCrashesTheCatAndTheLastHeartEndsTheLegend()
	{
		// With one line life and every arrow missed (answer false), the legend ends with the line
		// gone and fish 150 still not caught.
		using (var game = Ready(150, 1, ("Slot1LineLife1", 1)))
		{
			Play(false, null, 6, 0.3f);
			Assert.Equal(0, Game.Int("Slot1LineLife1"));
			Assert.Equal(0, Game.Int("SlotSelectedLine1"));
			Assert.False(EncryptedPlayerPrefs.HasKey("PossibleCaptureFish1"));
			Assert.Equal('0', EncryptedPlayerPrefs.GetString("FishNumbers")[150]);
			Assert.True(Shown("MainMenu"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}
}
