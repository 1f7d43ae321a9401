/*
 * Builds the objects and wires the references of the aquarium's mini-game menu and its two games.
 * The banner's medal groups and best-score labels go to MiniGames (open) and CancelMiniGames. Each
 * game root starts hidden and holds a pool of 20 hidden pieces, a HUD made by GameHud, and its
 * logic component. The final loops give both play buttons both game roots. They also give each of
 * the four home buttons the scene parts of both games, numbering a button 1 or 2 by the GameHud
 * call that made it.
 */
using System;
using UnityEngine;

// The aquarium's mini-games: the banner (MiniGames) with each game's best score and medals, the piranhas
// (AquariumGameLogic) and the balloons (AquariumGameLogic2). Each game: 1 the in-game HomeButton, 2 the end
// components (retry, share, home, best, texts, score), 4 and 5 (game 2: 5 and 6) the score title and number.
public partial class Scene
{
	/// <summary>
	/// The order gives each piranha type its index in the sprite and position tables below: 0
	/// normal, 1 little, 2 big, 3 golden.
	/// </summary>
	static readonly string[] PiranhaTypes = { "normal", "little", "big", "golden" };

	static void AquariumGames(MiniGames open, HomeAquariumButton home, ParticlesAquarium touch)
	{
		// the banner: 0 close, 1 and 2 play a game, 3 and 4 the medals, 5 and 6 the best scores
		Banner("MiniGames", out GameObject banner);
		var close = Button<CancelMiniGames>("CancelMiniGames", banner, Circle, SR);
		var play1 = Button<PlayMiniGames>("PlayMiniGames", banner, Box, SR);
		var play2 = Button<PlayMiniGames>("PlayMiniGames2", banner, Box, SR);
		// The play buttons are numbered 1 and 2, the same numbering the home buttons get at the
		// end.
		play1.miniGame = 1;
		play2.miniGame = 2;
		var medals = new GameObject[2];
		// Each medal group gets six images: children 0..2 are Medal0..Medal2 with their medal
		// sprites, and 3..5 are Empty0..Empty2 with the no-medal sprite; e.g. i = 4 makes Empty1.
		for (int g = 0; g < 2; g++)
		{
			medals[g] = Obj("Medals" + (g + 1), banner);
			for (int i = 0; i < 6; i++) Img(i < 3 ? "Medal" + i : "Empty" + (i - 3), medals[g], i < 3 ? "medal " + i : "no medal");
		}
		open.backgrounds = aquaWorld;
		open.aquariumFishesParent = aquaFishes;
		open.miniGamesBanner = banner;
		open.medals = medals[0];
		open.medals2 = medals[1];
		open.aquariumScroll = aquaScroll;
		open.scoreText = Label("BestScore1", banner, "0");
		open.scoreText2 = Label("BestScore2", banner, "0");
		close.aquarium = aquarium;
		// The soccer fish are child 1 of the first tank.
		close.soccerFishesParent = aquaTanks[0].transform.GetChild(1).gameObject;
		close.aquariumFishesParent = aquaFishes;
		close.aquariumScroll = aquaScroll;
		home.minigamesBanner = banner;

		// piranhas: 0 the piranhas, 3 the worm they swim to
		var game1 = Off(Obj("AquariumGameLogic", null, PS));
		Sfx(game1);
		var piranhas = Obj("Piranhas", game1);
		// Builds a pool of 20 hidden piranhas that share the aquarium's coin and gem counter; each
		// has swim and body animators, five part renderers and a jaw under its own rig.
		for (int i = 0; i < 20; i++)
		{
			var p = Obj("Piranha" + i, piranhas, Circle, PS);
			Sfx(p);
			var body = Obj("Body", Obj("Swim", p, Anim), Anim);
			foreach (var n in new[] { "Tail", "FlipperRight", "Body", "Eyes", "FlipperLeft" }) Obj(n, body, SR);
			Obj("Jaw", Obj("JawRig", body), SR);
			var f = p.AddComponent<FishGameAquarium>();
			f.speed = 1.5f;
			f.lowSpeed = 1;
			f.fastSpeed = 2.2f;
			f.goldenSpeed = 2.5f;
			f.awaySpeed = 6;
			f.coinJewelCount = aquaCount;
			p.SetActive(false);
		}
		var end1 = GameHud(game1, out HomeMiniGameAquarium home1, out HomeMiniGameAquarium endHome1);
		Obj("Sound", Obj("Worm", game1, SR, Circle)).AddComponent<AudioFromAnim>().sound = new AudioClip[3];
		Obj("ScoreTitle", game1, Anim);
		Obj("Score", game1, Anim, Text);
		var logic1 = game1.AddComponent<AquariumGameLogic>();
		logic1.backButton = home1.gameObject;
		logic1.piranhasGameParent = piranhas;
		logic1.endComponents = end1;
		logic1.homeButton = home1;
		// GetChild(4) and GetChild(5) depend on the creation order above: Piranhas 0, the HUD 1,
		// EndComponents 2, Worm 3, ScoreTitle 4, Score 5. Adding a child earlier shifts them.
		logic1.scoreNumberText = game1.transform.GetChild(5).GetComponent<EasyFontTextMesh>();
		logic1.coinJewelCount = aquaCount;
		logic1.scoreText = game1.transform.GetChild(4).GetComponent<Animator>();
		logic1.scoreNumber = game1.transform.GetChild(5).GetComponent<Animator>();
		logic1.tails = Sprites("piranha tail ", PiranhaTypes);
		logic1.flippers = Sprites("piranha flipper ", PiranhaTypes);
		logic1.bodies = Sprites("piranha ", PiranhaTypes);
		logic1.eyesOpen = Sprites("piranha eyes ", PiranhaTypes);
		logic1.eyesClose = Sprites("piranha closed eyes ", PiranhaTypes);
		logic1.jaws = Sprites("piranha jaw ", PiranhaTypes);
		// Positions are parallel to PiranhaTypes: e.g. index 2 (big) puts the tail at -0.8, the
		// flippers at -0.3 and the jaw at 0.7, and golden (3) repeats the offsets of normal (0).
		// The eyes use one position for every type.
		logic1.tailsPos = new[] { new Vector3(-0.6f, 0, 0), new Vector3(-0.4f, 0, 0), new Vector3(-0.8f, 0, 0), new Vector3(-0.6f, 0, 0) };
		logic1.flipRigPos = new[] { new Vector3(0, -0.2f, 0), new Vector3(0, -0.15f, 0), new Vector3(0, -0.3f, 0), new Vector3(0, -0.2f, 0) };
		logic1.flipLefPos = new[] { new Vector3(0.1f, -0.2f, 0), new Vector3(0.1f, -0.15f, 0), new Vector3(0.1f, -0.3f, 0), new Vector3(0.1f, -0.2f, 0) };
		logic1.jawsPos = new[] { new Vector3(0.5f, -0.1f, 0), new Vector3(0.35f, -0.1f, 0), new Vector3(0.7f, -0.1f, 0), new Vector3(0.5f, -0.1f, 0) };
		logic1.eyesPos = new Vector3(0.3f, 0.1f, 0);

		// balloons: 0 the puffer balloons (rising from below the view), 3 the coins, 4 the player's fish
		var game2 = Off(Obj("AquariumGameLogic2", null, PS));
		Sfx(game2);
		var balloons = Obj("Balloons", game2);
		balloons.transform.localPosition = new Vector3(0, -8, 0);
		// Builds another pool of 20, each holder hidden, with the BalloonGameAquarium on the
		// puffer's Body.
		for (int i = 0; i < 20; i++)
		{
			var holder = Obj("Balloon" + i, balloons, Anim);
			var puffer = Obj("Puffer", holder, PS, Anim);
			var body = Obj("Body", puffer, SR, Circle, PS);
			Sfx(body);
			var eyes = new[] { Obj("EyesRight", puffer, SR), Obj("EyesLeft", puffer, SR) };
			foreach (var e in eyes) for (int j = 0; j < 3; j++) Obj("Eye" + j, e, SR);
			foreach (var n in new[] { "FlipperRight", "FlipperLeft", "Spikes", "Mouth" }) Obj(n, puffer, SR);
			var b = body.AddComponent<BalloonGameAquarium>();
			b.sprites = new GameObject[6];
			// The puffer's children are Body 0, EyesRight 1, EyesLeft 2, FlipperRight 3,
			// FlipperLeft 4, Spikes 5 and Mouth 6, so j + 1 gathers the six parts after Body.
			for (int j = 0; j < 6; j++) b.sprites[j] = puffer.transform.GetChild(j + 1).gameObject;
			holder.SetActive(false);
		}
		var end2 = GameHud(game2, out HomeMiniGameAquarium home2, out HomeMiniGameAquarium endHome2);
		var coins = Obj("Coins", game2);
		// There are seven lanes with one coin each; the lane is hidden rather than the coin, so
		// showing a lane shows its coin.
		for (int i = 0; i < 7; i++)
		{
			var coin = Obj("Coin", Obj("CoinLane" + i, coins), Circle, PS, Anim, SR);
			Sfx(coin);
			var c = coin.AddComponent<CoinsMiniGame2>();
			c.coinJewelCount = aquaCount;
			c.coin = Clip("Coin", 1);
			coin.transform.parent.gameObject.SetActive(false);
		}
		var fish = Obj("FishPlayer", Obj("Player", game2), Circle);
		var fishParts = Obj("Parts", Obj("Swim", fish, Anim, PS), Anim);
		for (int j = 0; j < PartSlots; j++) Obj("Part" + j, fishParts, SR);
		// This runs while the fish is still active, because GetComponentsInChildren without
		// includeInactive skips inactive objects; it collects the renderers of the parts.
		fish.AddComponent<FishMiniGame2>().sprites = fishParts.GetComponentsInChildren<SpriteRenderer>();
		fish.SetActive(false);
		var title2 = Obj("ScoreTitle", game2, Anim);
		var score2 = Obj("Score", game2, Anim, Text);
		var logic2 = game2.AddComponent<AquariumGameLogic2>();
		logic2.gamelogic = gameLogic;
		logic2.homeButton = home2.gameObject;
		logic2.fishBalloonParent = balloons;
		logic2.coinsParent = coins;
		logic2.fish = fish;
		logic2.endComponents = end2;
		logic2.scoreText = title2.GetComponent<Animator>();
		logic2.scoreNumber = score2.GetComponent<Animator>();
		logic2.coinJewelCount = aquaCount;
		// Three puffer types; every sprite table below follows this order.
		string[] puffers = { "small", "fast", "big" };
		logic2.bodies = Sprites("puffer ", puffers);
		logic2.eyesClosed = Sprites("puffer closed eyes ", puffers);
		logic2.semiBlink = Sprites("puffer blink ", puffers);
		logic2.eyesSemiClosed = Sprites("puffer half eyes ", puffers);
		logic2.flipper = Sprites("puffer flipper ", puffers);

		// Both play buttons get both game roots, so either button can start either game.
		play1.miniGame1Aquarium = play2.miniGame1Aquarium = game1;
		play1.miniGame2Aquarium = play2.miniGame2Aquarium = game2;
		foreach (var p in new[] { play1, play2 })
		{
			p.aquarium = aquarium;
			p.bgAquarium = bgAquarium;
			p.mountainsMiniGames = aquaMountains;
			p.aquariumFishesParent = aquaFishes;
			p.aquariumScroll = aquaScroll;
			p.deactivateComponents = new[] { bgAquarium.transform.GetChild(5).gameObject };
		}
		foreach (var h in new[] { home1, endHome1, home2, endHome2 })
		{
			// The first two home buttons come from the piranha game's GameHud call, so they get
			// game 1 and end1, and the other two get game 2 and end2. Every button gets both
			// pools, the player fish and both play buttons, whichever game it belongs to.
			bool first = h == home1 || h == endHome1;
			h.miniGame = first ? 1 : 2;
			h.bgAquarium = bgAquarium;
			h.aquariumFishesParent = aquaFishes;
			h.mountainsMiniGames = aquaMountains;
			h.fishBalloonsParent = balloons;
			h.piranhasGameParent = piranhas;
			h.fish = fish;
			h.aquarium = aquarium;
			h.endComponents = first ? end1 : end2;
			h.miniGamesButton = play1;
			h.miniGamesButton2 = play2;
			h.activateComponents = new[] { aquaFishes };
		}
	}

