using System;
using UnityEngine;

// The catch mini-game (MiniGame1 on BGMainMenu/Cats, the parent of the cats and their fish) and its screens: the
// interface (0 pause, 1 hearts, 2 the pause overlay, 3 the capture banner, then the photo, Ready text, arrow and tap
// hint), the garbage banner, the share banner; the clips whose events the catch waits on.
public partial class Scene
{
	static GameObject catchUi, captureBanner, rateBanner;

	static void Catch()
	{
		var cats = bg[15];
		Sfx(cats);
		var mg = cats.AddComponent<MiniGame1>();
		mg.enabled = false;
		catchUi = Off(Obj("MiniGameInterface", null));
		var pause = Button<PauseButton>("PauseButton", catchUi, Circle, Anim, SR);
		pause.GetComponent<CircleCollider2D>().enabled = false;
		pause.pauseType = 1;
		var hearts = Obj("Hearts", catchUi);
		foreach (var h in Kids<SpriteRenderer>(hearts, "Heart", 8, SR, Anim)) h.sprite = new Sprite { name = "heart" };
		var yes = PauseOverlay(catchUi, pause.gameObject, 1);

		// the capture banner: 0 OK/Sell, 1 title, 3 treasure images, 4 name, 5 the fish (0) and legends (1..8), 7 climate,
		// 8 description, 10 stars, 12 weight or rarity
		captureBanner = Off(Obj("CaptureBanner", catchUi, Anim, SR));
		var ok = Button<OkSellButton>("OkSellButton", captureBanner, Box, SR);
		ok.GetComponent<BoxCollider2D>().enabled = false;
		Label("Text", ok.gameObject, LocalizationText.GetText("Sell"));
		Label("Title", captureBanner, "");
		Obj("Frame", captureBanner, SR);
		// the treasure game shows its treasure on the last child after hiding 1..7
		var treasures = Obj("Treasures", captureBanner);
		for (int i = 0; i < 9; i++) Off(Obj("Treasure" + i, treasures, SR));
		Label("Name", captureBanner, "");
		var image = Obj("FishImage", captureBanner);
		var fishBanner = Obj("Fish", image);
		for (int j = 0; j < PartSlots; j++) Obj("Part" + j, fishBanner, SR);
		for (int i = 0; i < 8; i++) Off(Obj("Legend" + i, image, SR));
		Obj("Seal", captureBanner, SR);
		Obj("Climate", captureBanner, SR);
		Label("Description", captureBanner, "");
		Obj("Bar", captureBanner, SR);
		foreach (var star in Kids<SpriteRenderer>(Obj("Stars", captureBanner), "Star", 3, SR)) star.sprite = new Sprite { name = "star" };
		Obj("Ribbon", captureBanner, SR);
		Label("Weight", captureBanner, "");

		var photo = Obj("ScreenShotBanner", catchUi, Anim);
		var share = Button<ShareButton>("ShareButton", photo, Box, Anim, SR);
		share.GetComponent<BoxCollider2D>().enabled = false;
		var picture = Obj("Photo", share.gameObject, SR).GetComponent<SpriteRenderer>();
		var ready = Off(Label("ReadyText", catchUi, "").gameObject).GetComponent<EasyFontTextMesh>();
		var arrowRig = Obj("ArrowRig", catchUi, Anim);
		var arrow = Obj("Arrow", arrowRig, SR).GetComponent<SpriteRenderer>();
		arrow.sprite = new Sprite { name = "arrow" };
		var tap = Off(Obj("TapTutorial", catchUi, Anim, Text));
		var buoy = Off(Obj("Buoy", cats, Anim, SR));
		buoy.AddComponent<BuoyMiniGame>().minigame1 = mg;
		// a legend's buoy: the arrow up shows at 0.5 s and goes at 1.5 s, when the cat jumps (it was swiped) or crashes
		buoy.GetComponent<Animator>().AddClip("Buoy", 2f, null, Event(0.5f, "CatArrow"), Event(1.5f, "DissapearArrow"),
			Event(1.5f, "JumpAnimation"), Event(1.5f, "CatCrash"), Event(1.5f, "CatJump"), Event(2f, "BuoyEnd"));
		arrowRig.GetComponent<Animator>().AddClip("ArrowStayOut", 0.25f, "Correct");

		mg.pauseButton = pause.gameObject;
		mg.heartsMiniGame = hearts;
		mg.fishCaptureBanner = captureBanner;
		mg.yesQuitMiniGame = yes.gameObject;
		mg.fishBanner = fishBanner.transform;
		mg.readyText = ready;
		mg.arrowMiniGame = arrow;
		mg.tapTutorial = tap.GetComponent<Animator>();
		mg.buoy = buoy;
		// swipe 0 left, 1 right, 2 up, 3 down: the arrow points that way
		mg.arrowPositions = new[] { new Vector3(-1, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0), new Vector3(0, -1, 0) };
		mg.arrowRotations = new[] { new Vector3(0, 0, 180), Vector3.zero, new Vector3(0, 0, 90), new Vector3(0, 0, 270) };
		mg.climateImages = Sprites("climate ", Climates);

		pause.arrowMiniGame = arrowRig.GetComponent<Animator>();
		pause.tapTutorial = tap;
		ok.rateBanner = rateBanner;
		ok.shareButton = share.gameObject;
		ok.mainMenu = mainMenu;
		ok.miniGame1 = cats;
		ok.level = mainMenu.transform.Find("LevelButton").GetComponent<LevelButton>();
		ok.cats = catSlots;
		ok.fishes = fishes;
		ok.catsColliders = new Collider2D[3];
		for (int s = 0; s < 3; s++) ok.catsColliders[s] = catsButtons[s].GetComponent<BoxCollider2D>();
		ok.fadeRate = fadeBlack;
		ok.plusStore = storeButton.transform.GetChild(2).GetComponent<SpriteRenderer>();
		ok.storeCount = storeButton.GetComponent<Animator>();
		ok.shareBanner = yes.shareBanner = ShareBanner();
		Scenery(ok, yes);

		for (int s = 0; s < 3; s++)
		{
			var fish = fishes[s];
			fish.transform.GetChild(0).gameObject.AddComponent<SpriteRenderer>();
			var parts = Obj("Parts", fish.transform.GetChild(3).gameObject, Anim);
			for (int j = 0; j < PartSlots; j++) Obj("Part" + j, parts, SR);
			fish.AddComponent<FishEvents>().line = catPuppets[s].GetComponentsInChildren<LineBehaviour>(true)[0];
			// the fish jumps: the arrow shows at 0.25 s, goes at 0.9 s, the jump ends at 1 s
			fish.GetComponent<Animator>().AddClip("Jump", 1f, "Jump", Event(0.25f, "JumpStarted"), Event(0.9f, "DissapearArrow"), Event(1f, "JumpEnded"));
			var face = catPuppets[s].transform.GetChild(0).GetComponent<MissedTapCat>();
			face.fishCaptureBanner = captureBanner;
			face.screenShotBanner = photo;
			face.shareButton = share.gameObject;
			face.okSellButton = ok.gameObject;
			face.sprite = picture;
			face.bgMainMenu = bgMainMenu.transform;
			var cat = face.GetComponent<Animator>();
			// the cat lifts the fish and the photo is taken; a legend is pulled and the screen fades; the line breaks
			cat.AddClip("CatWin", 1.5f, "Win&miniGame=1", Event(0.2f, "LineToMouth"), Event(1f, "Snapshot"));
			cat.AddClip("LegendWin", 1.5f, "Win&miniGame=3", Event(0.5f, "FadeToBlack"));
			cat.AddClip("DraggedFail", 1.5f, "Lose", Event(0.3f, "ReelBreak"));
			cat.AddClip("BigCatchPull", 1f, "miniGame=3");
			// the cat's jump off a legend's buoy, the swipes in the air, and its landing
			var puppet = catPuppets[s].GetComponent<Animator>();
			puppet.AddClip("Jump", 2f, "Jump", Event(2f, "JumpEnded"));
			puppet.AddClip("Boing", 0.25f, "Boing");
		}
		Garbage();
	}

