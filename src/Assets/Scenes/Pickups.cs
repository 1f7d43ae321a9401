using System;
using UnityEngine;

// The main menu's pickups (the bottle and the envelope are in MainMenu.cs; GiveCoins), the next-update
// banner (0 close, 2 its text, 3 Facebook; nothing in the game opens it), and the quit dialog that the back key opens
// (AskExit) with its question, No and Yes.
public partial class Scene
{
	static void Pickups()
	{
		// the bottle sinks ("Down") and is gone when its clip ends
		var bottle = mainMenu.transform.Find("Bottle").Find("BottleButton").GetComponent<Animator>();
		// The event at time 1 calls DeactivateBottle on the bottle's object.
		bottle.AddClip("Down", 1, "Down", new AnimationEvent { time = 1, functionName = "DeactivateBottle" });
		Obj("GiveCoins", mainMenu, Circle, SR).AddComponent<GiveCoins>();

		Banner("NextUpdate", out GameObject next);
		var close = Button<CancelNextUpdate>("CancelNextUpdate", next, Circle, SR);
		Label("Title", next, "");
		Label("Text", next, "");
		var facebook = Button<SocialMedia>("Facebook", next, Box, SR);
		// socialButton 1 is Facebook here, as it is in the settings banner, where Twitter is 2.
		facebook.socialButton = 1;
		close.facebookButton = facebook.GetComponent<BoxCollider2D>();

		var dialog = Off(Obj("ExitDialog", null));
		var question = Localized(Obj("Question", dialog, Text, Anim), "ExitGame");
		var no = Localized(Button<NoExit>("NoExit", dialog, Box, Anim, SR, Text).gameObject, "No");
		var yes = Localized(Button<YesExit>("YesExit", dialog, Box, Anim, SR, Text).gameObject, "Yes");
		// Both answers start untappable.
		no.GetComponent<BoxCollider2D>().enabled = yes.GetComponent<BoxCollider2D>().enabled = false;
		// Each of these four needs an Animator, or its entry is null. Their order sets the order
		// of fadeObjects.
		no.GetComponent<NoExit>().fadeObjects = Array.ConvertAll(new[] { fadeBlack.transform, question, yes, no }, t => t.GetComponent<Animator>());
		Button<AskExit>("AskExit", mainMenu, null).settingsButton = mainMenu.transform.Find("SettingsButton").GetComponent<CircleCollider2D>();
	}
}
