using System;
using UnityEngine;

// The treasure mini-game (CatsButton.ChooseMiniGame3): TreasureGameLogic holds 0 the pause button, 1 the clock, 2 the
// Ready/Go text, 3 the pause overlay (YesQuit type 2), 4 the hearts, 5 the timer frame, 6 the timer. The barriers and
// the sea floor it lays out sit in BGAquarium (children 9..23 added after the aquarium's own, then the components);
// the treasure (TreasurePlayer: 0 its body with the CrashScript, 1 the line) stays on screen while the sea scrolls.
// The win shows the catch's capture banner.
public partial class Scene
{
	static void Treasure()
	{
		var sea = bgAquarium;
		while (sea.transform.childCount < 24)
		{
			int i = sea.transform.childCount;
			var part = Obj("Sea" + i, sea, SR);
			if (i == 9 || i == 10) part.AddComponent<PlatformSpecifics>();
			if (i == 19 || i == 20 || i == 22) part.SetActive(false);
			if (i == 23) for (int j = 0; j < 14; j++) Obj("Rock" + j, part, SR);
		}
		var parts = Off(Obj("TreasureComponents", sea));
		// red: 4 rows of 10 puffers 1 apart across the screen; cross: 4 groups of 3; purple: 4 groups of two rows of 3
		var red = Obj("RedBarriers", parts);
		var cross = Obj("CrossBarrier", parts);
		var purple = Obj("PurpleBarrier", parts);
		for (int g = 0; g < 4; g++)
		{
			var row = Off(Obj("Red" + g, red));
			for (int k = 0; k < 10; k++) Puffer(row, -4.5f + k, 0).AddComponent<Barrier1Controller>().barrierNumber = k;
			var c = Off(Obj("Cross" + g, cross, Anim));
			for (int k = 0; k < 3; k++) Puffer(c, k - 1, -k * 3);
			c.AddComponent<Barrier2Controller>().circleBalloon = g % 2;
			var p = Off(Obj("Purple" + g, purple, Anim));
			for (int r = 0; r < 2; r++)
			{
				var half = Obj("Row" + r, p);
				for (int k = 0; k < 3; k++) Puffer(half, (k - 1) * 2 + r, -r * 2.5f);
			}
			p.AddComponent<Barrier3Controller>();
		}

		var game = Off(Obj("TreasureGameLogic", null));
		Sfx(game).sound = new[] { Clip("TreasureMusic", 60), Clip("Music", 60), Clip("Music", 60) };
		var pause = Button<PauseButton>("PauseButton", game, Circle, Anim, SR);
		pause.GetComponent<CircleCollider2D>().enabled = false;
		pause.pauseType = 2;
		Obj("Clock", game, SR);
		var advice = Label("AdviceText", game, "");
		var yes = PauseOverlay(game, pause.gameObject, 2);
		var hearts = Obj("Hearts", game);
		foreach (var h in Kids<SpriteRenderer>(hearts, "Heart", 8, SR, Anim)) h.sprite = new Sprite { name = "heart" };
		Obj("TimerFrame", game, SR);
		Label("Timer", game, "").gameObject.AddComponent<Animator>();

		var player = Obj("TreasurePlayer", null, Anim);
		player.transform.localPosition = new Vector3(0, 0.75f, 0);
		Sfx(player);
		var body = Obj("Treasure", player, Anim, typeof(CapsuleCollider2D));
		body.AddComponent<CrashScript>();
		Obj("Image", body, SR);
		Obj("Line", player, typeof(LineRenderer)).AddComponent<LineBehaviour>().bait = body.transform;
		var tp = player.AddComponent<TreasurePlayer>();
		tp.enabled = false;
		tp.treasureGamelogic = game.AddComponent<TreasureGameLogic>();
		tp.bgAquarium = sea;
		tp.bgCamera = bgCamera;
		tp.tapTutorial = Off(Obj("TreasureTap", game, Anim, Text)).GetComponent<Animator>();
		tp.shadow = Obj("Shadow", Obj("WaterSplash", null, PS), SR).transform;
		tp.shadow.position = new Vector3(0, -3, 0);
		foreach (var b in purple.GetComponentsInChildren<Barrier3Controller>(true)) b.player = tp;

		var logic = tp.treasureGamelogic;
		logic.bgCamera = bgCamera;
		logic.minigame3Components = parts;
		logic.pauseButton = pause.gameObject;
		logic.redBarriers = red;
		logic.crossBarrier = cross;
		logic.purpleBarrier = purple;
		logic.aquarium = aquarium;
		logic.minigame1Interface = catchUi;
		logic.treasureCaptureBanner = captureBanner;
		logic.player = tp;
		logic.okButtonBanner = captureBanner.transform.GetChild(0).GetComponent<OkSellButton>();
		logic.adviceText = advice;
		logic.bgAquarium = sea.transform;
		logic.moneyJar = new Sprite { name = "money jar" };
		logic.jewelJar = new Sprite { name = "jewel jar" };
		logic.spaceBetween = 3;
		logic.spaceCross = 1;
		logic.bottomSpace = 2;
		logic.cats = catPuppets;
		logic.fishes = fishes;

		yes.bgAquarium = sea;
		yes.miniGame3Logic = logic;
		yes.miniGame3Player = tp;
		yes.miniGame3Components = parts;
		yes.coinParticles = roots.Find(r => r.name == "CoinParticle").GetComponent<CoinParticle>();
		yes.jewelParticles = roots.Find(r => r.name == "GemParticle").GetComponent<CoinParticle>();
		foreach (var c in catsButtons)
		{
			c.bGAquarium = sea;
			c.aquariumFishesParent = aquaFishes;
			c.miniGame3Logic = game;
			c.treasurePlayer = player;
			c.miniGame3Components = parts;
		}
		for (int s = 0; s < 3; s++)
		{
			var face = catPuppets[s].transform.GetChild(0).GetComponent<MissedTapCat>();
			face.treasureLogic = logic;
			// the cat pulls the treasure out: to its mouth, then the photo and the banner
			face.GetComponent<Animator>().AddClip("TreasureWin", 1.5f, "Win&miniGame=0", Event(0.2f, "LineToMouth"), Event(1f, "Snapshot"));
		}
	}

	// a puffer: its animator, the fish (1) turning, and its body that hurts (circle collider, puff particles)
	static GameObject Puffer(GameObject parent, float x, float y)
	{
		var go = Obj("Puffer", parent, Anim);
		go.transform.localPosition = new Vector3(x, y, 0);
		Obj("Body", Obj("Fish", go, Anim, SR), PS, Circle);
		return go;
	}
}
