using UnityEngine;
using Xunit;

// Job 2: the tutorial from the first start (no Tutorial key) to Tutorial = 9, and a restart in the middle of it.
public class TutorialTests
{
	// a tap on the screen (or on a target) and the balloon's 0.8 s
	static void Tap(string target = null, float wait = 1)
	{
		if (target == null) Player.Tap(0, 0); else Player.Tap(target);
		Player.Wait(wait);
	}
	static void Taps(int n) { for (int i = 0; i < n; i++) Tap(); }
	static string Balloon(int size) { return Player.Show("TutorialButton/Balloon" + size); }

	[Fact]
	public void TapsThroughEveryStepToTheEnd()
	{
		using (var game = new Game(tutorial: -1))
		{
			Player.Wait(6);
			Assert.Contains("Text: \"Meow! Welcome to the dock!\"", Balloon(1));
			Taps(14);
			Assert.Contains("Text: \"Tap me to open my gear.\"", Balloon(1));
			Tap("CatsButton1", 1.5f);
			Taps(2);
			Tap("RodsTab");
			Taps(2);
			Tap("RodList/Rod1");
			Assert.Equal(1, Game.Int("Tutorial"));
			Tap("LinesTab");
			Taps(3);
			Assert.Contains("Text: \"Here are 1000 coins, buy the basic line!\"", Balloon(2));
			Tap();
			Assert.Equal(2, Game.Int("Tutorial"));
			Assert.Equal(1000, Game.Int("coin_currency_ID"));
			Tap("LineList/Line1");
			Tap("DescriptionBanner/ConfirmButton");
			Assert.Equal(3, Game.Int("Tutorial"));
			Tap("LineList/Line1");
			Assert.Equal(4, Game.Int("Tutorial"));
			Tap("BaitsTab");
			Taps(3);
			Tap("BaitList/Bait0");
			Assert.Equal(5, Game.Int("Tutorial"));
			Tap("ReadyButton", 11);
			Assert.Equal(6, Game.Int("Tutorial"));
			Assert.Contains("Text: \"Something is biting!\"", Balloon(0));
			Taps(2);
			Player.Tap("CatsButton1");
			Player.Wait(3.5f);
			var mg = Player.Find("BGMainMenu/Cats").GetComponent<MiniGame1>();
			string log = "";
			for (int i = 0; i < 600 && mg.enabled && !Player.Find("CaptureBanner").activeInHierarchy; i++)
			{
				if (mg.swipe && Player.Find("ArrowRig").GetComponent<Animator>().GetBool("Enter"))
				{
					float z = Player.Find("Arrow").transform.localEulerAngles.z;
					log += Player.Show("TapTutorial");
					Player.Swipe(z == 180 ? "left" : z == 90 ? "up" : z == 270 ? "down" : "right");
					Player.Wait(1.5f);
				}
				else Player.Tap(0, 3);
			}
			Player.Wait(6);
			Assert.Equal(7, Game.Int("Tutorial"));
			game.Out();
			Tap("CaptureBanner/OkSellButton", 3);
			Assert.Equal(8, Game.Int("Tutorial"));
			Assert.Equal(2, Game.Int("Level"));
			Assert.Contains("Text: \"Great catch! Tap to level up!\"", Balloon(1));
			Taps(6);
			Assert.Contains("Text: \"Have fun fishing! Tap to start.\"", Balloon(1));
			Tap(null, 2);
			var o = Player.Show() + game.Out() + Game.Int("Tutorial");
			System.IO.File.WriteAllText("/tmp/tu/out", o);
		}
	}
}
