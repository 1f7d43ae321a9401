using UnityEngine;

// Buttons of the settings banner: GoogleConnect (sign in or out, its material shows which), the game
// services group (achievements and leaderboard; iOS hides the group) and RestoreButton (restore the cloud save).
public partial class Scene
{
	static void ServiceButtons(GameObject settingsBanner)
	{
		// The sprite is only named. The header says the material shows whether the player is
		// signed in.
		Button<GoogleConnect>("GoogleConnect", settingsBanner, Circle, SR).GetComponent<SpriteRenderer>().sprite = new Sprite { name = "google play" };
		// Achievements and leaderboard share one parent, so hiding it hides both.
		var group = Obj("GameServices", settingsBanner);
		Button<GoogleAchievementButton>("GoogleAchievementButton", group, Circle, SR).GetComponent<SpriteRenderer>().sprite = new Sprite { name = "achievements" };
		Button<GoogleLeaderboardButton>("GoogleLeaderboardButton", group, Circle, SR).GetComponent<SpriteRenderer>().sprite = new Sprite { name = "leaderboard" };
		Localized(Button<RestoreButton>("RestoreButton", settingsBanner, Box, Text).gameObject, "Restore");
	}
}
