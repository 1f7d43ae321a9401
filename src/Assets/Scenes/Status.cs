/*
 * Builds the status banner from mainMenu's LevelButton and storeButton, which must already exist.
 * The eight achievement objects and the four texts are created in the order that fixes their child
 * indices. The first achievement is also given to gameLogic.
 */
using System;
using UnityEngine;

// The status banner that LevelButton opens: 0 close, 1 the achievements scroll (AchievementScroll, the eight
// AchievementButton), 2..5 the level, fish-to-go, collection and caught texts.
public partial class Scene
{
	static void Status()
	{
		Banner("Status", out GameObject status);
		var level = mainMenu.transform.Find("LevelButton").GetComponent<LevelButton>();
		var close = Button<CancelStatus>("CancelStatus", status, Circle, SR);
		var scroll = Obj("Scroll", status);
		scroll.AddComponent<AchievementScroll>().enabled = false;
		Achievements(scroll);
		level.statusBanner = status;
		level.scrollStatus = close.scrollStatus = scroll;
		level.storeplusImage = storeButton.transform.GetChild(2).GetComponent<SpriteRenderer>();
		// These labels must be created after the close button and the scroll so they become
		// children 2..5.
		level.youAreLevelText = Label("YouAreLevel", status, "");
		level.getMoreFishesText = Label("GetMoreFishes", status, "");
		level.fishCollectionText = Label("FishCollection", status, "");
		level.fishNumber = Label("FishNumber", status, "");
	}

	// the eight achievements (LevelButton's and GameLogic's fields, joined by name): key, goals and their labels
	static void Achievements(GameObject scroll)
	{
		// names, keys and goals are parallel arrays: entry i of each describes one achievement, so
		// all three must stay the same length and order.
		string[] names = { "DaysLoggedIn", "FishermanLevel", "FishesCollection", "FishesCaught", "CatsUnlocked", "GearUnlocked", "RepairGear", "BaitsAquired" };
		string[] keys = { "DaysLogged", "Level", "FishPorcentage", "TotalCapture", "CatCollection", "GearUnlock", "RepairGear", "TotalBait" };
		// Goals ascend: a FishermanLevel of 30 meets 10 and 25, giving mastery 2, so the label
		// shows 30/50.
		int[][] goals = { new[] { 7, 20, 50, 100 }, new[] { 10, 25, 50, 75, 99 }, new[] { 10, 25, 50, 75, 100 }, new[] { 10, 50, 100, 500 },
			new[] { 3, 6, 9 }, new[] { 4, 8, 12 }, new[] { 1, 5, 10 }, new[] { 50, 200, 500 } };
		for (int i = 0; i < names.Length; i++)
		{
			var a = Obj(names[i], scroll, SR).AddComponent<AchievementButton>();
			a.achievementNumber = i + 1;
			a.key = keys[i];
			a.goals = goals[i];
			a.progressText = Label("Progress", a.gameObject, "");
			a.progressBar = Obj("Bar", a.gameObject, SR).transform;
			a.medal = Obj("Medal", a.gameObject, SR).GetComponent<SpriteRenderer>();
			// Six medals cover mastery 0 through 5, the most goals any entry has.
			a.medals = Sprites(names[i] + " medal ", new[] { "0", "1", "2", "3", "4", "5" });
		}
		// Child 0 is DaysLoggedIn because it is built first.
		gameLogic.dayLogged = scroll.transform.GetChild(0).GetComponent<AchievementButton>();
	}
}
