/*
 * Creates the main menu's scenery root with nineteen named layers, kept in bg by index. Other
 * setup reaches each layer only as bg[i], so the order of the names is load-bearing. DressClimate
 * and the catch setup read bg, catSlots, catPuppets and fishes, so Background has to run first.
 * DressClimate fills ClimateLogic with layer objects and with per-climate sprite and color tables.
 * CatSlots builds the three cat puppets, each with a rod and a line, and three hidden fish.
 */
using System;
using UnityEngine;

// The scenery behind the main menu (BGMainMenu): sky, sun or moon, clouds, mountains, docks, lake and waves that
// ClimateLogic dresses for today's climate, and the dock with the three cat slots and their fish (child 15).
public partial class Scene
{
	/// <summary>
	/// There are eight climates, and every per-climate table built from this array uses this order;
	/// e.g. index 5 is red moon.
	/// </summary>
	static readonly string[] Climates = { "day", "night", "storm", "starry night", "sunny day", "red moon", "dusk fog", "water fest" };
	static ClimateLogic climateLogic;
	static GameObject[] bg;
	/// <summary>
	/// Each holds three entries, filled by CatSlots for cat slots 1..3 at indexes 0..2.
	/// </summary>
	static GameObject[] catSlots = new GameObject[3], catPuppets = new GameObject[3], fishes = new GameObject[3];

	static void Background()
	{
		bgMainMenu = Obj("BGMainMenu", null);
		// bg[i] follows this order, e.g. 4 Mountains, 9 ShinesWater, 13 Shadows, 15 Cats, 16
		// Signals; inserting a name shifts every later index.
		string[] names = { "Sky", "SunRig", "Clouds", "Docks", "Mountains", "Sea", "DarkWaves", "Dock", "ClearWaves",
			"ShinesWater", "Rain", "StarParticles", "Stars", "Shadows", "Lake", "Cats", "Signals", "Pickups", "Boat" };
		bg = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) bg[i] = Obj(names[i], bgMainMenu);
		// Mountains (4) and Lake (14) get Animators, and DressClimate reads the mountains'
		// Animator as mountainsBefore.
		foreach (int i in new[] { 4, 14 }) bg[i].AddComponent<Animator>();
		bg[4].AddComponent<SpriteRenderer>();
		bg[4].AddComponent<PlatformSpecifics>();
		// The Rain (10) and StarParticles (11) systems made here are the ones DressClimate hands
		// to ClimateLogic as rain and star.
		bg[10].AddComponent<ParticleSystem>();
		bg[11].AddComponent<ParticleSystem>();

