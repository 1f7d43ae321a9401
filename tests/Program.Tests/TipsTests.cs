/*
 * OpenTips opens settings and then the tips banner through TipsSecret. The tests page through the
 * tips and type into InputField, after replacing the SecretCodes component's codesWinner array
 * with codes of their own.
 */
using UnityEngine;
using Xunit;

// The tips banner and its secret codes (the game ships none: the test gives its own).
public class TipsTests
{
	static void OpenTips()
	{
		Player.Tap("SettingsButton");
		Player.Wait(0.5f);
		Player.Tap("TipsSecret");
		Player.Wait(0.5f);
	}

	[Fact]
	public void TheArrowsPageTheNineTipsRoundAndCloseTakesTheCodeFieldAway()
	{
		using (var game = SettingsTests.Menu())
		{
			OpenTips();
			Assert.Contains("Count: \"1/9\"", Player.Show("TipsBanner"));
			// Left from tip 1 wraps to tip 9, and two rights from there wrap on to tip 2.
			Player.Tap("ArrowLeft");
			Assert.Contains("Tip: \"Come back every day for rewards.\"", Player.Show("TipsBanner"));
			Assert.Contains("Count: \"9/9\"", Player.Show("TipsBanner"));
			Player.Tap("ArrowRight");
			Player.Tap("ArrowRight");
			Assert.Contains("Tip: \"Better rods catch bigger fish.\"", Player.Show("TipsBanner"));
			Player.Tap("CancelTips");
			Player.Wait(0.5f);
			Assert.False(Player.Find("TipsScreen").activeSelf);
			Assert.True(Player.Find("SettingsScreen").activeSelf);
			// Once the tips are closed, the code field can no longer be typed into.
			Player.Type("InputField", "ABCDEFGH");
			Assert.Contains("can't type into InputField", game.Out());
		}
	}

	[Fact]
	public void ACodeGivesItsRewardOnceAndAWrongCodeNothing()
	{
		using (var game = SettingsTests.Menu())
		{
			// codesWinner is replaced before the tips open, so typed text is checked against these
			// two codes only.
			Player.Find("SecretCodes").GetComponent<SecretCodes>().codesWinner = new[] { "FISHCAT0", "FISHCAT1" };
			OpenTips();
			Player.Type("InputField", "FISHCATX");
			Player.Wait(1);
			Assert.Equal(0, Game.Int("coin_currency_ID"));
			Player.Type("InputField", "FISHCAT0");
			Player.Wait(1.5f);
			Assert.Equal(500, Game.Int("coin_currency_ID"));
			Assert.Equal(10, Game.Int("jewel_currency_ID"));
			// Code 0 pays 500 coins and 10 gems and is recorded in UsedCode0; entering it again
			// shows ":(" and pays nothing more.
			Assert.Equal(5, Game.Int("UsedCode0"));
			Player.Type("InputField", "");
			Player.Type("InputField", "FISHCAT0");
			Assert.Contains("InputField: input \":(\"", Player.Show("SecretCodes"));
			Player.Wait(1);
			Assert.Equal(500, Game.Int("coin_currency_ID"));
			Assert.DoesNotContain("Exception", game.Out());
		}
	}

	[Fact]
	public void TheVipCodeCountsTheNewRodsAndLinesAsUnlockedGear()
	{
		using (var game = SettingsTests.Menu())
		{
			// Only index 7 holds a code; the other seven entries are null.
			var codes = new string[8];
			codes[7] = "VIPCAT07";
			Player.Find("SecretCodes").GetComponent<SecretCodes>().codesWinner = codes;
			int gear = Game.Int("GearUnlock");
			OpenTips();
			Player.Type("InputField", "VIPCAT07");
			Player.Wait(1);
			// The VIP code unlocks six more pieces of gear, among them Slot3Line6, along with cat
			// 9, and lifts VIPMember to at least 2000.
			Assert.Equal(gear + 6, Game.Int("GearUnlock"));
			Assert.Equal(1, Game.Int("Slot3Line6"));
			Assert.Equal(1, Game.Int("CatCharacter9"));
			Assert.True(Game.Int("VIPMember") >= 2000);
		}
	}
}
