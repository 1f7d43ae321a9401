using System;
using System.Collections.Generic;
using UnityEngine;

// The game data the scene held, in its plainest working form: 150 fish (then 8 legendary ids, FishNumbers is 158
// long), the treasures, the level goals and the keys the cloud save copies.
public partial class Scene
{
	const int PartSlots = 8; // part children of every fish puppet; no fish has more parts
	static readonly string[] Parts = { "Tail", "Flipper_Right", "Body", "Eyes", "Flipper_Left", "Mouth", "Fin" };

	// ids 0..134 in six blocks for climates 1..6, 135..142 dusk fog (7), 143..149 water fest (8); the last two of
	// each block are rare, so every climate has five or more common fish and a rare one
	static void FishData()
	{
		var fishes = new List<Fishes>();
		for (int i = 0; i < 150; i++)
		{
			int climate = Climate(i);
			int n = 5 + i % 3;
			var f = new Fishes
			{
				fishID = i,
				climateNumber = climate,
				rareness = i + 2 > 149 || Climate(i + 2) != climate ? 1 : 0,
				partName = new string[n],
				assetsPositions = new Vector3[n],
				sprites = new Sprite[n],
				sortLayer = new int[n],
				isMirrored = i % 2 == 0,
				isMirrored2 = i % 4 == 1,
				mouthPosition = new Vector3(-0.5f, 0, 0)
			};
			for (int j = 0; j < n; j++)
			{
				f.partName[j] = Parts[j];
				f.assetsPositions[j] = new Vector3(0.1f * j - 0.3f, 0, 0);
				f.sprites[j] = new Sprite { name = "fish" + i + " " + Parts[j] };
				f.sortLayer[j] = j;
			}
			fishes.Add(f);
		}
		gameLogic.fishes = fishes;
		gameLogic.treasures = new List<Treasures>();
		for (int t = 0; t < 12; t++)
			gameLogic.treasures.Add(new Treasures(t, 1 + t % 3, 15 * (t % 4), new Sprite { name = "treasure" + t }, Vector2.zero,
				new Vector2(0.6f, 1f), Vector3.zero, CapsuleDirection2D.Vertical));
		gameLogic.weatherSprite = Sprites("weather ", Climates);
		gameLogic.specialFishes = Sprites("fog fish ", new[] { "body1", "body2", "flipper", "tail", "mouth" });
	}

	static int Climate(int id) { return id < 135 ? 1 + id * 6 / 135 : id < 143 ? 7 : 8; }

	// fish to catch for the next level, indexed by the level (1..98, 98 also for every level after)
	static int[] LevelQuantities()
	{
		var q = new int[99];
		for (int l = 1; l < q.Length; l++) q[l] = l < 3 ? l : Math.Min(5 + 2 * l, 60);
		return q;
	}

	// ModifyPlayerPrefs.keys: the keys SaveData sends to the cloud (integers, and the strings FishNumbers and Treasures)
	// and RestoreData copies back
	static IEnumerable<string> SaveKeys()
	{
		var k = new List<string> { "coin_currency_ID", "jewel_currency_ID", "Tutorial", "FishNumbers", "Treasures", "CatCollection", "GearUnlock",
			"TotalBait", "RepairGear", "RodLaunches", "FishPorcentage", "ShareApp", "Later", "DailyRewards", "VIPMember", "NewFish",
			"NewTreasure", "FishestoLevel", "Level", "ExtraSlot", "TotalCapture", "PromoNumber", "PromoNotif", "DayNight", "UsedCode1",
			"MaxScore1", "DaysLogged", "ShareLater", "FirstLegendary", "MagnetTutorial" };
		for (int i = 0; i < 5; i++) k.Add("DailyFishes" + i);
		for (int i = 1; i < 9; i++) { k.Add("MasteryAchievement" + i); k.Add("MaxLevel" + i); }
		for (int i = 1; i < 8; i++) k.Add("BaitQuantity" + i);
		for (int i = 1; i < 7; i++) k.Add("PowerUp" + i);
		for (int i = 1; i < 4; i++)
		{
			k.Add("CatSelected" + i); k.Add("SelectedBait" + i); k.Add("SlotSelectedRod" + i); k.Add("SlotSelectedLine" + i);
			k.Add("RodLaunchCat" + i);
			for (int j = 1; j < 7; j++) { k.Add("Slot" + i + "Rod" + j); k.Add("Slot" + i + "Line" + j); }
			for (int j = 1; j < 8; j++) k.Add("Slot" + i + "LineLife" + j);
		}
		for (int i = 1; i < 10; i++) k.Add("CatCharacter" + i);
		return k;
	}
}
