/*
 * Builds the aquarium screen as two hidden roots: a world with the scrolling background, 135
 * common and 7 legendary fish puppets, the mini-games' mountains and one extra tank, and a root
 * with the aquarium's buttons and counter. After building, it wires these objects into the main
 * menu's FishCollectorButton, the home button, every FishBehaviour and LegendaryBehaviour, and
 * gameLogic. It reads mainMenu, storeButton, bgCamera, gameLogic and the GemParticle root, so
 * those must already exist when it runs. The child order set here is the one the comments' child
 * indexes describe, so inserting a child shifts them.
 */
using System;
using UnityEngine;

// The aquarium (FishCollectorButton opens it): Aquariums holds 0 the background that scrolls (BGAquarium, with the
// fish at child 6), 1 the mini-games' mountains and 2+t the extra tanks; the Aquarium root holds its buttons.
public partial class Scene
{
	static GameObject aquaWorld, bgAquarium, aquarium, aquaFishes, aquaMountains;
	static GameObject[] aquaTanks;
	static AquariumScroll aquaScroll;
	static Animator aquaCount;

	static void Aquarium()
	{
		bgCamera.transform.localPosition = new Vector3(0, 0, -10); // as Unity's cameras: a touch 10 ahead lies at z 0
		aquaWorld = Obj("Aquariums", null);
		bgAquarium = Off(Obj("BGAquarium", aquaWorld));
		foreach (var n in new[] { "Water", "Light", "Sand", "Rocks", "Surface", "Plants" }) Obj(n, bgAquarium, SR);
		// children 0..134 the common fish FillAquarium dresses, 135..141 the legendary 150..156
		aquaFishes = Obj("AquariumFishes", bgAquarium);
		for (int i = 0; i < 135; i++) AquaFish("AquaFish" + i, aquaFishes);
		for (int i = 0; i < 7; i++)
		{
			// Each legend starts hidden, and its Body sprite name carries its loop index, so
			// legend i is tied to child 135 + i.
			var leg = Off(Obj("LegendFish" + i, aquaFishes, PS, Anim, Circle));
			Sfx(leg);
			Obj("Body", leg, SR).GetComponent<SpriteRenderer>().sprite = new Sprite { name = "legend " + i };
			leg.AddComponent<LegendaryBehaviour>();
		}
		Obj("Bubbles", bgAquarium, PS).AddComponent<BubbleAquarium>();
		Obj("Seaweed", bgAquarium, SR);
		aquaMountains = Off(Obj("MiniGameMountains", aquaWorld, SR));

		// tank 0 (Aquariums child 2): 0 its background, 1 fish 135..149 (children 0..14) and 157 (child 15)
		var tank = Off(Obj("Tank0", aquaWorld));
		Obj("Background", tank, SR);
		var tankFishes = Obj("TankFishes", tank);
		for (int i = 0; i < 15; i++) AquaFish("TankFish" + i, tankFishes);
		var fog = Off(Obj("TankLegendFish", tankFishes, PS, Anim, Circle));
		Sfx(fog);
		Obj("Body", fog, SR).GetComponent<SpriteRenderer>().sprite = new Sprite { name = "legend 7" };
		// The flag sets this legend apart from the seven in the background.
		fog.AddComponent<LegendaryBehaviour>().extraTanks = true;
		// Only one tank is built, so aquaTanks has a single entry even though the header allows
		// 2+t.
		aquaTanks = new[] { tank };

		// the buttons: 0 the scroll, 1 home, 2 collection, 3 treasures, 4 mini-games, 5 the counter, 6 tanks
		aquarium = Off(Obj("Aquarium", null));
		aquaScroll = Obj("AquariumScroll", aquarium).AddComponent<AquariumScroll>();
		aquaScroll.bgAquarium = bgAquarium;
		var home = Button<HomeAquariumButton>("HomeAquariumButton", aquarium, Circle, SR);
		home.transform.localPosition = new Vector3(-8, 4, 0);
		var inventory = Button<FishInventory>("FishInventory", aquarium, Box, SR);
		inventory.transform.localPosition = new Vector3(8, 4, 0);
		var treasures = Button<TreasureCollection>("TreasureCollection", aquarium, Box, SR);
		treasures.transform.localPosition = new Vector3(8, 2.5f, 0);
		Off(Obj("Badge", treasures.gameObject, SR));
		var games = Button<MiniGames>("MiniGames", aquarium, Box, SR);
		games.transform.localPosition = new Vector3(8, 1, 0);
		var counter = Obj("Counter", aquarium, SR, Anim);
		counter.transform.localPosition = new Vector3(-4, 4, 0);
		var quantity = counter.AddComponent<Quantity>();
		quantity.normalSprite = new Sprite { name = "counter" };
		quantity.iphonexSprite = new Sprite { name = "counter iPhone X" };
		Label("Coins", counter, "0");
		Label("Gems", counter, "0");
		var coinIcon = Obj("CoinIcon", counter, SR);
		var gemIcon = Obj("GemIcon", counter, SR);
		// This one Animator is handed to every fish and legend below, so all of them drive the
		// same counter.
		aquaCount = counter.GetComponent<Animator>();
		var tanks = Button<TanksButton>("TanksButton", aquarium, Box, SR);
		tanks.transform.localPosition = new Vector3(8, -0.5f, 0);
		// The NewFish mark sits under Sign and starts hidden.
		Off(Obj("NewFish", Obj("Sign", tanks.gameObject, SR), SR));
		var touch = Obj("ParticlesAquarium", aquarium, PS).AddComponent<ParticlesAquarium>();

		// Find returns null if the main menu has no FishCollectorButton, and GetComponent then
		// throws, so the main menu must be built first.
		var collector = mainMenu.transform.Find("FishCollectorButton").GetComponent<FishCollectorButton>();
		collector.bGAquarium = bgAquarium;
		collector.aquarium = aquarium;
		collector.aquariumFishesParent = aquaFishes;
		collector.coinTarget = coinIcon.transform;
		collector.jewelTarget = gemIcon.transform;
		collector.jewelParticles = Root("GemParticle").GetComponent<CoinParticle>();
		// Only slot 1 of the collector's sounds is replaced; the other slots keep their clips.
		collector.GetComponent<AudioFromAnim>().sound[1] = Clip("Underwater", 30);
		home.bGAquarium = bgAquarium;
		home.storeCount = storeButton;
		home.jewelParticles = collector.jewelParticles;
		home.aquariumScroll = aquaScroll;
		// Passing true includes inactive objects; without it the hidden fish, legends and tank
		// would be skipped and left without a camera or counter.
		foreach (var f in aquaWorld.GetComponentsInChildren<FishBehaviour>(true))
		{
			f.bgCamera = bgCamera;
			f.jewelCoinCount = aquaCount;
		}
		foreach (var l in aquaWorld.GetComponentsInChildren<LegendaryBehaviour>(true)) l.jewelCoinCount = aquaCount;
		gameLogic.aquariumFishesParent = aquaFishes;
		// the fish food thrown at the main menu (FishFoodParticles) stops where it reaches the water
		var food = Root("FishFood");
		// The food root may not exist yet, and the check keeps a second FoodParticlesToWater from
		// being added if one is already there.
		if (food != null && food.GetComponent<FoodParticlesToWater>() == null) food.AddComponent<FoodParticlesToWater>();

		// These run last because they take the finished buttons, the home button and the touch
		// particles.
		FishCollection(inventory, home);
		TreasureBanner(treasures, home, touch);
		TanksBanner(tanks, home, touch);
		AquariumGames(games, home, touch);
	}

	// a swimming fish: Swim (Animator "Boing") / Parts (Animator) / the part slots FillAquarium dresses
	static void AquaFish(string name, GameObject parent)
	{
		// Each fish starts hidden, with its eight part slots under Swim and then Parts. The slots
		// stay empty until FillAquarium dresses them, and no fish has more than eight parts.
		var fish = Off(Obj(name, parent, PS, Circle));
		Sfx(fish);
		var parts = Obj("Parts", Obj("Swim", fish, Anim), Anim);
		for (int j = 0; j < PartSlots; j++) Obj("Part" + j, parts, SR);
		fish.AddComponent<FishBehaviour>();
	}

	static GameObject Root(string name) { return roots.Find(r => r.name == name); }
}
