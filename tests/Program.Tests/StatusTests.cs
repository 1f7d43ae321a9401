using UnityEngine;
using Xunit;

public class StatusTests
{
	// the level badge opens the status banner: level, fish to go, the eight achievements in a scroll that drags; close
	[Fact]
	public void LevelButtonOpensTheStatusBannerWhichScrollsAndCloses()
	{
		using (var game = new Game())
		{
			EncryptedPlayerPrefs.SetInt("Level", 3);
			EncryptedPlayerPrefs.SetInt("FishestoLevel", 5);
			// The keys are set before this wait, so the start already reads them.
			Player.Wait(6);
			Player.Tap("LevelButton");
			Player.Wait(1);
			var status = Player.Show("StatusScreen");
			Assert.Contains("You are level 3", status);
			// At level 3 the bar holds 11 fish: 5 caught, 6 to go.
			Assert.Contains("Get 6 more fish to level up!", status);
			Assert.Contains("FishermanLevel\n        Progress: \"3/10\"", status);
			Assert.Contains("BaitsAquired\n        Progress: \"10/50\"", status);
			Assert.Contains("collider off", Player.Show("MainMenu/StoreButton"));
			// An 0.5 s drag of 3 units. The scroll must follow it past y = 2.
			Player.Drag(0, 0, 0, 3, 0.5f);
			Assert.True(Player.Find("StatusBanner/Scroll").transform.localPosition.y > 2);
			Player.Tap("CancelStatus");
			Player.Wait(1);
			Assert.False(Player.Find("StatusScreen").activeSelf);
			Assert.Contains("collider on", Player.Show("MainMenu/StoreButton"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	// a full bar raises the level, starts the bar anew and reports the level achievements; in the tutorial it moves
	// step 7 on to 8; one fish short stays
	[Fact]
	public void AFullBarLevelsUpAndReportsTheLevelAchievements()
	{
		using (var game = new Game())
		{
			EncryptedPlayerPrefs.SetInt("Level", 9);
			EncryptedPlayerPrefs.SetInt("FishestoLevel", 23);
			Player.Wait(6);
			Assert.Equal(10, Game.Int("Level"));
			Assert.Equal(0, Game.Int("FishestoLevel"));
			Assert.Equal(1, Game.Int("MasteryAchievement2"));
			Assert.Contains("Level: \"10\"", Player.Show("LevelButton"));
			var reports = game.Out();
			Assert.Contains("achievement \"You have potential!\": 100%, unlocked", reports);
			Assert.Contains("achievement \"You’re getting there!\": 40%", reports);

			// At level 10 the bar holds 25 fish: 24 keeps the level, 25 raises it.
			EncryptedPlayerPrefs.SetInt("FishestoLevel", 24);
			// The tutorial step is set between the two checks, so only the level-up at 25 can move
			// it from 7 to 8.
			EncryptedPlayerPrefs.SetInt("Tutorial", 7);
			var level = Player.Find("LevelButton").GetComponent<LevelButton>();
			level.CheckLevelUp();
			Assert.Equal(10, Game.Int("Level"));
			EncryptedPlayerPrefs.SetInt("FishestoLevel", 25);
			level.CheckLevelUp();
			// The level and the tutorial step are read only after this wait.
			Player.Wait(3);
			Assert.Equal(11, Game.Int("Level"));
			Assert.Equal(8, Game.Int("Tutorial"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}
}
