using System;
using UnityEngine;

// The banners the main menu opens, each under a screen root that starts hidden: the banner (Animator "Grow", and
// Execute while open) with its close button as child 0.
public partial class Scene
{
	static GameObject Banner(string name, out GameObject banner)
	{
		var screen = Off(Obj(name + "Screen", null));
		banner = Obj(name + "Banner", screen, Anim, SR);
		banner.AddComponent<Execute>();
		return screen;
	}

	static void Banners()
	{
		// weather: 0 close, 1 watch an ad to change the climate, 2 title, 6 and 8 texts, 7 today's five fish
		Banner("Weather", out GameObject weather);
		var close = Button<CancelWeather>("CancelWeather", weather, Circle, SR);
		close.mainMenu = mainMenu;
		close.plusStore = storeButton.transform.GetChild(2).GetComponent<SpriteRenderer>();
		close.fadeWeather = fadeBlack;
		Button<ChangeClimate>("ChangeClimate", weather, Box, SR);
		Label("Title", weather, "");
		Obj("Symbol", weather, SR);
		Obj("Frame", weather, SR);
		Obj("Seal", weather, SR);
		Label("Text", weather, "");
		var daily = Obj("DailyFishes", weather);
		for (int i = 0; i < 5; i++)
		{
			var fish = Obj("Fish", Obj("Slot" + i, daily));
			for (int j = 0; j < PartSlots; j++) Obj("Part" + j, fish, SR);
		}
		Label("Dusk", weather, "");
		gameLogic.weatherBanner = weather;
		weatherButton.GetComponent<WeatherButton>().weatherBanner = weather;
		var promo = mainMenu.transform.Find("PromoButton").GetComponent<PromoButton>();
		promo.weatherBanner = weather;

		// status (the level button): 0 close, 1 the achievements scroll, 2..5 texts
		Banner("Status", out GameObject status);
		var level = mainMenu.transform.Find("LevelButton").GetComponent<LevelButton>();
		Button<CancelStatus>("CancelStatus", status, Circle, SR);
		var scroll = Obj("Scroll", status);
		scroll.AddComponent<AchievementScroll>().enabled = false;
		Achievements(scroll);
		level.statusBanner = status;
		level.scrollStatus = scroll;
		level.storeplusImage = storeButton.transform.GetChild(2).GetComponent<SpriteRenderer>();
		level.youAreLevelText = Label("YouAreLevel", status, "");
		level.getMoreFishesText = Label("GetMoreFishes", status, "");
		level.fishCollectionText = Label("FishCollection", status, "");
		level.fishNumber = Label("FishNumber", status, "");

		// promotions: 0 close, 1..4 the offers
		Banner("Promos", out GameObject promos);
		Button<CancelPromos>("CancelPromos", promos, Circle, SR);
		for (int i = 1; i < 5; i++) Off(Obj("Promo" + i, promos, SR));
		promo.promosBanner = promos;

		// daily rewards: 0 close, 1 the ten days, 2 the special chest, 3/0/0 its count, 4..6 texts
		Banner("DailyRewards", out GameObject rewards);
		Button<CancelDailyRewards>("CancelDailyRewards", rewards, Circle, SR);
		var days = Obj("Days", rewards);
		Obj("Chest", rewards, Box, Anim, SR);
		Label("Count", Obj("Tag", Obj("YellowTag", rewards, Anim)), "");
		Label("Title", rewards, "");
		Obj("Ribbon", rewards, SR);
		Label("Text", rewards, "");
		var dr = mainMenu.transform.Find("DailyRewardsButton").GetComponent<DailyRewardsButton>();
		dr.daysParent = days;
		dr.dailyRewardsBanner = rewards;
		dr.storePlusImage = storeButton.transform.GetChild(2).GetComponent<SpriteRenderer>();
		dr.idleChest = rewards.transform.GetChild(2).GetComponent<Animator>();
		dr.yellowTagCount = rewards.transform.GetChild(3).GetComponent<Animator>();
	}

	// the eight achievements (LevelButton's and GameLogic's fields, joined by name): key, goals and their labels
	static void Achievements(GameObject scroll)
	{
		string[] names = { "DaysLoggedIn", "FishermanLevel", "FishesCollection", "FishesCaught", "CatsUnlocked", "GearUnlocked", "RepairGear", "BaitsAquired" };
		string[] keys = { "DaysLogged", "Level", "FishPorcentage", "TotalCapture", "CatCollection", "GearUnlock", "RepairGear", "TotalBait" };
		int[][] goals = { new[] { 7, 20, 50, 100 }, new[] { 10, 25, 50, 99 }, new[] { 10, 25, 50, 75, 100 }, new[] { 10, 50, 100, 500 },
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
			a.medals = Sprites(names[i] + " medal ", new[] { "0", "1", "2", "3", "4", "5" });
		}
		gameLogic.dayLogged = scroll.transform.GetChild(0).GetComponent<AchievementButton>();
	}
}
