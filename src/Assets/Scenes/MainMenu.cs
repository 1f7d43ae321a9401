/*
 * Builds the main menu root and keeps the shared handles other builders read: the three
 * CatsButtons, the store and weather buttons, and gameLogic's references. Spots are created first
 * so they take children 0..2; the buttons follow in a fixed order that fixes their indices. Most
 * buttons share one fade object and one plus-sign renderer, which is created on the store button
 * and then passed to the task, powerups, weather, tutorial and game logic. The tutorial button is
 * built as a separate root and hides a list of menu objects. The method reads fadeBlack,
 * bgMainMenu, catSlots, catPuppets, fishes, bgCamera and gameLogic, so those must exist
 * beforehand.
 */
using System;
using UnityEngine;

// The main menu: children 0..2 the cat spots, then the buttons at the indices GameLogic, ClimateLogic and the
// banners reach (8 the store counter, 5 settings, 14 weather, 20 the rate banner), the pickups and the tutorial.
public partial class Scene
{
	/// <summary>
	/// Filled by Spot; the gear and idle builders read it after MainMenu has run.
	/// </summary>
	static CatsButton[] catsButtons = new CatsButton[3];
	static GameObject storeButton, weatherButton;

	static void MainMenu()
	{
		mainMenu = Obj("MainMenu", null);
		// Spots go first so they become MainMenu children 0..2.
		for (int s = 0; s < 3; s++) Spot(s);

		var level = Button<LevelButton>("LevelButton", mainMenu, Circle, Anim);
		Obj("Icon", level.gameObject, SR);
		Label("Level", level.gameObject, "01");
		level.barLevel = Obj("Bar", level.gameObject, SR, Anim);
		Obj("Frame", level.barLevel, SR);
		Obj("Fill", level.barLevel, Anim, SR);
		Obj("Plus", level.gameObject, SR);
		level.whiskas = Off(Obj("Whiskas", level.gameObject, PS)).GetComponent<ParticleSystem>();
		// The level button gets the per-level catch goals from LevelQuantities.
		level.quantities = LevelQuantities();
		level.fadeStatus = fadeBlack;

		var boat = Obj("Boat", mainMenu);
		Obj("BoatButton", boat, Box);
		Obj("Sign", Obj("BoatSign", boat), Anim, SR);

		var settings = Button<SettingsButton>("SettingsButton", mainMenu, Circle, SR);
		settings.mainMenu = mainMenu;
		settings.fadeSettings = fadeBlack;

		var promo = Button<PromoButton>("PromoButton", mainMenu, Circle, SR);
		Obj("Dot", promo.gameObject, SR);
		Label("Timer", promo.gameObject, "");
		promo.fadePromos = fadeBlack;

		var daily = Button<DailyRewardsButton>("DailyRewardsButton", mainMenu, Box, SR);
		Obj("Dot", daily.gameObject, SR);
		daily.fadeDailyRewards = fadeBlack;

		var store = Button<StoreButton>("StoreButton", mainMenu, Box, SR, Anim);
		// Kept in a static because the weather button and the tutorial also need it.
		storeButton = store.gameObject;
		var counter = storeButton.AddComponent<Quantity>();
		counter.normalSprite = new Sprite { name = "counter" };
		counter.iphonexSprite = new Sprite { name = "counter iPhone X" };
		Label("Coins", storeButton, "0");
		Label("Gems", storeButton, "0");
		// This single plus renderer is shared by the store, task, powerups, weather button,
		// tutorial and gameLogic.
		var plus = Obj("Plus", storeButton, SR).GetComponent<SpriteRenderer>();
		var coinIcon = Obj("CoinIcon", storeButton, SR);
		var gemIcon = Obj("GemIcon", storeButton, SR);
		store.mainMenu = mainMenu;
		store.plusSprite = plus;
		store.fadeStore = fadeBlack;

		var task = Button<TaskButton>("TaskButton", mainMenu, Box, SR, Anim);
		Obj("Done", task.gameObject, SR);
		Label("Text", task.gameObject, "");
		// Done and Text are children 0 and 1, so these continue the numbering as Part2..Part5.
		for (int i = 2; i < 6; i++) Obj("Part" + i, task.gameObject);
		task.mainMenu = mainMenu;
		task.plusSprite = plus;
		task.fadeTask = fadeBlack;

		var collector = Button<FishCollectorButton>("FishCollectorButton", mainMenu, Box, SR);
		Off(Obj("Badge", collector.gameObject, SR));
		collector.bGMainMenu = bgMainMenu;
		collector.fadeBlack = fadeBlack;
		// The collector button is given the coin and gem icons on the store counter as targets.
		collector.coinTarget = coinIcon.transform;
		collector.jewelTarget = gemIcon.transform;

		var powerups = Button<Powerups>("Powerups", mainMenu, Box, SR);
		powerups.spritePlus = plus;
		powerups.fadeBaitsBanner = fadeBlack;

		var tanks = Obj("Aquarium", mainMenu);
		Obj("Door", tanks, Box);
		Obj("Sign", Obj("AquariumSign", tanks), Anim, SR);

		var frame = Obj("WeatherFrame", mainMenu, SR);

		var weather = Button<WeatherButton>("WeatherButton", mainMenu, Box, SR);
		weatherButton = weather.gameObject;
		// Label returns the text component, so .gameObject is what gets passed to Off.
		Off(Label("EventTimer", weatherButton, "").gameObject);
		weather.storeButton = storeButton;
		weather.mainMenu = mainMenu;
		weather.plusSprite = plus;
		weather.fadeWeather = fadeBlack;
		weather.fadeEvent = fadeBlack;

		var bottle = Off(Obj("Bottle", mainMenu));
		// Both the bottle and envelope buttons get the settings button's collider.
		Button<BottleButton>("BottleButton", bottle, Box, Anim, SR).settingsButton = settings.GetComponent<CircleCollider2D>();
		var envelope = Off(Obj("Envelope", mainMenu));
		Button<EnvelopeButton>("EnvelopeButton", envelope, Box, Anim, SR).settingsButton = settings.GetComponent<CircleCollider2D>();
		var redEnvelope = Off(Obj("RedEnvelope", mainMenu));
		var red = Button<RedEnvelopeButton>("RedEnvelopeButton", redEnvelope, Box, Anim, SR);
		for (int i = 0; i < 3; i++) Obj("Part" + i, red.gameObject, SR);
		Obj("Coins", red.gameObject, PS);
		var catnip = Off(Obj("Catnip", mainMenu));
		var nip = Button<CatnipButton>("CatnipButton", catnip, Box, Anim, SR);
		Obj("Leaf", nip.gameObject, SR);
		Obj("Shine", nip.gameObject, SR);
		Obj("Particles", nip.gameObject, PS);
		// a tap bursts the pickup's particles; it is gone when they have died out
		red.GetComponent<Animator>().AddClip("Touch", 0.5f, "Touch", Event(0.25f, "EmitParticles"), Event(0.5f, "Finish"));
		nip.GetComponent<Animator>().AddClip("Touch", 0.5f, "Touch", Event(0.1f, "LeaveCatnip"), Event(0.25f, "EmitParticles"), Event(0.5f, "Finish"));

		var climate = Obj("ClimateLogic", mainMenu);
		// Three looping ambience clips, each given 30.
		Sfx(climate).sound = new[] { Clip("Waves", 30), Clip("Breeze", 30), Clip("Rain", 30) };
		DressClimate(climate.AddComponent<ClimateLogic>());

		var rate = Off(Obj("RateBanner", mainMenu));
		rateBanner = RateBanner(rate);

		var customize = Off(Obj("CustomizeBalloons", mainMenu, SR));
		var levelUp = Off(Obj("LevelUp", mainMenu, SR));
		// Thirteen objects become the tutorial's deactivateObjects; the store and weather buttons
		// are not among them.
		Tutorial(new[] { boat, tanks, level.gameObject, customize, promo.gameObject, daily.gameObject, task.gameObject,
			settings.gameObject, collector.gameObject, powerups.gameObject, frame, plus.gameObject, levelUp }, plus);

		var climateLogic = climate.GetComponent<ClimateLogic>();
		climateLogic.weatherButton = weatherButton;
		climateLogic.bottleParent = bottle;
		climateLogic.envelopeParent = envelope;
		climateLogic.redEnvelopeParent = redEnvelope;
		climateLogic.catnipParent = catnip;
		// The climate logic shares the same CatsButton array that Spot filled.
		climateLogic.catsButton = catsButtons;

		// The first cat puppet's child 0, its body.
		gameLogic.cat1Animation = catPuppets[0].transform.GetChild(0).gameObject;
		gameLogic.catButton1 = catsButtons[0].GetComponent<BoxCollider2D>();
		gameLogic.storeCount = storeButton.GetComponent<Animator>();
		gameLogic.plusStore = plus;
		gameLogic.climateSimbol2 = weatherButton.GetComponent<SpriteRenderer>();
		gameLogic.redEnvelopeParent = redEnvelope;
	}