		// Cats (15) holds the three cat slots and their fish.
		CatSlots(bg[15]);
	}

	// ClimateLogic (on the main menu) dresses this scenery for today's climate
	static void DressClimate(ClimateLogic cl)
	{
		// Every layer used here comes from bg, so Background must already have run.
		climateLogic = cl;
		cl.gamelogic = gameLogic;
		cl.fadeBlack = fadeBlack;
		cl.gradientBefore = Obj("GradientBefore", bg[0], SR, Anim);
		cl.gradientAfter = Obj("GradientAfter", bg[0], SR, Anim);
		cl.sunMoon = Obj("SunMoon", bg[1], SR, Anim);
		Obj("Rays", cl.sunMoon, SR);
		Obj("Glow", cl.sunMoon, SR);
		cl.stars = bg[12];
		Kids<Animator>(bg[12], "Star", 3, Anim, SR);
		cl.clouds = bg[2];
		var normal = Obj("Normal", bg[2]);
		cl.cloudsBefore = new Animator[4];
		// Four normal clouds, each in its own rig, are numbered 0..3. The two storm clouds below
		// sit under a Rainy group that starts hidden and are flagged as storm clouds.
		for (int i = 0; i < 4; i++)
		{
			var cloud = Obj("Cloud", Obj("CloudRig" + i, normal), Anim, SR);
			cloud.AddComponent<CloudController>().cloudNumber = i;
			cl.cloudsBefore[i] = cloud.GetComponent<Animator>();
		}
		var rainy = Off(Obj("Rainy", bg[2]));
		cl.cloudsRainy = new Animator[2];
		for (int i = 0; i < 2; i++)
		{
			var cloud = Obj("StormCloud" + i, rainy, Anim, SR);
			var cc = cloud.AddComponent<CloudController>();
			cc.storm = true;
			cc.cloudNumber = i;
			cl.cloudsRainy[i] = cloud.GetComponent<Animator>();
		}
		// The after arrays are sized like their before arrays (4 clouds, 2 docks, 3 and 3 waves),
		// and none of their entries are filled here.
		cl.cloudsAfter = new Animator[4];
		cl.mountainsBefore = new[] { bg[4].GetComponent<Animator>() };
		cl.mountainsAfter = new[] { Obj("MountainsAfter", bg[4], Anim, SR).GetComponent<Animator>() };
		cl.mountainsMiniGame = new SpriteRenderer[2];
		var docks = Obj("Planks", bg[3]);
		cl.docksBefore = new Animator[2];
		for (int i = 0; i < 2; i++) cl.docksBefore[i] = Obj("Plank", Obj("Plank" + i, docks), Anim, SR).GetComponent<Animator>();
		cl.docksAfter = new Animator[2];
		cl.beforeDockBorder = Obj("Border", bg[7], Anim, SR).GetComponent<Animator>();
		cl.afterDockBorder = Obj("BorderAfter", bg[7], Anim, SR).GetComponent<Animator>();
		cl.beforeDockFill = Obj("Fill", bg[7], Anim, SR).GetComponent<Animator>();
		cl.afterDockFill = Obj("FillAfter", bg[7], Anim, SR).GetComponent<Animator>();
		cl.oceanBefore = Obj("OceanBefore", bg[5], SR, Anim);
		cl.oceanAfter = Obj("OceanAfter", bg[5], SR, Anim);
		cl.oceanSunset = Obj("OceanSunset", bg[5], SR, Anim);
		Obj("Lake", bg[5], Anim);
		cl.beforeDarkWaves = Kids<Animator>(bg[6], "Wave", 3, Anim, SR);
		// Waves are numbered 0..2 for their controllers in both the dark and the clear row.
		for (int i = 0; i < 3; i++) cl.beforeDarkWaves[i].gameObject.AddComponent<WaveController>().waveNumber = i;
		cl.afterDarkWaves = new Animator[3];
		cl.beforeClearWaves = Kids<Animator>(bg[8], "Wave", 3, Anim, SR);
		for (int i = 0; i < 3; i++) cl.beforeClearWaves[i].gameObject.AddComponent<DockWavesComtroller>().wavesNumber = i;
		cl.afterClearWaves = new Animator[3];
		cl.shinesWater = Off(bg[9]);
		bg[9].AddComponent<ShineWaterController>();
		Kids<Animator>(bg[9], "Shine", 3, Anim, SR);
		cl.rain = bg[10].GetComponent<ParticleSystem>();
		cl.droptop = Obj("DropTop", bg[10], PS).GetComponent<ParticleSystem>();
		cl.dropmid = Obj("DropMid", bg[10], PS).GetComponent<ParticleSystem>();
		cl.dropbot = Obj("DropBottom", bg[10], PS).GetComponent<ParticleSystem>();
		cl.star = bg[11].GetComponent<ParticleSystem>();
		// Shadows (13) gets three children of each of five kinds, fifteen in all.
		cl.shadowCatsBefore = Kids<Animator>(bg[13], "CatShadowBefore", 3, Anim, SR);
		cl.shadowCatsAfter = Kids<Animator>(bg[13], "CatShadowAfter", 3, Anim, SR);
		cl.shadowFishBefore = Kids<Animator>(bg[13], "FishShadowBefore", 3, Anim, SR);
		cl.shadowFishAfter = Kids<Animator>(bg[13], "FishShadowAfter", 3, Anim, SR);
		cl.ShadowFishPuppet = Kids<SpriteRenderer>(bg[13], "FishShadowPuppet", 3, SR);
		cl.signalCatsBefore = Kids<Animator>(bg[16], "SignalBefore", 3, Anim, SR);
		cl.signalCatsAfter = Kids<Animator>(bg[16], "SignalAfter", 3, Anim, SR);
		cl.skiesImages = Sprites("sky ", Climates);
		cl.astrosImages = Sprites("astro ", Climates);
		cl.mountainsImages = Sprites("mountains ", Climates);
		cl.docksImages = Sprites("dock ", Climates);
		cl.docksBorders = Sprites("dock border ", Climates);
		cl.docksFills = Sprites("dock fill ", Climates);
		cl.signalImages = Sprites("signal ", Climates);
		// Every climate starts with white for the clouds, the ocean and both rows of waves.
		cl.cloudsColors = Colors();
		cl.oceansColors = Colors();
		cl.darkWavesColor = Colors();
		cl.clearWavesColor = Colors();
		cl.cats = bg[15];
	}

	/// <summary>
	/// Returns the names "0" to n-1, e.g. Numbers(3) gives "0", "1", "2"; it names the 11 mouth
	/// sprites and the 36 eyelid sprites.
	/// </summary>
	static string[] Numbers(int n)
	{
		var a = new string[n];
		for (int i = 0; i < n; i++) a[i] = i.ToString();
		return a;
	}

	static Color[] Colors()
	{
		var c = new Color[Climates.Length];
		for (int i = 0; i < c.Length; i++) c[i] = Color.white;
		return c;
	}

	// BGMainMenu/Cats: children 0..2 the cat slots (0 shadow with the fade, 1 shadow, 2 the cat puppet), 3..5 their fish
	static void CatSlots(GameObject cats)
	{
		for (int s = 0; s < 3; s++)
		{
			// Slot s holds cat s+1; only slot 0 stays visible, and the other two are hidden at the
			// end of the loop.
			var slot = catSlots[s] = Obj("CatSlot" + (s + 1), cats);
			Obj("Shadow", slot, Anim, SR);
			Obj("ShadowTail", slot, SR);
			var puppet = catPuppets[s] = Obj("Cat" + (s + 1), slot, Anim);
			var body = Obj("Body", puppet, Anim);
			Sfx(body);
			var face = body.AddComponent<MissedTapCat>();
			// catSlot counts from 1.
			face.catSlot = s + 1;
			face.spritesMouth = Sprites("mouth ", Numbers(11));
			face.eyeLids = Sprites("eyelid ", Numbers(36));
			// Body/0/0 is the rod: its child 0 the reel, 1 the line
			var rod = Obj("Rod", Obj("Arm", body), SR);
			Obj("Reel", rod, SR);
			Obj("Line", rod, typeof(LineRenderer)).AddComponent<LineBehaviour>();
			Obj("Balloon", puppet, Anim);
			// The names Part2..Part5 match each part's child index under the puppet, after Body 0
			// and Balloon 1; Catnip then becomes child 6 and starts hidden.
			for (int i = 2; i < 6; i++) Obj("Part" + i, puppet);
			Off(Obj("Catnip", puppet, PS));
			if (s > 0) slot.SetActive(false);
		}
		for (int s = 0; s < 3; s++)
		{
			// The fish follow the slots as children 3..5 of Cats and start hidden. Their child
			// order (Splash 0, Reel 1, Hooked 2, Catch 3, Buoy 4) matters, because the catch setup
			// adds a renderer to child 0 and builds the fish parts under child 3.
			var fish = fishes[s] = Obj("Fish" + (s + 1), cats, Anim);
			Obj("Splash", fish, Anim);
			Obj("Reel", fish);
			Off(Obj("Hooked", fish, SR));
			Obj("Catch", fish);
			Off(Obj("Buoy", fish, SR));
			fish.SetActive(false);
		}
	}
}
