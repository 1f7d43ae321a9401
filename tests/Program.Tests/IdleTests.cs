using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// Idle fishing from Ready to the catch: the countdown, skipping it with gems or an ad, fish food, catnip and
// the banners after Ready.
public class IdleTests
{
	// cat 1 equipped (rod, line, worm) with these values, Ready pressed
	public static Game Fishing(params (string key, int value)[] keys)
	{
		// The caller's values are set first and the gear keys after them, so a caller key
		// repeating one of these is overwritten.
		var game = GearTests.Open(keys.Concat(new[] { ("SlotSelectedLine1", 1), ("Slot1LineLife1", 3), ("SelectedBait1", 0) }).ToArray());
		Player.Tap("ReadyButton");
		Player.Wait(1);
		return game;
	}

	static CatsButton Cat { get { return Player.Find("CatsButton1").GetComponent<CatsButton>(); } }
	static string Balloon() { return Player.Show("CatSlot1/Cat1/Balloon"); }
	/// <summary>
	/// IdleTime1 holds when cat 1's wait ends, in the invariant format.
	/// </summary>
	static DateTime End() { return DateTime.Parse(EncryptedPlayerPrefs.GetString("IdleTime1"), CultureInfo.InvariantCulture); }

	// the first launch waits 7 s after the balloon grows: then the cat has its catch, rolled when Ready was pressed
	[Fact]
	public void TheCountdownEndsWithTheCatchReady()
	{
		using (var game = Fishing())
		{
			Assert.Contains("notification scheduled", game.Out());
			Assert.True(EncryptedPlayerPrefs.HasKey("PossibleCaptureFish1"));
			// The fish is rolled at Ready and must not change by the end of the wait.
			int fish = Game.Int("PossibleCaptureFish1");
			Player.Wait(5);
			Assert.Equal(2, Cat.phase);
			Assert.Matches("Balloon: animator Grow\n  Timer\n    Time: \"[3-5]\"", Balloon());
			Player.Wait(5);
			Assert.Equal(3, Cat.phase);
			Assert.Contains("Fish1: animator Pulling", Player.Show("BGMainMenu/Cats"));
			Assert.Contains("Caught", Player.Show("CatSlot1/Cat1/Body"));
			Assert.Equal(fish, Game.Int("PossibleCaptureFish1"));
		}
	}

	// the sixth launch waits 180 s (90 s with PowerUp3) and opens the instant catch (+3 gems); a gem skips the wait,
	// short of gems the store opens
	[Fact]
	public void GemsSkipTheWaitAndTheStoreOpensWhenShort()
	{
		using (var game = Fishing(("RodLaunches", 6), ("jewel_currency_ID", 1), ("PowerUp3", 1)))
		{
			// 180 s halved by PowerUp3 is 90. The lower bound allows for the second already
			// waited.
			Assert.InRange((End() - DateTime.Now).TotalSeconds, 80, 90);
			Assert.True(Player.Find("InstantCatchScreen").activeSelf);
			Player.Tap("ClaimCatchButton");
			Player.Wait(1);
			Assert.False(Player.Find("InstantCatchScreen").activeSelf);
			// 4 = 1 gem held + 3 from the instant catch.
			Assert.Equal(4, Game.Int("jewel_currency_ID"));
			// With no gems left, the paid skip has to open the store.
			EncryptedPlayerPrefs.SetInt("jewel_currency_ID", 0);
			Player.Wait(4);
			Assert.Contains("Cost: \"1\"", Balloon());
			Player.Tap("PayCountDown");
			Player.Wait(1);
			Assert.True(Player.Find("StoreScreen").activeSelf);
			Assert.Equal(2, Cat.phase);
			Player.Tap("CancelStore");
			Player.Wait(1);
			EncryptedPlayerPrefs.SetInt("jewel_currency_ID", 2);
			Player.Tap("PayCountDown");
			Player.Wait(1);
			Assert.Equal(3, Cat.phase);
			// One gem pays the skip: 2 - 1 = 1.
			Assert.Equal(1, Game.Int("jewel_currency_ID"));
			Assert.Contains("notification cancelled", game.Out());
		}
	}

