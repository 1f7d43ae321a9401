using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// The settings banner that SettingsButton opens: 0 close, 1 title, 2 music and 3 sound (children 0 on,
// 1 off, 2 label), the language, about-us and tips buttons, the social links and the game-service buttons; and the
// banners it opens: language (0 close, 1..11 the flags in language order, 12 title, 13 Facebook), about us, tips
// (0 close, 1 and 2 the arrows, 3 title, 4 the tip, 5 its count, 6 the secret codes with their input field).
public partial class Scene
{
	static void Settings()
	{
		Banner("Settings", out GameObject settings);
		var close = Button<CancelSettings>("CancelSettings", settings, Circle, SR);
		var title = Localized(Obj("Title", settings, Text), "Settings");
		// The last argument is the MusicSFX value of the On button, and Off gets that value plus
		// 1: 1 and 2 for music, 3 and 4 for sound.
		var music = Toggle("Music", settings, 1);
		var sound = Toggle("Sound", settings, 3);
		var change = Localized(Button<ChangeLanguage>("ChangeLanguage", settings, Box, SR, Text).gameObject, "Language");
		var about = Localized(Button<AboutUs>("AboutUs", settings, Box, SR, Text).gameObject, "AboutUs");
		var tips = Localized(Button<TipsSecret>("TipsSecret", settings, Box, SR, Text).gameObject, "Tips");
		Button<SocialMedia>("Facebook", settings, Box, SR).socialButton = 1;
		Button<SocialMedia>("Twitter", settings, Box, SR).socialButton = 2;
		ServiceButtons(settings);

		var button = mainMenu.transform.Find("SettingsButton").GetComponent<SettingsButton>();
		button.settingsBanner = settings;
		button.musicTexts = music.gameObject;
		button.sfxTexts = sound.gameObject;

		Banner("Language", out GameObject language);
		var closeLanguage = Button<CancelLanguageBanner>("CancelLanguageBanner", language, Circle, SR);
		// The flags are built in the enum's order. The title has to come after this loop, or the
		// flag indices move.
		foreach (string name in Enum.GetNames(typeof(LocalizationText.languages)))
		{
			var flag = Button<LanguageButtons>(name, language, Box, SR);
			// childCount already counts the close button and this flag. The first flag is child 1,
			// so its id is 2 - 2 = 0, and the eleventh flag gets 10.
			flag.languageID = language.transform.childCount - 2;
			flag.GetComponent<SpriteRenderer>().sprite = new Sprite { name = "flag " + name };
			flag.taskText = mainMenu.transform.Find("TaskButton").GetChild(1).GetComponent<EasyFontTextMesh>();
		}
		var languageTitle = Localized(Obj("Title", language, Text), "Language");
		var facebook = Button<SocialMedia>("Facebook", language, Box, SR);
		facebook.socialButton = 1;
		change.GetComponent<ChangeLanguage>().languageBanner = language;
		change.GetComponent<ChangeLanguage>().facebookButton = facebook.GetComponent<BoxCollider2D>();
		// what a flag relocalizes at once: the labels in sight; 4 and 5 the off buttons, which move for long words
		var shown = new[] { title, music.GetChild(2), sound.GetChild(2), music.GetChild(0), music.GetChild(1), sound.GetChild(1), languageTitle };
		// The list keeps the shown texts first and in their order.
		var localized = new List<Language>(Array.ConvertAll(shown, t => t.GetComponent<Language>()));
		// This adds every other Language text in the settings banner, inactive ones too, and skips
		// any already in the list, so none appears twice.
		foreach (var l in settings.GetComponentsInChildren<Language>(true)) if (!localized.Contains(l)) localized.Add(l);
		foreach (var flag in language.GetComponentsInChildren<LanguageButtons>(true)) flag.changeLocalization = localized.ToArray();

		Banner("AboutUs", out GameObject aboutUs);
		var closeAbout = Button<CancelAboutUs>("CancelAboutUs", aboutUs, Circle, SR);
		Localized(Obj("Title", aboutUs, Text), "AboutUs");
		about.GetComponent<AboutUs>().aboutUsBanner = aboutUs;

		Banner("Tips", out GameObject tipsBanner);
		var closeTips = Button<CancelTips>("CancelTips", tipsBanner, Circle, SR);
		var left = Button<ArrowsTips>("ArrowLeft", tipsBanner, Box, SR);
		var right = Button<ArrowsTips>("ArrowRight", tipsBanner, Box, SR);
		// Only the right arrow sets leftRight. The left arrow keeps false.
		right.leftRight = true;
		var tipsTitle = Localized(Obj("Title", tipsBanner, Text, Anim), "Tips");
		var tip = Obj("Tip", tipsBanner, Text, Anim);
		var count = Obj("Count", tipsBanner, Text, Anim);
		foreach (var arrow in new[] { left, right })
		{
			arrow.tipsBoing = tipsTitle.GetComponent<Animator>();
			arrow.descriptionBoing = tip.GetComponent<Animator>();
			arrow.countBoing = count.GetComponent<Animator>();
			arrow.tipsText = tip.GetComponent<EasyFontTextMesh>();
			arrow.actualTips = count.GetComponent<EasyFontTextMesh>();
		}
		// the secret codes: child 0 the input field (the coins fly from it), its child 0 the placeholder
		var codes = Obj("SecretCodes", tipsBanner);
		Sfx(codes);
		var input = Obj("InputField", codes, typeof(InputField)).GetComponent<InputField>();
		// The code field starts locked.
		input.interactable = false;
		// Placeholder is created first so it becomes child 0 of the field.
		Obj("Placeholder", input.gameObject, typeof(Text));
		Obj("Text", input.gameObject, typeof(Text));
		var secret = codes.AddComponent<SecretCodes>();
		// scrollStatus is set in Status(), which must therefore run before Settings.
		var status = mainMenu.transform.Find("LevelButton").GetComponent<LevelButton>().scrollStatus.transform;
		secret.catUnlocked = status.Find("CatsUnlocked").GetComponent<AchievementButton>();
		secret.gearUnlocked = status.Find("GearUnlocked").GetComponent<AchievementButton>();
		var open = tips.GetComponent<TipsSecret>();
		// One input field serves SecretCodes, TipsSecret and CancelTips.
		secret.codeText = open.secretCode = closeTips.secretCodes = input;
		open.tipsBanner = tipsBanner;

		close.tipSecretsBanner = tipsBanner;
		close.aboutusBanner = aboutUs;
		close.languageBanner = language;
		// Each sub-banner's close button reopens settings and refreshes the on/off texts of music
		// and sound.
		closeLanguage.settingsBanner = closeAbout.settingsBanner = closeTips.settingsBanner = settings;
		closeLanguage.musicTexts = closeAbout.musicTexts = closeTips.musicTexts = music.gameObject;
		closeLanguage.sfxTexts = closeAbout.sfxTexts = closeTips.sfxTexts = sound.gameObject;
	}

	// the on and off buttons of music (MusicSFX 1, 2) or sound (3, 4), then their label
	static Transform Toggle(string name, GameObject banner, int on)
	{
		var toggle = Obj(name, banner);
		// The children are created in a fixed order, 0 On, 1 Off and 2 Label, because the settings
		// read them by index.
		Localized(Button<MusicSFX>("On", toggle, Box, Text).gameObject, "On").GetComponent<MusicSFX>().musicSfx = on;
		Localized(Button<MusicSFX>("Off", toggle, Box, Text).gameObject, "Off").GetComponent<MusicSFX>().musicSfx = on + 1;
		Localized(Obj("Label", toggle, Text), name);
		return toggle.transform;
	}

	// a text that Language fills with the text of that id in the chosen language
	static Transform Localized(GameObject text, string id)
	{
		// The text is looked up by id, so the id must exist in the localization table.
		text.AddComponent<Language>().id = id;
		return text.transform;
	}
}