	// spot s (MainMenu child s): 0 the CatsButton, 1 and 2 the for-sale sign and price (slots 2, 3), the mini-game
	// button (2 for slot 1, 4 for slots 2 and 3) and last the catch signal
	static void Spot(int s)
	{
		// Spot s becomes MainMenu child s only because MainMenu calls this before adding any other
		// child.
		var spot = Obj("Spot" + (s + 1), mainMenu, Anim);
		var cat = catsButtons[s] = Button<CatsButton>("CatsButton" + (s + 1), spot, Box);
		cat.catNumber = s + 1;
		// The first spot has a board instead of a sale sign, so its mini-game button is child 2;
		// in the other spots ForSale, Price and Stand push it to 4.
		if (s == 0)
		{
			var sign = Obj("Sign", Obj("Board", spot));
			Obj("Plate", sign, SR);
			Obj("Lights", sign, SR);
			Off(Obj("MiniGameButton", spot, Box, SR));
		}
		else
		{
			var sign = Obj("ForSale", spot, Anim, SR);
			var price = Obj("Price", spot, Anim, SR);
			// Slot 2 shows 50 gems, slot 3 shows 100.
			Label("Gems", price, s == 1 ? "50" : "100");
			cat.idleSignals = new[] { sign.GetComponent<Animator>(), price.GetComponent<Animator>() };
			Obj("Stand", spot, SR);
			Off(Obj("MiniGameButton", spot, Box, SR));
		}
		Off(Obj("Signal", spot, Anim, SR));
		cat.mainMenu = mainMenu;
		cat.bGMainMenu = bgMainMenu;
		cat.BGMainMenu = bgMainMenu.transform;
		// catSlots, catPuppets and fishes are read at the same index s, so all three need at least
		// three entries.
		cat.catSlot = catSlots[s];
		cat.catPuppet = catPuppets[s];
		cat.fish = fishes[s];
		// The fish's child 1 is used as the reel.
		cat.fishReel = fishes[s].transform.GetChild(1).gameObject;
		cat.fadeBlack = fadeBlack;
		cat.bgCamera = bgCamera;
		// Six entries.
		cat.lessCostTime = new[] { 0, 10, 20, 30, 40, 50 };
		cat.buoySprites = Sprites("buoy ", new[] { "1", "2", "3", "4", "5", "6" });
		cat.garbageImage = Sprites("garbage ", new[] { "0", "1", "2", "3", "4" });
	}

