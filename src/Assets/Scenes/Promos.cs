using UnityEngine;

// The promotions banner that PromoButton opens: 0 close, 1..4 the offers (PromoButton shows the one of PromoNumber),
// each with its BuyPromo as child 0. Offer 1 (the starter pack) has its price at 7; offers 2..4 show the pack they
// stand in for at 5 and their own price at 10.
public partial class Scene
{
	static void Promos()
	{
		Banner("Promos", out GameObject promos);
		Button<CancelPromos>("CancelPromos", promos, Circle, SR);
		var promo = mainMenu.transform.Find("PromoButton").GetComponent<PromoButton>();
		var texts = new EasyFontTextMesh[5];
		string[] gems = { "50", "100", "250", "700" }, packGems = { "", "40", "110", "3000" };
		for (int i = 1; i < 5; i++)
		{
			var offer = Off(Obj("Promo" + i, promos, SR));
			var buy = Button<BuyPromo>("BuyPromo", offer, Box, SR);
			buy.promoNumber = i;
			Label("Text", buy.gameObject, "Buy").gameObject.AddComponent<Language>().id = "Buy";
			texts[i] = Label("QuantityText", offer, "");
			Label("Gems", offer, gems[i - 1]);
			Obj("GemIcon", offer, SR);
			if (i == 1)
			{
				Label("Coins", offer, "5000");
				Obj("CoinIcon", offer, SR);
				Obj("PriceTag", offer, SR);
				Label("Price", offer, "-");
				continue;
			}
			Label("PackGems", offer, packGems[i - 1]);
			Label("PackPrice", offer, "-");
			Obj("Strike", offer, SR);
			Obj("Ribbon", offer, SR);
			Obj("Discount", offer, SR);
			Obj("PriceTag", offer, SR);
			Label("Price", offer, "-");
		}
		promo.promosBanner = promos;
		promo.QuantityText1 = texts[1];
		promo.QuantityText2 = texts[2];
		promo.QuantityText3 = texts[3];
		promo.QuantityText4 = texts[4];
	}
}
