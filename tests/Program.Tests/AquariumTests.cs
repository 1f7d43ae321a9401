/*
 * Checks the aquarium screen opened from the main menu: which caught fish it shows, how they are
 * sized, scrolling, tapping a fish and going back. Caught writes a save straight into
 * EncryptedPlayerPrefs, and OpenAquarium waits for the start and then taps the fish collector
 * button. The mini-game and catch tests reuse both helpers.
 */
using UnityEngine;
using Xunit;

public class AquariumTests
{
	// a save at level 1 with these fish caught at these levels (ids 0..157)
	internal static void Caught(params (int id, char level)[] fish)
	{
		EncryptedPlayerPrefs.SetInt("Level", 1);
		// One character per fish id: '0' means not caught, otherwise it holds the fish's level
		// digit. 158 characters cover ids 0..157, so a larger id throws IndexOutOfRangeException.
		var s = new string('0', 158).ToCharArray();
		foreach (var f in fish) s[f.id] = f.level;
		EncryptedPlayerPrefs.SetString("FishNumbers", new string(s));
	}

	internal static void OpenAquarium()
	{
		Player.Wait(6);
		Player.Tap("MainMenu/FishCollectorButton");
		Player.Wait(1);
	}

	[Fact]
	public void TheAquariumShowsTheCaughtFishScrollsGivesTapsAndGoesHome()
	{
		using (var game = new Game())
		{
			// Fish 3 at level 1, fish 59 at level 3 and the legend 150. AquaFish0 then shows fish
			// 3 and AquaFish1 shows fish 59, in the order of the caught ids.
			Caught((3, '1'), (59, '3'), (150, '1'));
			EncryptedPlayerPrefs.SetInt("ActualTask", 1);
			EncryptedPlayerPrefs.SetInt("Steps", 3);
			OpenAquarium();
			Assert.False(Player.Find("MainMenu").activeSelf);
			Assert.Contains("plays Underwater", Player.Show("Main Camera"));
			Assert.Contains("Body: sprite fish59 Body", Player.Show("AquaFish1"));
			Assert.Contains("sprite legend 0", Player.Show("LegendFish0"));
			// A drag of 6 units upward scrolls the background, whose y must stay within 5..41.8.
			Player.Drag(0, -3, 0, 3, 0.5f);
			Assert.InRange(Player.Find("BGAquarium").transform.localPosition.y, 5, 41.8f);
			Player.Tap("AquaFish0");
			// Tapping a fish counts a step for task 1, so 3 steps left become 2. It also makes
			// that fish the selected one.
			Assert.Equal(2, Game.Int("Steps"));
			Assert.Equal(3, AquariumGameLogic2.fishSelected);
			Assert.Equal(10, Player.Find("Bubbles").GetComponent<ParticleSystem>().particleCount);
			Player.Back();
			Player.Wait(1);
			Assert.True(Player.Find("MainMenu").activeSelf);
			Assert.False(Player.Find("Aquarium").activeSelf);
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	// only caught aquarium fish swim (not the tank fish 135..149, nor 157), each sized by its stars
	[Fact]
	public void OnlyCaughtFishSwimSizedByTheirStars()
	{
		using (var game = new Game())
		{
			// Fish 140 is a tank fish and 157 is left out, so only fish 0, 7, 20 and 156 swim.
			// Fish 156 sits at child 141, 15 below its id, one for each tank id 135..149.
			Caught((0, '1'), (7, '2'), (20, '3'), (140, '3'), (156, '1'), (157, '1'));
			OpenAquarium();
			var fishes = Player.Find("AquariumFishes").transform;
			// Scale by level: 1 star gives 0.5, 2 stars give 0.65, 3 stars give 0.8. Abs ignores
			// the sign of the x scale.
			float[] sizes = { 0.5f, 0.65f, 0.8f };
			for (int j = 0; j < 3; j++)
				Assert.Equal(sizes[j], Mathf.Abs(fishes.GetChild(j).localScale.x), 3);
			Assert.False(fishes.GetChild(3).gameObject.activeSelf);
			for (int l = 135; l < 142; l++)
				Assert.Equal(l == 141, fishes.GetChild(l).gameObject.activeSelf);
			Assert.False(Player.Find("Tank0").activeSelf);
		}
	}
}
