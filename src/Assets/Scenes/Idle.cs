using System;
using UnityEngine;

// Idle fishing: each puppet's balloon (Cat/1: 0 the countdown, 1 the PayCountDown tag with 0 the gem price and 1 the
// ad sign), the fish food thrown on the water, the catnip's effect, and the banners that CancelGear opens after Ready:
// the food tip, the task reminder and the instant catch.
public partial class Scene
{
	static void IdleFishing()
	{
		var task = mainMenu.transform.Find("TaskButton").gameObject;
		var tags = new GameObject[3];
		for (int s = 0; s < 3; s++)
		{
			var cat = catsButtons[s];
			var balloon = catPuppets[s].transform.GetChild(1).gameObject;
			Label("Time", Obj("Timer", balloon, PS, SR), "");
			var pay = Button<PayCountDown>("PayCountDown", balloon, Box, SR);
			Label("Cost", Obj("Gems", pay.gameObject, SR), "1");
			Off(Obj("Ad", pay.gameObject, SR));
			pay.catButton = cat;
			pay.catSlot = s + 1;
			cat.timerBallon = balloon;
			cat.paymentTag = tags[s] = pay.gameObject;
		}
		Obj("FishFood", null, PS).AddComponent<FishFoodParticles>().taskButton = task;
		Obj("CatnipEffect", null).AddComponent<CatnipEffect>();

		// 0 close, 1 the title
		Banner("FoodFish", out GameObject food);
		Button<CancelFoodFish>("CancelFoodFish", food, Circle, SR);
		Label("Title", food, "Tap the water to throw fish food!");
		Banner("Remember", out GameObject remember);
		Button<CancelRemember>("CancelRemember", remember, Circle, SR).taskButton = task;
		Label("Title", remember, "Don't forget your tasks!");
		// 0 claim (+3 gems)
		Banner("InstantCatch", out GameObject instant);
		var claim = Button<ClaimCatchButton>("ClaimCatchButton", instant, Box, SR);
		Label("Label", claim.gameObject, "+3");
		claim.paymentTags = tags;
		var cancel = catsButtons[0].cancelGear.GetComponent<CancelGear>();
		cancel.foodFishBanner = food;
		cancel.rememberBanner = remember;
		cancel.instantCatchBanner = instant;
	}
}
