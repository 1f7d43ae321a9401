/*
 * Builds three aquarium banners and hands each the objects its buttons work on: the fish
 * collection with its description view, the treasure collection, and the more-tanks banner.
 * FishCollection builds every child first and wires references after, because the final sweep over
 * FishButton components only finds tiles that already exist. The collection arrows, description
 * arrows, tile buttons and close buttons all share the same tile holders, puppet parent, labels
 * and climate sprite array. These methods read the scene-wide aquarium statics (aquarium,
 * aquaFishes, aquaScroll, aquaTanks, aquaWorld, bgAquarium) and gameLogic.treasures, so those must
 * be built before any of them runs.
 */
using System;
using UnityEngine;

// The aquarium's banners: the fish collection (pages of 15 tiles, the legendary page) and a fish's description, the
// treasures found, and the "more tanks" banner with the tank button.
public partial class Scene
{
	static void FishCollection(FishInventory inventory, HomeAquariumButton home)
	{
		// 0 close, 1 the page arrows, 2 the 15 tiles of a page, 3 the 8 legendary tiles, 4 the page dots, 5 the count
		Banner("FishCollection", out GameObject banner);
		// The close button learns the aquarium, its touch particles and the description banner
		// further down, once they exist.
		var close = Button<CancelFishCollection>("CancelFishCollection", banner, Circle, SR);
		var arrows = Obj("ArrowsFishCollection", banner);
		var left = Button<ArrowsFishCollection>("ArrowLeft", arrows, Box, SR);
		var right = Button<ArrowsFishCollection>("ArrowRight", arrows, Box, SR);
		// Only the right arrow gets leftRight set to true; the left arrow keeps the field's
		// default.
		right.leftRight = true;
		var common = Obj("CommonFishes", banner);
		// Each of the 15 tiles gets a puppet with PartSlots (8) part children, enough for any
		// fish: FishData gives fish i 5 + i % 3 parts, so 5 to 7.
		for (int i = 0; i < 15; i++)
		{
			var tile = Tile("FishTile" + i, common);
			var puppet = Obj("Puppet", tile, Anim);
			// Tile has already added Frame and the three stars, so the new puppet would be last;
			// moving it to index 1 puts it right after Frame and pushes the stars to 2..4, as
			// Tile's layout expects.
			puppet.transform.SetSiblingIndex(1);
			for (int j = 0; j < PartSlots; j++) Obj("Part" + j, puppet, SR);
		}
		var legends = Obj("LegendaryFishes", banner);
		// One tile for each of the eight legendary ids that follow the 150 ordinary fish.
		for (int i = 0; i < 8; i++)
		{
			var tile = Tile("LegFish" + i, legends);
			var puppet = Obj("Puppet", tile);
			puppet.transform.SetSiblingIndex(1);
			// Unlike the common tiles, the animator sits on an inner Legend object, and the body
			// holds the eye and four fins as children.
			var body = Obj("Body", Obj("Legend", puppet, Anim), SR);
			body.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "legend " + i };
			Obj("Eye", body, SR);
			var fins = Obj("Fins", body);
			for (int j = 0; j < 4; j++) Obj("Fin" + j, fins, SR);
		}
		var dots = Obj("CirclePages", banner);
		// 150 fish at 15 per page make 10 pages, plus the legendary page: 11 dots.
		for (int i = 0; i < 11; i++) Img("Page" + i, dots, "dot");
		var count = Label("Count", banner, "");
		// Both arrows get the same holders, dots and counter, so paging in either direction
		// changes the same objects; each arrow gets its own pair of materials.
		foreach (var a in new[] { left, right })
		{
			a.comunFishesButtons = common;
			a.legendaryfishesButtons = legends;
			a.circlePages = dots;
			a.counterText = count;
			a.pixelPerfect = new Material { name = "pixel perfect" };
			a.blackWhite = new Material { name = "black and white" };
		}

