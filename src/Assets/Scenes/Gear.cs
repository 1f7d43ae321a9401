/*
 * Builds the gear screen: a root with the gear banner and the description banner, four tabs each
 * owning a list (3 cat slots, 6 rods, 6 lines, 8 baits), and the wiring between them. Every card
 * receives the same description parts by reflection, so one description banner serves all cards.
 * Children are created in a fixed order because other code reaches them by index (Mark at 2 on
 * each tab, Name at 3 on rods and lines, Hand at 7 or 11). Afterwards it wires the cancel buttons,
 * the tutorial button and the three cat buttons, and gives each cat puppet a CatConstructor
 * holding nine cats of 33 sprites each. It reads catsButtons, catPuppets, catSlots, mainMenu and
 * gameLogic.tutorialButton, so the main menu must be built first.
 */
using System.Collections.Generic;
using UnityEngine;

// The gear banner that a cat with no catch opens (CatsButton phase 1): GearScreen/0 the banner (0 close, 1 the cats
// tab, 2..4 holders of the rods, lines and baits tabs, 5 Ready, 6 the puppet's place while equipping, 8..11 the cat
// cards, rods, lines and baits) and GearScreen/1 the description banner that buys, repairs or says what is locked.
// Each slot's puppet gets its CatConstructor.
public partial class Scene
{
	/// <summary>
	/// One entry per rod, indexed by rod number minus one; every rod card gets the whole array, not
	/// just its own entry.
	/// </summary>
	static readonly int[] RodLevels = { 1, 3, 6, 10, 15, 20 }, RodPrices = { 0, 200, 500, 1200, 2500, 5000 };
	static readonly int[] LineLevels = { 1, 4, 8, 12, 18, 25 }, LinePrices = { 0, 150, 400, 1000, 2000, 4000 },
		LineRepairs = { 20, 40, 80, 150, 300, 600 }, LineLives = { 3, 4, 5, 6, 7, 9 };
	/// <summary>
	/// Eight entries: the seven baits that have a count, plus the Magnet at index 7.
	/// </summary>
	static readonly int[] BaitLevels = { 1, 1, 1, 2, 3, 4, 6, 5 }, BaitPrices = { 10, 20, 20, 20, 30, 30, 30, 50 };
	/// <summary>
	/// Nine entries, one for each name in CatNames.
	/// </summary>
	static readonly int[] CatLevels = { 1, 3, 6, 10, 15, 20, 25, 30, 99 }, CatPrices = { 0, 20, 30, 40, 50, 60, 80, 100, 150 };
	static readonly string[] Six = { "1", "2", "3", "4", "5", "6" };
	static readonly string[] CatNames = { "Tabby", "Siamese", "Calico", "Persian", "Bengal", "Maine Coon", "Sphynx", "Ragdoll", "Tuxedo" };