	// a game's children 1 (the in-game HomeButton) and 2 (the end components: 0 retry, 1 share, 2 home, 3 new best,
	// 4 and 5 the score, 6 the panel)
	static GameObject GameHud(GameObject game, out HomeMiniGameAquarium home, out HomeMiniGameAquarium endHome)
	{
		var hud = Obj("Hud", game);
		home = Button<HomeMiniGameAquarium>("HomeButton", hud, Circle, Anim, SR);
		home.transform.localPosition = new Vector3(-8, 4, 0);
		// The in-game home button starts with its collider off, so it takes no taps until
		// something turns the collider back on.
		home.GetComponent<CircleCollider2D>().enabled = false;
		// The end components start hidden and keep the child order listed above, which code
		// elsewhere can reach by index.
		var end = Off(Obj("EndComponents", game));
		Button<RetryMiniGames>("RetryMiniGames", end, Circle, Anim, SR);
		Button<ShareMiniGames>("ShareMiniGames", end, Circle, Anim, SR);
		endHome = Button<HomeMiniGameAquarium>("Home", end, Circle, Anim, SR);
		Obj("NewBest", end, Anim, SR);
		Label("ScoreTitle", end, "Score").gameObject.AddComponent<Animator>();
		Label("Score", end, "0").gameObject.AddComponent<Animator>();
		Obj("Panel", end, Anim, SR);
		return end;
	}
}