	static AnimationEvent Event(float time, string method) { return new AnimationEvent { time = time, functionName = method }; }

	// the pause overlay: 0 fade, 1 resume, 2 release, 3 yes quit, 4 no quit, 5 and 6 the pause and quit texts
	static YesQuit PauseOverlay(GameObject parent, GameObject pauseButton, int type)
	{
		var overlay = Off(Obj("PauseOverlay", parent));
		var fade = Obj("Fade", overlay, Anim, SR).GetComponent<Animator>();
		var resume = Button<ResumeButton>("ResumeButton", overlay, Box, Anim, SR);
		var release = Button<ReleaseButton>("ReleaseButton", overlay, Box, Anim, SR);
		var yes = Button<YesQuit>("YesQuit", overlay, Box, Anim, SR);
		var no = Button<ResumeButton>("NoQuit", overlay, Box, Anim, SR);
		var pauseText = Label("PauseText", overlay, "Pause").gameObject.AddComponent<Animator>();
		var quitText = Label("QuitText", overlay, "Quit?").gameObject.AddComponent<Animator>();
		foreach (var b in new MonoBehaviour[] { resume, release, no })
		{
			Obj("Icon", b.gameObject, SR);
			Label("Text", b.gameObject, "");
		}
		foreach (var b in new MonoBehaviour[] { resume, release, yes, no }) b.GetComponent<BoxCollider2D>().enabled = false;
		var p = pauseButton.GetComponent<PauseButton>();
		p.resumeButton = resume.gameObject;
		p.releaseButton = release.gameObject;
		p.fadePause = fade;
		p.pauseText = pauseText;
		foreach (var r in new[] { resume, no })
		{
			r.resumeType = type;
			r.releaseButton = release.gameObject;
			r.pauseButton = pauseButton;
			r.fadePause = fade;
			r.pauseText = pauseText;
		}
		// no quit puts the quit question away as resume puts away the pause
		no.releaseButton = yes.gameObject;
		no.pauseText = quitText;
		release.resumeButton = resume.gameObject;
		release.noQuitButton = no.gameObject;
		release.yesQuitButton = yes.gameObject;
		release.pauseText = pauseText;
		release.quitText = quitText;
		yes.yesQuitType = type;
		yes.pauseButton = pauseButton;
		yes.noQuitButton = no.gameObject;
		yes.quitText = quitText;
		yes.storeButton = storeButton;
		yes.mainMenu = mainMenu;
		yes.bgMainMenu = bgMainMenu;
		yes.cats = catSlots;
		yes.fishes = fishes;
		yes.rateBanner = rateBanner;
		yes.miniGame1 = bg[15];
		yes.fadeRate = fadeBlack;
		yes.catsButtons = new BoxCollider2D[3];
		for (int s = 0; s < 3; s++) yes.catsButtons[s] = catsButtons[s].GetComponent<BoxCollider2D>();
		return yes;
	}