	static void GearBanner()
	{
		// A null parent makes GearScreen a root; GearBanner becomes its child 0 and
		// DescriptionBanner its child 1.
		var screen = Off(Obj("GearScreen", null));
		var gear = Obj("GearBanner", screen, Anim, SR);
		var desc = Off(Obj("DescriptionBanner", screen, Anim, SR));
		desc.AddComponent<Execute>();

		// description: 0 close, 1 confirm (0 its label, 1 the tutorial hand), 2..4 texts, 5 the gear, 6 the cat, 7 the
		// climate circle, 8 the price tag
		var cancelDesc = Button<CancelDescription>("CancelDescription", desc, Circle, SR);
		var confirm = Button<ConfirmButton>("ConfirmButton", desc, Box, SR);
		Label("Label", confirm.gameObject, "");
		Off(Obj("Hand", confirm.gameObject, SR));
		var title = Label("Title", desc, "");
		var itemName = Label("Name", desc, "");
		var text = Label("Text", desc, "");
		// Dress takes "Name:Letters" specs; "Count:T", for example, gives the child Count an
		// EasyFontTextMesh.
		var equip = Dress(Obj("Gear", desc), "Picture:S", "Frame:S", "Count:T", "Worm:S");
		var catPicture = Dress(Obj("Cat", desc), "Picture:S", "Frame:S", "Ribbon:S", "Shine:S");
		var climate = Dress(Obj("Climate", desc, SR), "Symbol:S");
		var tag = Dress(Obj("PriceTag", desc), "Icon:S", "Price:T", "Locked:T", "Left:S", "Middle:S", "Right:S");
		climate.SetActive(false);

		var cancel = Button<CancelGear>("CancelGear", gear, Circle, SR);
		var tabs = new GearOption[4];
		string[] tabNames = { "Cats", "Rods", "Lines", "Baits" };
		for (int i = 0; i < 4; i++)
		{
			// Only the cats tab sits directly on the gear banner; the other three each get a
			// holder named after them, which become gear children 2..4.
			var holder = i == 0 ? gear : Obj(tabNames[i], gear);
			tabs[i] = Button<GearOption>(tabNames[i] + "Tab", holder, Box, Anim, SR);
			Dress(tabs[i].gameObject, "Hand:S", "Circle:S", "Mark:S");
			// Children 0 and 1 (Hand and Circle) are switched off; child 2, the Mark, stays on,
			// and the rod, line and bait cards use it as their readyMark.
			tabs[i].transform.GetChild(0).gameObject.SetActive(false);
			tabs[i].transform.GetChild(1).gameObject.SetActive(false);
			tabs[i].option = i;
			tabs[i].normal = new Sprite { name = "tab " + tabNames[i] };
			tabs[i].yellowBait = new Sprite { name = "tab wrong bait" };
		}
		// The cats tab starts with its collider off, while the other three tabs stay tappable.
		tabs[0].GetComponent<BoxCollider2D>().enabled = false;
		var ready = Button<ReadyButton>("ReadyButton", gear, Box, SR);
		Label("Label", ready.gameObject, LocalizationText.GetText("Ready"));
		var puppetParent = Obj("CatPuppet", gear);
		// Frame takes child 7, so CatList lands at child 8.
		Obj("Frame", gear, SR);

		// 8 the cats: 0 three cards, 1 and 3 the arrows, 2 the cat's description
		var catList = Obj("CatList", gear);
		var cards = Obj("Cards", catList);
		var catText = Label("Text", Obj("Description", catList), "");
		// The cards holder is CatList child 0 and Description child 1. The left arrow is added as
		// 2 and then moved to 1, so Description ends at 2 and the right arrow at 3.
		for (int a = 0; a < 2; a++)
		{
			var arrow = Button<ArrowCats>(a == 0 ? "ArrowLeft" : "ArrowRight", catList, Box, Anim, SR);
			arrow.leftRight = a == 1;
			arrow.catButtons = cards;
			arrow.catDescription = catText;
			if (a == 0) arrow.transform.SetSiblingIndex(1);
		}
		var catSprites = Sprites("cat ", CatNames);
		for (int i = 0; i < 3; i++)
		{
			var c = Button<CatCharacterButton>("Card", Obj("Slot" + i, cards), Box, SR);
			// "Selected:-SS" makes a bare Selected with two sprite children, Sprite1 and Sprite2.
			// "Tag:ST" makes Tag a sprite with a Text child.
			Dress(c.gameObject, "Selected:-SS", "Tag:ST", "Picture:S", "Price:ST", "Unlock:T", "Shadow:S", "Left:S", "Right:S", "Crown:S");
			// Slots are numbered 1..3.
			c.slotCat = i + 1;
			c.unlockables = CatLevels;
			c.priceCharacters = CatPrices;
			c.nameCats = CatNames;
			c.catImages = catSprites;
			c.jewelImage = new Sprite { name = "gem" };
			c.catDescription = catText;
			Description(c, desc, cancelDesc, confirm, equip, catPicture, climate, tag, title, itemName, text);
		}

		var rodList = Off(Obj("RodList", gear));
		for (int i = 0; i < 6; i++)
		{
			var r = Button<RodButton>("Rod" + (i + 1), rodList, Box, Anim, SR);
			// These specs put Name at child 3 and Hand at child 7; the next two lines reach them
			// by those indices.
			Dress(r.gameObject, "Selected:S", "Tag:ST", "Unlock:T", "Name:T", "Timer:ST", "Price:-ST", "Picture:S", "Hand:S");
			r.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = "Rod " + (i + 1);
			r.transform.GetChild(7).gameObject.SetActive(false);
			r.rodType = i + 1;
			r.unlockables = RodLevels;
			r.priceBuy = RodPrices;
			r.priceRepair = new int[6];
			// Rod 1 gets 60 and each later rod 10 less, down to 10 for rod 6.
			r.waitTimeNumber = 60 - 10 * i;
			r.rodSprites = Sprites("rod ", Six);
			r.reelSprites = Sprites("reel ", Six);
			// fixedRod points at the same array object as rodSprites.
			r.fixedRod = r.rodSprites;
			r.fishingLineButton = tabs[2].gameObject;
			r.puppetParent = puppetParent;
			r.readyMark = tabs[1].transform.GetChild(2).GetComponent<SpriteRenderer>();
			r.gearButton = tabs[1];
			r.coinImage = new Sprite { name = "coin" };
			Description(r, desc, cancelDesc, confirm, equip, catPicture, climate, tag, title, itemName, text);
		}

		var lineList = Off(Obj("LineList", gear));
		for (int i = 0; i < 6; i++)
		{
			var l = Button<LineButton>("Line" + (i + 1), lineList, Box, Anim, SR);
			Dress(l.gameObject, "Selected:S", "Tag:ST", "State:T", "Name:T", "Lives:S", "Price:-ST", "Picture:S", "Hand:S");
			l.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = "Line " + (i + 1);
			l.transform.GetChild(7).gameObject.SetActive(false);
			for (int j = 0; j < LineLives[i]; j++) Obj("Life" + j, l.transform.GetChild(4).gameObject, SR);
			l.lineType = i + 1;
			l.maxLifeLine = LineLives[i];
			l.unlockables = LineLevels;
			l.priceBuy = LinePrices;
			l.priceRepair = LineRepairs;
			l.fixedLine = Sprites("line ", Six);
			l.brokenLine = Sprites("broken line ", Six);
			l.lineColors = new Gradient[6];
			l.lineBuoy = new Sprite { name = "buoy " + (i + 1) };
			l.baitButton = tabs[3].gameObject;
			l.puppetParent = puppetParent;
			l.readyMark = tabs[2].transform.GetChild(2).GetComponent<SpriteRenderer>();
			l.gearButton = tabs[2];
			l.coinImage = new Sprite { name = "coin" };
			Description(l, desc, cancelDesc, confirm, equip, catPicture, climate, tag, title, itemName, text);
		}

		var baitList = Off(Obj("BaitList", gear));
		// Seven slots: only baits 0..6 store their Count label, and the Magnet at index 7 has
		// none.
		var counts = new EasyFontTextMesh[7];
		string[] baitNames = { "Worm", "Day Bait", "Night Bait", "Storm Bait", "Star Bait", "Sun Bait", "Moon Bait", "Magnet" };
		for (int i = 0; i < 8; i++)
		{
			var b = Button<BaitButton>("Bait" + i, baitList, Box, Anim, SR);
			// Children: Selected 0, Tag 1, Count 2, Unlock 3, Picture 4, Name 5, Frame 6, Left 7,
			// Right 8, Icon 9, Shine 10, Hand 11; the index lookups below depend on this order.
			Dress(b.gameObject, "Selected:-SS", "Tag:ST", "Count:T", "Unlock:T", "Picture:S", "Name:T", "Frame:S", "Left:S", "Right:S", "Icon:SS", "Shine:S", "Hand:S");
			b.transform.GetChild(5).GetComponent<EasyFontTextMesh>().Text = baitNames[i];
			b.transform.GetChild(11).gameObject.SetActive(false);
			if (i < 7) counts[i] = b.transform.GetChild(2).GetComponent<EasyFontTextMesh>();
			b.baitType = i;
			b.unlockables = BaitLevels;
			b.priceBuy = BaitPrices;
			b.wormImages = Sprites("bait ", baitNames);
			b.wormBait = Sprites("hooked ", baitNames);
			b.climateSymbols = Sprites("climate ", Numbers(8));
			b.puppetParent = puppetParent;
			b.readyMark = tabs[3].transform.GetChild(2).GetComponent<SpriteRenderer>();
			b.gearButton = tabs[3];
			b.coinImage = new Sprite { name = "coin" };
			Description(b, desc, cancelDesc, confirm, equip, catPicture, climate, tag, title, itemName, text);
		}
		baitList.AddComponent<BaitCount>().baitNumbers = counts;

		GameObject[] lists = { catList, rodList, lineList, baitList };
		// Tabs and lists pair by index, so this order has to match tabNames: cats, rods, lines,
		// baits.
		for (int i = 0; i < 4; i++) tabs[i].gearList = lists[i];
		cancelDesc.catComponents = catList;
		cancelDesc.rodComponents = rodList;
		cancelDesc.linesComponents = lineList;
		cancelDesc.baitComponents = baitList;
		cancelDesc.confirmButton = confirm.gameObject;
		cancelDesc.catCharacterButton = tabs[0].GetComponent<BoxCollider2D>();
		cancelDesc.rodButton = tabs[1].GetComponent<BoxCollider2D>();
		cancelDesc.fishingLineButton = tabs[2].GetComponent<BoxCollider2D>();
		cancelDesc.baitButton = tabs[3].GetComponent<BoxCollider2D>();
		cancelDesc.cancelGear = cancel.GetComponent<CircleCollider2D>();
		cancel.puppetParent = puppetParent;
		cancel.gearDescription = desc;
		cancel.catSlots = catSlots;
		// Find throws at .gameObject if the main menu has no Bottle child, so MainMenu must run
		// first.
		cancel.bottleParent = mainMenu.transform.Find("Bottle").gameObject;
		var tb = gameLogic.tutorialButton.GetComponent<TutorialButton>();
		tb.rodButton = tabs[1].gameObject;
		// The first child of each list is the first card: Rod1, Line1 and Bait0.
		tb.basicRodButton = rodList.transform.GetChild(0).gameObject;
		tb.basicLineButton = lineList.transform.GetChild(0).gameObject;
		tb.basicBaitButton = baitList.transform.GetChild(0).gameObject;

		// Takes every collider under the gear banner, inactive ones included, except the Ready
		// button's; each cat gets its own array copied from this list.
		var onAgain = new List<Collider2D>(gear.GetComponentsInChildren<Collider2D>(true));
		onAgain.Remove(ready.GetComponent<Collider2D>());
		for (int s = 0; s < 3; s++)
		{
			var cat = catsButtons[s];
			cat.puppetParent = puppetParent;
			cat.gearBanner = gear;
			cat.cancelGear = cancel.gameObject;
			cat.readyButton = ready.gameObject;
			cat.catComponents = catList;
			cat.collidersOn = onAgain.ToArray();
			cat.taskButton = mainMenu.transform.Find("TaskButton").gameObject;
			cat.arrowSprite = new Sprite { name = "arrow" };
			cat.warningSprite = new Sprite { name = "warning" };
			// The puppet's child 0 is the body; it must already carry a MissedTapCat, or the
			// GetComponent result is null and the next line throws.
			var body = catPuppets[s].transform.GetChild(0).gameObject;
			body.AddComponent<SpriteRenderer>();
			body.GetComponent<MissedTapCat>().gearBanner = gear;
			var cc = catPuppets[s].AddComponent<CatConstructor>();
			cc.catBuild = s + 1;
			// 33 slots, of which only slot 0 is filled here.
			cc.actualCatBody = new SpriteRenderer[33];
			cc.actualCatBody[0] = body.GetComponent<SpriteRenderer>();
			cc.rodSprites = Sprites("rod ", Six);
			cc.reelSprites = Sprites("reel ", Six);
			cc.lineColors = new Gradient[6];
			// Each of the nine cats gets 33 sprites; the first is renamed to the bare cat name.
			for (int c = 0; c < 9; c++)
			{
				var parts = Sprites(CatNames[c] + " ", Numbers(33));
				parts[0].name = CatNames[c];
				cc.cats.Add(new Cats(parts));
			}
		}
	}

