/*
 * Each test runs two or three games on one save: the first keeps game.dir and the later ones pass
 * it to Menu. That way a setting changed in one session can be checked in the next. Menu starts a
 * game and waits six seconds to reach the main menu, and OpenSettings taps the settings button and
 * waits for the banner to open.
 */
using UnityEngine;
using Xunit;

// The settings banner (music and sound, about us, social links) and the language banner.
public class SettingsTests
{
	// a save past the tutorial (or that save again), on the main menu
	internal static Game Menu(string dir = null)
	{
		var game = new Game(dir);
		// Six seconds carry the game past the splash screen, which StartTests checks is gone by
		// then.
		Player.Wait(6);
		return game;
	}

	static void OpenSettings()
	{
		Player.Tap("SettingsButton");
		Player.Wait(0.5f);
	}

	[Fact]
	public void MusicOffStopsItAndStaysOffAfterARestart()
	{
		string dir;
		using (var game = Menu())
		{
			// The save folder is kept so that the second game starts from the same save and finds
			// music still off.
			dir = game.dir;
			OpenSettings();
			Assert.Contains("Main Camera: plays Waves", Player.Show("Main Camera"));
			Assert.Contains("plays Music", Player.Show("Main Camera"));
			Player.Tap("SettingsBanner/Music/Off");
			// Music off is stored in plain PlayerPrefs as "music" 0, not in EncryptedPlayerPrefs.
			Assert.Equal(0, PlayerPrefs.GetInt("music"));
			Assert.DoesNotContain("plays Music", Player.Show("Main Camera"));
			Assert.Contains("plays Off sound 0", Player.Show("Main Camera"));
			// While music is off, the On button of the music row turns grey and stays tappable.
			Assert.Contains("On: \"On\" RGBA(0.500, 0.500, 0.500, 1.000), collider on", Player.Show("SettingsBanner/Music"));
			Player.Tap("SettingsBanner/Twitter");
			Assert.Contains("open url https://www.twitter.com/ExampleStudio", game.Out());
			// sound off stops the climate's sounds and the taps'
			Player.Tap("SettingsBanner/Sound/Off");
			Player.Wait(1);
			// back with about us open closes only about us, the next back the settings
			Player.Tap("AboutUs");
			Assert.DoesNotContain("plays", Player.Show("Main Camera"));
			Player.Wait(0.5f);
			Player.Back();
			Player.Wait(0.5f);
			Assert.False(Player.Find("AboutUsScreen").activeSelf);
			Assert.True(Player.Find("SettingsScreen").activeSelf);
			// The chosen Off button is drawn in the highlight colour with its collider off, so it
			// cannot be tapped again.
			Assert.Contains("Off: \"Off\" RGBA(1.000, 0.384, 0.231, 1.000), collider off", Player.Show("SettingsBanner/Music"));
			Player.Back();
			Player.Wait(0.5f);
			Assert.False(Player.Find("SettingsScreen").activeSelf);
			Assert.Contains("SettingsButton: collider on", Player.Show("MainMenu/SettingsButton"));
		}
		// On the same save, music and sound are both still off, so nothing plays until each is
		// turned back on.
		using (var game = Menu(dir))
		{
			OpenSettings();
			Assert.DoesNotContain("plays", Player.Show("Main Camera"));
			Player.Tap("SettingsBanner/Music/On");
			Assert.Contains("plays Music", Player.Show("Main Camera"));
			Player.Tap("SettingsBanner/Sound/On");
			Player.Wait(1);
			Assert.Contains("Main Camera: plays Waves", Player.Show("Main Camera"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void AFlagRelocalizesTheLabelsAndTheTaskAndTheLanguageSurvivesARestart()
	{
		string dir;
		using (var game = Menu())
		{
			dir = game.dir;
			// Task 3 with two steps gives the task button a count to translate.
			EncryptedPlayerPrefs.SetInt("ActualTask", 3);
			EncryptedPlayerPrefs.SetInt("Steps", 2);
			OpenSettings();
			Player.Tap("ChangeLanguage");
			Player.Wait(0.5f);
			Player.Tap("LanguageBanner/Spanish");
			// Spanish is stored as language 1 in plain PlayerPrefs.
			Assert.Equal(1, PlayerPrefs.GetInt("language"));
			var settings = Player.Show("SettingsBanner");
			Assert.Contains("Title: \"Ajustes\"", settings);
			Assert.Contains("Label: \"Música\"", settings);
			Assert.Contains("Off: \"No\"", settings);
			Assert.Contains("Text: \"Encuentra 2 botellas\"", Player.Show("MainMenu/TaskButton"));
			Assert.Contains("Spanish: sprite flag Spanish, collider off", Player.Show("LanguageBanner"));
			// The unchosen flag is drawn half transparent and stays tappable, while the chosen
			// flag has its collider off.
			Assert.Contains("English: sprite flag English RGBA(1.000, 1.000, 1.000, 0.500), collider on", Player.Show("LanguageBanner"));
			Player.Back();
			Player.Wait(0.5f);
			Assert.False(Player.Find("LanguageScreen").activeSelf);
			Assert.Contains("ChangeLanguage: \"Idioma\", collider on", Player.Show("SettingsBanner"));
			Assert.DoesNotContain("Exception", game.Out());
		}
		using (var game = Menu(dir))
		{
			OpenSettings();
			Assert.Contains("AboutUs: \"Sobre nosotros\"", Player.Show("SettingsBanner"));
			Assert.Contains("Text: \"Encuentra 2 botellas\"", Player.Show("MainMenu/TaskButton"));
			Player.Back();
			Player.Wait(0.5f);
			Player.Tap("MainMenu/StoreButton");
			Player.Wait(0.5f);
			Player.Tap("TransactionButton1");
			Player.Wait(0.5f);
			Assert.Contains("Text: \"Sí\"", Player.Show("YesTransaction"));
			Player.Tap("NoTransaction");
			Player.Wait(0.5f);
			Player.Tap("CancelStore");
			Player.Wait(0.5f);
			Player.Tap("MainMenu/DailyRewardsButton");
			Player.Wait(1);
			Assert.Contains("Title: \"Premios diarios\"", Player.Show("DailyRewardsBanner"));
			// a new player's tutorial talks in the chosen language too
			EncryptedPlayerPrefs.DeleteKey("Tutorial");
		}
		// Because the Tutorial key was deleted in the previous session, this third start on the
		// same save shows the tutorial again.
		using (var game = Menu(dir))
		{
			Assert.Contains("¡Miau! ¡Bienvenido al muelle!", Player.Show("TutorialButton"));
		}
	}
}
