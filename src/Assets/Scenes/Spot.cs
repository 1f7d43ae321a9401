using System;
using UnityEngine;

// The spot banner that slots 2 and 3 open while for sale (CatsButton phase 0): 0 close, 1 buy (0 its label), 2 the
// title, 3 and 4 the gem price, 12 the text.
public partial class Scene
{
	static void SpotBanner()
	{
		Banner("Spot", out GameObject spot);
		Button<CancelSpot>("CancelSpot", spot, Circle, SR);
		var buy = Button<BuySpotButton>("BuySpotButton", spot, Box, SR);
		Label("Label", buy.gameObject, LocalizationText.GetText("Buy"));
		Label("Title", spot, "A new spot for a cat?");
		Obj("Gem", spot, SR);
		var price = Label("Price", spot, "50");
		for (int i = 5; i < 12; i++) Obj("Part" + i, spot, SR);
		Label("Text", spot, "It comes with its own cat and gear.");
		var scroll = mainMenu.transform.Find("LevelButton").GetComponent<LevelButton>().scrollStatus.transform;
		buy.catUnlocked = scroll.GetChild(4).GetComponent<AchievementButton>();
		buy.catButton2 = catsButtons[1];
		buy.catButton3 = catsButtons[2];
		buy.catPuppet2 = catPuppets[1].GetComponent<CatConstructor>();
		buy.catPuppet3 = catPuppets[2].GetComponent<CatConstructor>();
		foreach (var cat in catsButtons)
		{
			cat.spotBanner = spot;
			cat.priceGemSlot = price;
		}
	}
}
