using System;
using UnityEngine;

// The banners the main menu opens, each under a screen root that starts hidden: the banner (Animator "Grow", and
// Execute while open) with its close button as child 0.
public partial class Scene
{
	static GameObject Banner(string name, out GameObject banner)
	{
		var screen = Off(Obj(name + "Screen", null));
		banner = Obj(name + "Banner", screen, Anim, SR);
		banner.AddComponent<Execute>();
		return screen;
	}

	static void Banners()
	{
		// weather: 0 close, 1 watch an ad to change the climate, 2 title, 6 and 8 texts, 7 today's five fish
		Banner("Weather", out GameObject weather);
		var close = Button<CancelWeather>("CancelWeather", weather, Circle, SR);
		close.mainMenu = mainMenu;
		close.plusStore = storeButton.transform.GetChild(2).GetComponent<SpriteRenderer>();
		close.fadeWeather = fadeBlack;
		Button<ChangeClimate>("ChangeClimate", weather, Box, SR);
		Label("Title", weather, "");
		Obj("Symbol", weather, SR);
		Obj("Frame", weather, SR);
		Obj("Seal", weather, SR);
		Label("Text", weather, "");
		var daily = Obj("DailyFishes", weather);
		for (int i = 0; i < 5; i++)
		{
			var fish = Obj("Fish", Obj("Slot" + i, daily));
			for (int j = 0; j < PartSlots; j++) Obj("Part" + j, fish, SR);
		}
		Label("Dusk", weather, "");
		gameLogic.weatherBanner = weather;
		weatherButton.GetComponent<WeatherButton>().weatherBanner = weather;
		var promo = mainMenu.transform.Find("PromoButton").GetComponent<PromoButton>();
		promo.weatherBanner = weather;
	}
}