	// the scenery the catch moves and puts back
	static void Scenery(OkSellButton ok, YesQuit yes)
	{
		ok.astro = yes.astro = bg[1];
		ok.stars = yes.stars = bg[12];
		ok.clouds = yes.clouds = bg[2];
		ok.mountains = yes.mountains = bg[4];
		ok.sea = yes.sea = bg[5];
		ok.shinesWater = yes.shinesWater = bg[9];
		ok.docks = yes.docks = bg[3];
		ok.waves = yes.waves = bg[8];
		ok.miniGameMountains = yes.miniGameMountains = bg[14];
	}

	// the share banner after a legend: 0 the banner (its text, then Share and Later), 1 the fade
	static GameObject ShareBanner()
	{
		var screen = Off(Obj("ShareScreen", null));
		var banner = Obj("ShareBanner", screen, Anim, SR);
		Localized(Obj("Text", banner, Text), "ShareLegend");
		Button<ShareButton>("Share", banner, Box, Anim, SR).gameObject.AddComponent<ShareLaterButton>().shareLater = 1;
		Button<ShareLaterButton>("Later", banner, Box, SR).shareLater = 2;
		Obj("Fade", screen, Anim, SR);
		return screen;
	}

	// the rate banner (MainMenu child 20), grown when switched on: 0 later, 1 share, 2 rate (RateButtons), 3..7 the
	// stars, 8 the text
	static GameObject RateBanner(GameObject screen)
	{
		var banner = Obj("Banner", screen, Anim);
		banner.GetComponent<Animator>().SetBool("Grow", true);
		string[] names = { "Later", "Share", "Rate" };
		for (int i = 0; i < 3; i++)
		{
			var b = Button<RateButtons>(names[i], banner, Box, SR);
			b.buttonNumber = i + 1;
			b.mainMenu = mainMenu;
			b.fadeRate = fadeBlack;
			b.plusStore = storeButton.transform.GetChild(2).GetComponent<SpriteRenderer>();
		}
		foreach (var star in Kids<SpriteRenderer>(banner, "Star", 5, Anim, SR)) star.sprite = new Sprite { name = "star" };
		Localized(Obj("Text", banner, Text), "RateUs");
		return banner;
	}

	// the garbage banner: 0 sell (its text 0/0), 3 the garbage, 4 name, 6 description
	static void Garbage()
	{
		var screen = Off(Obj("GarbageScreen", null));
		var banner = Obj("GarbageBanner", screen, Anim, SR);
		var sell = Button<SellGarbageButton>("SellGarbageButton", banner, Box, SR);
		sell.GetComponent<BoxCollider2D>().enabled = false;
		Localized(Obj("Text", sell.gameObject, Text), "Sell");
		Label("Title", banner, "");
		Obj("Frame", banner, SR);
		Obj("Garbage", banner, SR);
		Label("Name", banner, "");
		Obj("Seal", banner, SR);
		Label("Description", banner, "");
		sell.mainMenu = mainMenu;
		sell.cats = bg[15];
		sell.fadeGarbage = fadeBlack;
		foreach (var c in catsButtons)
		{
			c.garbageBanner = banner;
			c.sellGarbageButton = sell.gameObject;
			c.fadeGarbage = fadeBlack;
			c.miniGame1Logic = bg[15].GetComponent<MiniGame1>();
			c.miniGameInterface = catchUi;
			c.yesQuitMiniGame = catchUi.transform.GetChild(2).GetChild(3).gameObject;
			c.okSellMiniGame = captureBanner.transform.GetChild(0).gameObject;
		}
	}
}
