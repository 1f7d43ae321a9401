using UnityEngine;

// The power-ups: the list banner that Powerups opens (0 close, 1 the scroll of six PowerUpButtons 3.78 apart, three
// in view, 2 the VIP line) and the one-offer banner that CancelGear opens after some launches (0 close, 1 the buy
// button, 2 image, 3 price, 4 name, 5 description). A PowerUpButton shows its price or "Bought" on its tag (0, 0/0).
public partial class Scene
{
	static void PowerUps()
	{
		Banner("Powerups", out GameObject banner);
		Button<CancelPowerupsBanner>("CancelPowerupsBanner", banner, Circle, SR);
		var codes = Any<SecretCodes>();
		var scroll = Obj("PowerUpScroll", banner);
		scroll.AddComponent<PowerUpScroll>();
		for (int i = 1; i < 7; i++)
		{
			var b = Button<PowerUpButton>("PowerUpButton" + i, scroll, Box, SR);
			b.powerupNumber = i;
			b.transform.localPosition = new Vector3(3.78f * (i - 2), 0, 0);
			Label("Price", Obj("Tag", b.gameObject, SR), "-");
			Label("Name", b.gameObject, "").gameObject.AddComponent<Language>().id = "PowerUpName" + i;
			if (codes != null) typeof(SecretCodes).GetField("powerUp" + i).SetValue(codes, b);
		}
		var powerups = mainMenu.transform.Find("Powerups").GetComponent<Powerups>();
		powerups.powerupsBanner = banner;
		powerups.becomeText = Label("Become", banner, "");

		Banner("PowerUp", out GameObject offer);
		Button<CancelPowerUps>("CancelPowerUps", offer, Circle, SR);
		Label("Text", Obj("Tag", Button<PowerUpButton>("PowerUpButton", offer, Box, SR).gameObject, SR), "");
		Obj("Image", offer, SR);
		Label("Price", offer, "-");
		Label("Name", offer, "");
		Label("Description", offer, "");
		var gear = Any<CancelGear>();
		if (gear != null && gear.powerUpBanner == null) gear.powerUpBanner = offer;
		if (gear != null) gear.powerUpImages = Sprites("power-up ", new[] { "1", "2", "3", "4", "5", "6" });
	}
}