	// the description banner's parts that every gear card fills in (its fields share these names)
	static void Description(MonoBehaviour card, GameObject desc, CancelDescription cancel, ConfirmButton confirm, GameObject equip,
		GameObject cat, GameObject climate, GameObject tag, EasyFontTextMesh title, EasyFontTextMesh itemName, EasyFontTextMesh text)
	{
		// GetField finds public instance fields by name and returns null when there is none, and
		// SetValue would then throw. Every card type passed here must therefore declare all ten
		// fields, with types that accept these values.
		var t = card.GetType();
		t.GetField("descriptionGearBanner").SetValue(card, desc);
		t.GetField("cancelDescription").SetValue(card, cancel.gameObject);
		t.GetField("confirmButton").SetValue(card, confirm.gameObject);
		t.GetField("equipComponents").SetValue(card, equip);
		t.GetField("catComponents").SetValue(card, cat);
		t.GetField("climateCircle").SetValue(card, climate);
		t.GetField("centralTag").SetValue(card, tag);
		t.GetField("titleText").SetValue(card, title);
		t.GetField("nameItem").SetValue(card, itemName);
		t.GetField("descriptionText").SetValue(card, text);
	}

	// children as the code reaches them: "Name:XY.." makes a child dressed as X ('S' a sprite, 'T' a text, '-' bare),
	// with one child per following letter
	static GameObject Dress(GameObject go, params string[] kids)
	{
		// Each spec must contain a colon, or p[1] is out of range. The first letter dresses the
		// named child itself, and every later letter adds a child under it: "Price:-ST" makes a
		// bare Price with a sprite child "Sprite1" and a text child "Text".
		foreach (var k in kids)
		{
			string[] p = k.Split(':');
			var kid = Obj(p[0], go);
			for (int i = 0; i < p[1].Length; i++)
			{
				var o = i == 0 ? kid : Obj(p[1][i] == 'T' ? "Text" : "Sprite" + i, kid);
				if (p[1][i] == 'S') o.AddComponent<SpriteRenderer>();
				else if (p[1][i] == 'T') o.AddComponent<EasyFontTextMesh>();
			}
		}
		return go;
	}
}
