using System;
using UnityEngine;

// Daily rewards: the chest button's banner (0 close, 1 the ten days, 2 the special chest, 3/0/0 its count,
// 4..6 texts) and the confirm banner a day opens (0 collect, 1 collect twice after an ad, 5 text).
public partial class Scene
{
	// what each day gives: coins, gems on days 5 and 10 (5 at most: the ad pays gems below 11, twice 5)
	static readonly int[] DayGifts = { 100, 150, 200, 250, 3, 300, 350, 400, 450, 5 };

	static void DailyRewards()
	{
		var dr = mainMenu.transform.Find("DailyRewardsButton").GetComponent<DailyRewardsButton>();
		// This sets the sprite of child 0 of the main menu's DailyRewardsButton.
		dr.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = new Sprite { name = "dot" };
		Banner("DailyRewards", out GameObject rewards);
		Button<CancelDailyRewards>("CancelDailyRewards", rewards, Circle, SR);
		var days = Obj("Days", rewards);
		var chest = Button<TreasureButton>("Chest", rewards, Box, Anim, SR);
		// The special chest starts untappable. Each day keeps its collider as chestButton.
		chest.GetComponent<BoxCollider2D>().enabled = false;
		chest.dailyRewardsButton = dr.gameObject;
		Obj("Lid", chest.gameObject, SR);
		Label("Count", Obj("Tag", Obj("YellowTag", rewards, Anim)), "");
		Localized(Obj("Title", rewards, Text), "DailyRewards");
		Obj("Ribbon", rewards, SR);
		Label("Text", rewards, "Come back every day!");
		dr.daysParent = days;
		dr.dailyRewardsBanner = rewards;
		dr.idleChest = chest.GetComponent<Animator>();
		// GetChild(3) is the YellowTag only while close, Days and Chest are created before it.
		dr.yellowTagCount = rewards.transform.GetChild(3).GetComponent<Animator>();

		Banner("ConfirmDailyRewards", out GameObject confirm);
		var collect = new GameObject[2];
		for (int c = 0; c < 2; c++)
		{
			var rb = Button<RewardButton>(c == 0 ? "Collect" : "CollectAd", confirm, Circle);
			// choiceReward is 1 for the plain collect and 2 for the collect after an ad.
			rb.choiceReward = c + 1;
			rb.dailyRewardsButton = dr.gameObject;
			rb.dailyRewardsBanner = rewards;
			foreach (var part in new[] { "Button", "Prize", "Icon" }) Obj(part, rb.gameObject, SR);
			var ad = Obj("Text", Obj("Ad", rb.gameObject, SR), Text);
			if (c == 1) Localized(ad, "WatchAd");
			Label("Quantity", rb.gameObject, "");
			collect[c] = rb.gameObject;
		}
		Label("Title", confirm, "Your reward");
		Obj("Ribbon", confirm, SR);
		Obj("Chest", confirm, SR);
		Label("Text", confirm, "Collect it, or twice as much after an ad.");

		// each day: its collider, 0 the tick, 1 2 8 its art, 3 the gift, 4 today's glow
		for (int d = 0; d < 10; d++)
		{
			var day = Button<DaysButton>("Day" + (d + 1), days, Box, SR);
			// The days start untappable, like the chest.
			day.GetComponent<BoxCollider2D>().enabled = false;
			day.daysNumber = d + 1;
			day.quantityGift = DayGifts[d];
			day.confirmDailyRewardsBanner = confirm;
			day.collectButton = collect[0];
			day.collectAdButton = collect[1];
			day.chestButton = chest.GetComponent<BoxCollider2D>();
			day.coinsImage = new Sprite { name = "coins" };
			day.diamondsImage = new Sprite { name = "gems" };
			Off(Obj("Tick", day.gameObject, SR)).GetComponent<SpriteRenderer>().sprite = new Sprite { name = "tick" };
			Obj("Icon", day.gameObject, SR);
			Obj("Frame", day.gameObject, SR);
			// d 4 and 9 are days 5 and 10, the two that DayGifts pays in gems.
			Label("Gift", day.gameObject, DayGifts[d] + (d == 4 || d == 9 ? " gems" : " coins"));
			Off(Obj("Today", day.gameObject, SR)).GetComponent<SpriteRenderer>().sprite = new Sprite { name = "today" };
			// These three empty parts hold children 5..7, which keeps Number at child 8.
			for (int i = 5; i < 8; i++) Obj("Part" + i, day.gameObject);
			Obj("Number", day.gameObject, SR);
		}
	}
}