	// the tutorial: the cat's three balloons (sizes 0..2) and the menu objects hidden until the tutorial opens them; a
	// root, not under MainMenu: the main menu's return after the first catch must not rerun its OnEnable (that hides them)
	static void Tutorial(GameObject[] hidden, SpriteRenderer plus)
	{
		// A null parent makes the tutorial button a root, as the comment above requires.
		var tb = Button<TutorialButton>("TutorialButton", null, null);
		gameLogic.tutorialButton = tb.gameObject;
		// It stays inactive until other code turns it on.
		tb.gameObject.SetActive(false);
		var balloons = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Balloon i is balloon size i, each with a Text and a Tail child.
			balloons[i] = Off(Obj("Balloon" + i, tb.gameObject, Anim, SR));
			Label("Text", balloons[i], "");
			Obj("Tail", balloons[i], SR);
		}
		gameLogic.balloons = balloons;
		tb.circleSelect = Off(Obj("CircleSelect", tb.gameObject, SR));
		tb.arrowSelect = Off(Obj("ArrowSelect", tb.gameObject, SR));
		tb.catButton = catsButtons[0].gameObject;
		tb.storeCount = storeButton.GetComponent<Animator>();
		tb.fadeBlack = fadeBlack;
		// The tutorial keeps the list of hidden objects it later opens.
		tb.deactivateObjects = hidden;
	}
}
