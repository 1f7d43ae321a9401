using UnityEngine;
using Xunit;

// The tutorial from the first start (no Tutorial key) to Tutorial = 9, and a restart in the middle of it.
public class TutorialTests
{
	// a tap on a target (or anywhere) and the wait that lets the next balloon grow (0.8 s at least)
	static void Tap(string target = null, float wait = 1)
	{
		// With no target the tap lands at (0, 0), which only moves the balloon talk on.
		if (target == null) Player.Tap(0, 0); else Player.Tap(target);
		Player.Wait(wait);
	}
	static void Taps(int n) { for (int i = 0; i < n; i++) Tap(); }
	static string Balloon(int size) { return Player.Show("TutorialButton/Balloon" + size); }

	// from the welcome to the basic rod chosen (Tutorial 1): the talk, the cat, the rods tab, the rod
	static void ToTheRod()
	{
		Player.Wait(6);
		Assert.Contains("Text: \"Meow! Welcome to the dock!\"", Balloon(1));
		// These tap counts match the number of balloons: changing the dialogue changes them.
		Taps(14);
		Assert.Contains("Text: \"Tap me to open my gear.\"", Balloon(1));
		// The extra half second lets the gear banner open.
		Tap("CatsButton1", 1.5f);
		Taps(2);
		Tap("RodsTab");
		Taps(2);
		Tap("RodList/Rod1");
		Assert.Equal(1, Game.Int("Tutorial"));
	}

	// from the line tab to the 1000 coins (Tutorial 2)
	static void ToTheCoins()
	{
		Tap("LinesTab");
		Taps(3);
		Assert.Contains("Text: \"Here are 1000 coins, buy the basic line!\"", Balloon(2));
		Tap();
		Assert.Equal(2, Game.Int("Tutorial"));
		Assert.Equal(1000, Game.Int("coin_currency_ID"));
	}

	// from the line bought to the first catch won (Tutorial 7): the line, the bait, Ready, the bite, the catch
	static void ToTheCatch()
	{
		Tap("LineList/Line1");
		Tap("DescriptionBanner/ConfirmButton");
		Assert.Equal(3, Game.Int("Tutorial"));
		Tap("LineList/Line1");
		Assert.Equal(4, Game.Int("Tutorial"));
		Tap("BaitsTab");
		Taps(3);
		Tap("BaitList/Bait0");
		Assert.Equal(5, Game.Int("Tutorial"));
		// Ready waits 11 s for the bite that moves the tutorial to step 6.
		Tap("ReadyButton", 11);
		Assert.Equal(6, Game.Int("Tutorial"));
		Assert.Contains("Text: \"Something is biting!\"", Balloon(0));
		Taps(2);
		// the first catch: tap to reel in, swipe the way the arrow points while the fish jumps
		Player.Tap("CatsButton1");
		Player.Wait(3.5f);
		var mg = Player.Find("BGMainMenu/Cats").GetComponent<MiniGame1>();
		string hints = "";
		// The loop ends when the mini-game disables itself or the capture banner shows. The cap of
		// 600 rounds keeps it from hanging.
		for (int i = 0; i < 600 && mg.enabled && !Player.Find("CaptureBanner").activeInHierarchy; i++)
		{
			// A swipe is read only while the arrow rig is in. Otherwise a tap reels in.
			if (mg.swipe && Player.Find("ArrowRig").GetComponent<Animator>().GetBool("Enter"))
			{
				float z = Player.Find("Arrow").transform.localEulerAngles.z;
				hints += Player.Show("TapTutorial");
				// The arrow's z angle is compared exactly: 180 left, 90 up, 270 down, anything
				// else right.
				Player.Swipe(z == 180 ? "left" : z == 90 ? "up" : z == 270 ? "down" : "right");
				Player.Wait(1.5f);
			}
			else Player.Tap(0, 3);
		}
		Player.Wait(6);
		Assert.Contains("\"Swipe!\"", hints);
		Assert.Equal(7, Game.Int("Tutorial"));
	}

	// back on the dock after the catch: the level button has levelled up (Tutorial 8), the cat talks on to Tutorial = 9
	static void ToTheEnd()
	{
		Assert.Equal(8, Game.Int("Tutorial"));
		Assert.Equal(2, Game.Int("Level"));
		Assert.Contains("Text: \"Great catch! Tap to level up!\"", Balloon(1));
		Taps(6);
		Assert.Contains("Text: \"Have fun fishing! Tap to start.\"", Balloon(1));
		Tap(null, 2);
		Assert.Equal(9, Game.Int("Tutorial"));
	}

	[Fact]
	public void TapsThroughEveryStepToTheEnd()
	{
		using (var game = new Game(tutorial: -1))
		{
			ToTheRod();
			ToTheCoins();
			ToTheCatch();
			// Selling the catch brings the dock back, where ToTheEnd expects step 8.
			Tap("CaptureBanner/OkSellButton", 3);
			ToTheEnd();
			Assert.False(Player.Find("TutorialButton").activeSelf);
			Assert.Contains("LevelButton: animator Boing LVLUP, collider on", Player.Show("LevelButton"));
			// the whole menu takes touches again in the same run (the catch had switched it off)
			Tap("MainMenu/StoreButton");
			Assert.True(Player.Find("StoreScreen").activeSelf);
			var output = game.Out();
			Assert.Contains("achievement \"Tutorial done! now it’s my turn!\": 100%", output);
			Assert.DoesNotContain("Exception", output);
		}
	}

	// quitting with the rod chosen: the next start reopens the gear banner at the line tab
	[Fact]
	public void ARestartResumesAtTheSavedStep()
	{
		using (var game = new Game(tutorial: -1))
		{
			ToTheRod();
			// Reloading scene 0 restarts the game on the same save.
			Player.LoadScene(0);
			Player.Wait(6);
			Assert.True(Player.Find("GearBanner").activeInHierarchy);
			ToTheCoins();
		}
	}

	// quitting after the catch is won, before its OK (Tutorial 7): the next start levels up and ends the tutorial
	[Fact]
	public void ARestartBeforeTheCatchsOkLevelsUpAndEnds()
	{
		using (var game = new Game(tutorial: -1))
		{
			ToTheRod();
			ToTheCoins();
			ToTheCatch();
			// The restart happens at step 7, so the level-up runs during the start.
			Player.LoadScene(0);
			Player.Wait(6);
			ToTheEnd();
		}
	}
}
