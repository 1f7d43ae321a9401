using System;
using UnityEngine;

// The store that StoreButton opens over the main menu, the weather, gear or spot banner: the banner (0 its close
// button, 1..8 the packs, 9 and 10 the exchanges, 11 the VIP line) and the Yes/No of an exchange over its own fade.
// Built after the other banners: StoreButton and CancelStore go back to the ones that exist. Then the promotions and
// the power-ups.
public partial class Scene
{
	static void Store()
	{
		Banner("Store", out GameObject banner);
		var cancel = Button<CancelStore>("CancelStore", banner, Circle, SR);
		string[] amounts = { "150", "5000", "40", "110", "60000", "500", "1400", "3000" };
		for (int i = 1; i < 9; i++)
		{
			var pack = Button<StorePack>("StorePack" + i, banner, Box, SR).gameObject;
			pack.GetComponent<StorePack>().packSelected = i;
			Obj("Icon", pack, SR);
			Obj("AdIcon", pack, SR);
			Obj("AdText", pack, SR);
			Label("Amount", pack, amounts[i - 1]);
			Label("Text", Obj("Tag", pack, SR), i == 1 ? "+5 VIP" : "");
			Obj("CurrencyIcon", pack, SR);
			Label("Price", Obj("PriceTag", pack, SR), i == 1 ? "Free" : "-");
			Off(Obj("PromoRibbon", pack, SR));
			Off(Obj("PromoBadge", pack, SR));
		}
		var needGems = Exchange(banner, 1, "3", "1000");
		var needCoins = Exchange(banner, 2, "500", "2");
		Label("Text", Obj("Vip", banner, SR), "");

		var confirm = Obj("Transaction", banner.transform.parent.gameObject, Anim, SR);
		var fade = confirm.GetComponent<Animator>();
		var yes = Button<YesTransaction>("YesTransaction", confirm, Box, SR);
		var no = Button<NoTransaction>("NoTransaction", confirm, Box, SR);
		Localized(Obj("Text", yes.gameObject, Text), "Yes");
		Localized(Obj("Text", no.gameObject, Text), "No");
		yes.GetComponent<BoxCollider2D>().enabled = no.GetComponent<BoxCollider2D>().enabled = false;
		yes.storeBanner = no.storeBanner = banner;
		yes.needGems = no.needGems = needGems.gameObject;
		yes.needCoins = no.needCoins = needCoins.gameObject;
		yes.noButton = no.gameObject;
		no.yesButton = yes.GetComponent<BoxCollider2D>();
		no.fadeTransaction = fade;
		no.fadeObjects = new[] { fade };
		foreach (var t in new[] { needGems, needCoins })
		{
			t.yesButton = yes.gameObject;
			t.noButton = no.gameObject;
			t.storeBanner = banner;
			t.fadeObjects = new[] { fade };
		}

		var store = storeButton.GetComponent<StoreButton>();
		var gear = Any<CancelGear>();
		store.storeBanner = banner;
		store.needCoins = cancel.needCoins = needCoins.gameObject;
		store.needGems = cancel.needGems = needGems.gameObject;
		store.weatherBanner = cancel.weatherBanner = gameLogic.weatherBanner;
		if (store.spotBanner == null) store.spotBanner = Array.Find(catsButtons, c => c.spotBanner != null)?.spotBanner;
		if (store.gearComponents == null && gear != null) store.gearComponents = gear.transform.parent.parent.gameObject;
		cancel.spotBanner = store.spotBanner;
		cancel.gearComponents = store.gearComponents;
		cancel.fadeTransaction = fade;

		Promos();
		PowerUps();
	}

	// exchange n (1: gems for coins, 2: coins for gems): 0 icon, 1 what it gives, 2 the price's icon, 3 the price
	static TransactionButton Exchange(GameObject banner, int n, string gives, string price)
	{
		var t = Button<TransactionButton>("TransactionButton" + n, banner, Box, Anim, SR);
		t.transactionNumber = n;
		Obj("Icon", t.gameObject, SR);
		Label("Amount", t.gameObject, gives);
		Obj("PriceIcon", t.gameObject, SR);
		Label("Price", t.gameObject, price);
		return t;
	}

	// the scene's first instance of a script (null when no builder made one)
	static T Any<T>() where T : Component
	{
		foreach (var r in roots)
		{
			var found = r.GetComponentsInChildren<T>(true);
			if (found.Length > 0) return found[0];
		}
		return null;
	}
}