	// every third launch of a cat offers a rewarded ad instead of gems: watching it ends the wait for free
	[Fact]
	public void EveryThirdLaunchAnAdSkipsTheWait()
	{
		using (var game = Fishing(("RodLaunches", 7), ("RodLaunchCat1", 1), ("jewel_currency_ID", 5)))
		{
			Player.Wait(5);
			Assert.Contains("PayCountDown: collider on\n    Ad", Balloon());
			Player.Tap("PayCountDown");
			Player.Wait(1);
			Assert.Equal(3, Cat.phase);
			// The ad skip leaves the gems untouched.
			Assert.Equal(5, Game.Int("jewel_currency_ID"));
		}
	}

	// after three launches, a tap on the water throws food that takes a second off a waiting cat (two with PowerUp4);
	// before that it does nothing; the fourth launch's food tip banner closes
	[Fact]
	public void FishFoodTakesSecondsOff()
	{
		using (var game = Fishing(("RodLaunches", 3)))
		{
			Assert.True(Player.Find("FoodFishScreen").activeSelf);
			Player.Tap("CancelFoodFish");
			Player.Wait(4);
			var before = End();
			// A tap at (0, -3) lands on the water.
			Player.Tap(0, -3);
			Assert.Equal(1, (before - End()).TotalSeconds);
			EncryptedPlayerPrefs.SetInt("PowerUp4", 1);
			Player.Tap(0, -3);
			// 3 = 1 s from the first throw + 2 s from the throw with PowerUp4.
			Assert.Equal(3, (before - End()).TotalSeconds);
		}
		// With only one launch made, food changes nothing.
		using (var game = Fishing(("RodLaunches", 1)))
		{
			Player.Wait(4);
			var before = End();
			Player.Tap(0, -3);
			Assert.Equal(before, End());
		}
	}

	// the catnip doubles the countdown for 11 s, then it runs at its pace again
	[Fact]
	public void CatnipSpeedsWaitingCatsFor11Seconds()
	{
		using (var game = Fishing(("RodLaunches", 8)))
		{
			Player.Wait(5);
			Player.Find("MainMenu/Catnip").SetActive(true);
			Player.Tap("CatnipButton");
			var effect = Player.Find("CatnipEffect").GetComponent<CatnipEffect>();
			Assert.True(effect.effect);
			// Reads the balloon's "m:ss" text. In Seconds, "1:30" gives 90.
			string Time() { return Balloon().Split("Time: \"")[1].Split('"')[0]; }
			int Seconds(string t) { var p = t.Split(':'); return int.Parse(p[0]) * 60 + int.Parse(p[1]); }
			int start = Seconds(Time());
			Player.Wait(10);
			// Ten seconds at double speed take about 20 s off. 19..21 allows for frame timing.
			Assert.InRange(start - Seconds(Time()), 19, 21);
			// Twelve seconds after the tap, the 11 s effect is over.
			Player.Wait(2);
			Assert.False(effect.effect);
			Assert.False(Player.Find("MainMenu/Catnip").activeSelf);
			start = Seconds(Time());
			Player.Wait(10);
			Assert.InRange(start - Seconds(Time()), 9, 11);
		}
	}

	// reopening the game after the wait finds the catch ready
	[Fact]
	public void ReopeningAfterTheWaitFindsTheCatch()
	{
		string dir;
		using (var game = Fishing(("RodLaunches", 8)))
		{
			dir = game.dir;
			Player.Wait(5);
			Assert.Equal(2, Cat.phase);
			// An end set 5 s in the past means the wait is over when the save is reopened.
			EncryptedPlayerPrefs.SetString("IdleTime1", DateTime.Now.AddSeconds(-5).ToString(CultureInfo.InvariantCulture));
		}
		using (var game = new Game(dir))
		{
			Player.Wait(6);
			Assert.Equal(3, Cat.phase);
			Assert.Contains("Fish1: animator Pulling", Player.Show("BGMainMenu/Cats"));
		}
	}
}
