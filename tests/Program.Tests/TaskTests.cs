/*
 * Each test seeds a task, its steps and the level before the start, then opens the task banner
 * through Open. It checks a task finished by a bottle and its prize being collected, and a task
 * skipped by an ad, both online and offline.
 */
using System;
using UnityEngine;
using Xunit;

public class TaskTests
{
	static void Open()
	{
		Player.Tap("MainMenu/TaskButton");
		Player.Wait(1);
	}

	[Fact]
	public void FindingTheBottleFinishesTheTaskAndItsPrizeIsCollected()
	{
		using (var game = new Game())
		{
			EncryptedPlayerPrefs.SetInt("Level", 1);
			// Task 3 with one step is finished by a single bottle tap, and at level 1 its prize is
			// 40 coins.
			EncryptedPlayerPrefs.SetInt("RodLaunches", 5);
			EncryptedPlayerPrefs.SetInt("ActualTask", 3);
			EncryptedPlayerPrefs.SetInt("Steps", 1);
			Player.Wait(6);
			Assert.Contains("Text: \"Find 1 bottles\"", Player.Show("MainMenu/TaskButton"));
			Open();
			Assert.Contains("Prize: \"x40\"", Player.Show("TaskBanner"));
			Player.Tap("CancelTask");
			Player.Wait(17);
			Player.Tap("BottleButton");
			Player.Wait(1);
			Assert.Equal(0, Game.Int("Steps"));
			Assert.Contains("Text: \"Task complete!\"", Player.Show("MainMenu/TaskButton"));
			int coins = Game.Int("coin_currency_ID");
			Open();
			Assert.Contains("Label: \"Collect\"", Player.Show("TaskBanner"));
			Player.Tap("CollectWatchTask");
			Player.Wait(1);
			Assert.Equal(coins + 40, Game.Int("coin_currency_ID"));
			// Collecting draws a new task from this list with fresh steps, raises TotalTask to 1
			// and closes the banner.
			Assert.Contains(Game.Int("ActualTask"), new[] { 1, 2, 5, 6, 7, 11, 12, 13, 14, 15, 16 });
			Assert.True(Game.Int("Steps") > 0);
			Assert.Equal(1, Game.Int("TotalTask"));
			Assert.False(Player.Find("TaskScreen").activeSelf);
			Assert.DoesNotContain("Task complete!", Player.Show("MainMenu/TaskButton"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void AnAdSkipsTheTaskOnlineAndTheNinthTaskIsACatch()
	{
		using (var game = new Game())
		{
			EncryptedPlayerPrefs.SetInt("Level", 1);
			// Task 11 with 50 steps is far from done, so the banner offers an ad instead of a
			// collect button.
			EncryptedPlayerPrefs.SetInt("ActualTask", 11);
			EncryptedPlayerPrefs.SetInt("Steps", 50);
			EncryptedPlayerPrefs.SetInt("TotalTask", 7);
			EncryptedPlayerPrefs.SetInt("ExtraSlot", 1);
			Player.Wait(6);
			Open();
			Assert.Contains("Label: \"Watch ad\"", Player.Show("TaskBanner"));
			Player.Tap("CollectWatchTask");
			Player.Wait(1);
			// The ad skip pays no coins, but it counts the task, taking TotalTask from 7 to 8, and
			// draws a different one.
			Assert.Equal(0, Game.Int("coin_currency_ID"));
			Assert.Equal(8, Game.Int("TotalTask"));
			Assert.NotEqual(11, Game.Int("ActualTask"));
			// The second skip, from TotalTask 8, resets the counter to 0 and sets task 9.
			Player.Tap("CollectWatchTask");
			Player.Wait(1);
			// every ninth task: catch fish with the cats, one per bought slot plus one
			Assert.Equal(0, Game.Int("TotalTask"));
			Assert.Equal(9, Game.Int("ActualTask"));
			Assert.Equal(2, Game.Int("Steps"));
			Assert.Contains("Mission: \"Catch 2 fish\"", Player.Show("TaskBanner"));
			Assert.Contains("Text: \"Catch 2 fish\"", Player.Show("MainMenu/TaskButton"));
		}
		// Offline, the button is grey, the ad is not ready, and the task and its 50 steps stay as
		// they were; the finally puts the network back.
		Environment.SetEnvironmentVariable("UNITY_NETWORK", "none");
		try
		{
			using (var game = new Game())
			{
				EncryptedPlayerPrefs.SetInt("Level", 1);
				EncryptedPlayerPrefs.SetInt("ActualTask", 11);
				EncryptedPlayerPrefs.SetInt("Steps", 50);
				Player.Wait(6);
				// The task is read back after the start and compared after the tap, rather than
				// assumed to be 11.
				int task = Game.Int("ActualTask");
				Open();
				Assert.Equal("CollectWatchTask.blackWhite", Player.Find("CollectWatchTask").GetComponent<SpriteRenderer>().sharedMaterial.name);
				Player.Tap("CollectWatchTask");
				Player.Wait(1);
				Assert.Contains("ad not ready", game.Out());
				Assert.Equal(task, Game.Int("ActualTask"));
				Assert.Equal(50, Game.Int("Steps"));
			}
		}
		finally { Environment.SetEnvironmentVariable("UNITY_NETWORK", null); }
	}
}