		// the description: 0 close, 1 the arrows to the caught fish before and after, 2 the puppet, 3 name, 4 stars,
		// 5 description, 6 climate
		Banner("FishDescription", out GameObject description);
		var closeDescription = Button<CancelFishDescription>("CancelFishDescription", description, Circle, SR);
		var steps = Obj("ArrowsFishDescription", description);
		var back = Button<ArrowsFishDescription>("ArrowLeft", steps, Box, SR);
		var next = Button<ArrowsFishDescription>("ArrowRight", steps, Box, SR);
		next.leftRight = true;
		var puppetParent = Obj("PuppetFish", description);
		var name = Label("Name", description, "");
		var stars = Obj("Stars", description, Anim);
		for (int i = 0; i < 3; i++) Img("Star" + i, stars, "star");
		var text = Label("Description", description, "");
		var climate = Obj("Climate", description, SR).GetComponent<SpriteRenderer>();
		// One climate sprite array, shared by both description arrows and every tile button.
		var climates = Sprites("climate ", Climates);
		foreach (var a in new[] { back, next })
		{
			a.puppetFishParent = puppetParent;
			a.commonFishesButtons = common;
			a.legendaryFishesButtons = legends;
			a.stars = stars;
			a.arrowCollection = left;
			a.typeFishImage = climate;
			a.nameFish = name;
			a.descriptionFish = text;
			// The stars' animator is the only entry in this array.
			a.poings = new[] { stars.GetComponent<Animator>() };
			a.climateSprites = climates;
		}
		// Passing true includes inactive children, so this reaches the 15 common and 8 legendary
		// tiles whatever their state; it has to come after the tile loops above.
		foreach (var b in banner.GetComponentsInChildren<FishButton>(true))
		{
			b.fishDescriptionBanner = description;
			b.fishCollectorBanner = banner;
			b.arrowsFishDescription = steps;
			b.puppetFishParent = puppetParent;
			b.typeFishImage = climate;
			b.nameFish = name;
			b.descriptionFish = text;
			b.climateSprites = climates;
		}
		closeDescription.fishCollectionBanner = banner;
		closeDescription.commonFishesButtons = common;
		closeDescription.legendaryFishesButtons = legends;
		closeDescription.arrowsFishCollection = arrows;
		closeDescription.puppetFishParent = puppetParent;
		close.aquarium = aquarium;
		// Find returns null when no child has this name, and .gameObject would then throw, so the
		// aquarium must already hold ParticlesAquarium.
		close.touchParticles = aquarium.transform.Find("ParticlesAquarium").gameObject;
		close.fishDescriptionBanner = description;
		close.aquariumFishesParent = aquaFishes.transform;
		inventory.fishCollectionBanner = banner;
		inventory.arrowsFishCollection = arrows;
		// The inventory and the close button share the same particles object.
		inventory.touchParticles = close.touchParticles;
		inventory.aquariumScroll = aquaScroll;
		inventory.aquiariumFishesParent = aquaFishes.transform;
		home.fishCollectionBanner = banner;
	}

	// a collection tile: 0 frame, (1 the puppet,) 2..4 stars, 5..7 seal, shine and ribbon
	static GameObject Tile(string name, GameObject parent)
	{
		// Children come in this order: Frame at 0, stars at 1..3, then Seal, Shine and Ribbon;
		// FishCollection later moves the puppet to index 1. All stars share the sprite "star"; the
		// rest use their lowercased name, so "Seal" gets "seal".
		var tile = Button<FishButton>(name, parent, Box, Anim).gameObject;
		foreach (var n in new[] { "Frame", "Star0", "Star1", "Star2", "Seal", "Shine", "Ribbon" }) Img(n, tile, n.StartsWith("Star") ? "star" : n.ToLowerInvariant());
		return tile;
	}

	static GameObject Img(string name, GameObject parent, string sprite)
	{
		var go = Obj(name, parent, SR);
		go.GetComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
		return go;
	}

	static void TreasureBanner(TreasureCollection open, HomeAquariumButton home, ParticlesAquarium touch)
	{
		// 0 close, 1 one image per treasure, 2 title, 3 the count found
		Banner("TreasureCollection", out GameObject banner);
		var close = Button<CancelTreasureCollection>("CancelTreasureCollection", banner, Circle, SR);
		var images = Obj("Treasures", banner);
		// One sprite object per entry in gameLogic.treasures, so that list must be filled first;
		// FishData's list of 12 gives Treasure0..Treasure11.
		for (int i = 0; i < gameLogic.treasures.Count; i++)
			Obj("Treasure" + i, images, SR).GetComponent<SpriteRenderer>().sprite = gameLogic.treasures[i].img;
		Label("Title", banner, "Treasures");
		Label("Count", banner, "");
		open.backgrounds = aquaWorld;
		open.aquariumFishesParent = aquaFishes;
		open.treasureCollectorBanner = banner;
		open.touchParticles = touch.gameObject;
		open.aquariumScroll = aquaScroll;
		open.aquiariumFishesParent = aquaFishes.transform;
		close.aquarium = aquarium;
		// This takes the second child of the first tank, so that tank needs at least two children.
		close.soccerFishesParent = aquaTanks[0].transform.GetChild(1).gameObject;
		close.aquariumScroll = aquaScroll;
		close.touchParticles = touch.gameObject;
		close.aquariumFishesParent = aquaFishes.transform;
		home.treasureCollectionBanner = banner;
	}

	static void TanksBanner(TanksButton open, HomeAquariumButton home, ParticlesAquarium touch)
	{
		// 0 close, 1 tank 0, 2 the tanks to come, 3 text, 7 the special fish caught (1 count, 2 new)
		Banner("MoreTanks", out GameObject banner);
		var close = Button<CancelMoreTanks>("CancelMoreTanks", banner, Circle, SR);
		var button = Button<ButtonTanks>("ButtonTanks", banner, Box, SR);
		Label("Name", button.gameObject, "Fog tank");
		Obj("ComingSoon", banner, Box, SR);
		Label("Text", banner, "");
		// Decor4..6 fill indices 4..6, which puts Caught at child 7 as the layout comment says.
		for (int i = 4; i < 7; i++) Obj("Decor" + i, banner, SR);
		var caught = Obj("Caught", banner);
		Obj("Icon", caught, SR);
		Label("Count", caught, "");
		Off(Obj("New", caught, SR));
		open.bGAquarium = bgAquarium;
		open.aquarium = aquarium;
		open.aquariumFishesParent = aquaFishes;
		open.moreTanksBanner = banner;
		open.aquariumScroll = aquaScroll;
		// Icon is Caught's child 0 and Count its child 1, so reordering the two lines above would
		// hand the count field the wrong object.
		open.fishesNumberText = caught.transform.GetChild(1).GetComponent<EasyFontTextMesh>();
		open.tanks = aquaTanks;
		button.bgAquarium = bgAquarium;
		button.aquariumFishesParent = aquaFishes;
		button.tanks = aquaTanks;
		button.aquariumScroll = aquaScroll;
		button.aquarium = aquarium;
		close.aquarium = aquarium;
		close.aquariumFishesParent = aquaFishes;
		close.aquariumScroll = aquaScroll;
		home.moreTanksBanner = banner;
	}
}
