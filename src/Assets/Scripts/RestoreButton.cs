/*
 * Offers a one-time restore of game progress from cloud storage. On enable, the label is blue only
 * while no restore has succeeded and the device has a network connection; otherwise it is gray. A
 * release is acted on only when the device is online, no restore has been done yet and the cloud
 * holds a "FishNumbers" entry; it then shows a Yes/No dialog summarising the cloud save. Choosing
 * Yes runs RestoreData, which copies each cloud key it finds into EncryptedPlayerPrefs and merges
 * the fish string. It then marks the restore as done and reloads scene 0.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using VoxelBusters.NativePlugins;
using static VoxelBusters.NativePlugins.UI;

public class RestoreButton : MonoBehaviour
{
	private Vector3 originalSize;

	private static AlertDialogCompletion alu;

	private Color blueText = new Color(0.003921569f, 0.6745098f, 0.7921569f, 1f);
	private Color grayText = new Color(0.75686276f, 0.75686276f, 0.75686276f, 1f);

	private void OnEnable()
	{
		// The color is only a cue; OnMouseUp checks connectivity and RestoreSuccess again by
		// itself.
		if (EncryptedPlayerPrefs.GetInt("RestoreSuccess") == 0 && Application.internetReachability != NetworkReachability.NotReachable)
		{
			base.GetComponent<EasyFontTextMesh>().FontColorTop = this.blueText;
		}
		else
		{
			base.GetComponent<EasyFontTextMesh>().FontColorTop = this.grayText;
		}
	}

	private void Start()
	{
		this.originalSize = base.transform.localScale;
	}

	private void OnMouseDown()
	{
		base.transform.localScale *= 0.8f;
	}

	private void OnMouseUp()
	{
		base.transform.localScale = this.originalSize;
		base.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
		// When offline, an error dialog appears. When online but already restored, or with no
		// cloud fish entry, the press only plays the sound.
		if (Application.internetReachability != NetworkReachability.NotReachable)
		{
			if (EncryptedPlayerPrefs.GetInt("RestoreSuccess") == 0)
			{
				Debug.Log(NPBinding.CloudServices.HasKey("FishNumbers"));
				if (NPBinding.CloudServices.HasKey("FishNumbers"))
				{
					int num = 0;
					string[] _buttons = new string[]
					{
						LocalizationText.GetText("No"),
						LocalizationText.GetText("Yes")
					};
					string @string = NPBinding.CloudServices.GetString("FishNumbers");
					// Counts positions whose character is not '0'; for "0120" num ends as 2.
					for (int i = 0; i < @string.Length; i++)
					{
						if (@string[i] != '0')
						{
							num++;
						}
					}
					// The localized template's '#', '$' and '@' are replaced by that count and by
					// the cloud coin and jewel totals. The totals use N0 group separators, so
					// 12345 shows as 12,345 under an English culture.
					string _message = LocalizationText.GetText("SavedFile2").Replace("#", num.ToString()).Replace("$", NPBinding.CloudServices.GetLong("coin_currency_ID").ToString("N0")).Replace("@", NPBinding.CloudServices.GetLong("jewel_currency_ID").ToString("N0"));
					// The button labels are the localized texts, which is what OnButtonPressed
					// compares the answer against.
					NPBinding.UI.ShowAlertDialogWithMultipleButtons(LocalizationText.GetText("Restore"), _message, _buttons, new AlertDialogCompletion(this.OnButtonPressed));
				}
			}
		}
		else
		{
			NPBinding.UI.ShowAlertDialogWithSingleButton("Error", LocalizationText.GetText("ConnectFail"), LocalizationText.GetText("Ok"), delegate(string _buttonPressed)
			{
				Debug.Log("Alert dialog closed");
				Debug.Log("ButtonPressed=" + _buttonPressed);
			});
		}
	}

	/// <summary>
	/// Reached only from the Yes answer. The restoring flag stays raised for the whole copy and is
	/// lowered just before the scene reload. ExtraSlot is restored before the slot loops, which
	/// read it to decide which slots to fill.
	/// </summary>
	private void RestoreData()
	{
		EncryptedPlayerPrefs.restoring = true;
		EncryptedPlayerPrefs.SetInt("coin_currency_ID", (int)NPBinding.CloudServices.GetLong("coin_currency_ID"));
		// Stores now plus three days, written in invariant-culture format so the text does not
		// depend on the device locale.
		EncryptedPlayerPrefs.SetString("ChangeDayPromo", DateTime.Now.AddDays(3.0).ToString(System.Globalization.CultureInfo.InvariantCulture));
		if (NPBinding.CloudServices.HasKey("FishNumbers"))
		{
			string @string = NPBinding.CloudServices.GetString("FishNumbers");
			// Cloud strings of 111 and 135 characters keep a trailing block of 6 and 7 characters;
			// other lengths keep 8. When there are more fishes than characters before that block,
			// zeros are inserted just before it. Example: 111 characters and 130 fishes gives 130
			// - 105 = 25 zeros at index 105, plus one more at the end, for 137 characters.
			if (@string.Length == 111)
			{
				if (@string.Length - 6 < GameLogic.Instance.fishes.Count && @string.Length != 0)
				{
					string text = string.Empty;
					for (int i = 0; i < GameLogic.Instance.fishes.Count - (@string.Length - 6); i++)
					{
						text += "0";
					}
					// The insert index simplifies to Length - 6, the start of the trailing block.
					@string = @string.Insert(GameLogic.Instance.fishes.Count - (GameLogic.Instance.fishes.Count - (@string.Length - 6)), text);
					@string += "0";
				}
				else
				{
					// Otherwise the local string is kept, and each position takes the cloud digit
					// when its numeric value is higher, so a local digit is never lowered. The
					// loop runs over the local length, so the cloud string must be at least that
					// long.
					string string2 = EncryptedPlayerPrefs.GetString("FishNumbers");
					char[] array = string2.ToCharArray();
					for (int j = 0; j < string2.Length; j++)
					{
						if (char.GetNumericValue(@string[j]) > char.GetNumericValue(string2[j]))
						{
							array[j] = @string[j];
						}
					}
					@string = new string(array);
				}
			}
			else if (@string.Length == 135)
			{
				// Same padding with a 7-character trailing block. For example, 135 characters and
				// 130 fishes insert 2 zeros at index 128, with no extra final zero as in the 111
				// case.
				if (@string.Length - 7 < GameLogic.Instance.fishes.Count && @string.Length != 0)
				{
					string text2 = string.Empty;
					for (int k = 0; k < GameLogic.Instance.fishes.Count - (@string.Length - 7); k++)
					{
						text2 += "0";
					}
					@string = @string.Insert(GameLogic.Instance.fishes.Count - (GameLogic.Instance.fishes.Count - (@string.Length - 7)), text2);
				}
				else
				{
					string string3 = EncryptedPlayerPrefs.GetString("FishNumbers");
					char[] array2 = string3.ToCharArray();
					for (int l = 0; l < string3.Length; l++)
					{
						if (char.GetNumericValue(@string[l]) > char.GetNumericValue(string3[l]))
						{
							array2[l] = @string[l];
						}
					}
					@string = new string(array2);
				}
			}
			else if (@string.Length - 8 < GameLogic.Instance.fishes.Count && @string.Length != 0)
			{
				string text3 = string.Empty;
				for (int m = 0; m < GameLogic.Instance.fishes.Count - (@string.Length - 8); m++)
				{
					text3 += "0";
				}
				@string = @string.Insert(GameLogic.Instance.fishes.Count - (GameLogic.Instance.fishes.Count - (@string.Length - 8)), text3);
			}
			else
			{
				string string4 = EncryptedPlayerPrefs.GetString("FishNumbers");
				char[] array3 = string4.ToCharArray();
				for (int n = 0; n < string4.Length; n++)
				{
					if (char.GetNumericValue(@string[n]) > char.GetNumericValue(string4[n]))
					{
						array3[n] = @string[n];
					}
				}
				@string = new string(array3);
			}
			// Whichever branch ran, its result replaces the local fish string.
			EncryptedPlayerPrefs.SetString("FishNumbers", @string);
		}
		if (NPBinding.CloudServices.HasKey("Treasures"))
		{
			// From here, each key is copied only if the cloud has it, so a missing key leaves the
			// local value untouched. Long values are cast to int.
			EncryptedPlayerPrefs.SetString("Treasures", NPBinding.CloudServices.GetString("Treasures"));
		}
		if (NPBinding.CloudServices.HasKey("coin_currency_ID"))
		{
			// Writes the coin value again, already stored unconditionally at the start of this
			// method.
			EncryptedPlayerPrefs.SetInt("coin_currency_ID", (int)NPBinding.CloudServices.GetLong("coin_currency_ID"));
		}
		if (NPBinding.CloudServices.HasKey("jewel_currency_ID"))
		{
			EncryptedPlayerPrefs.SetInt("jewel_currency_ID", (int)NPBinding.CloudServices.GetLong("jewel_currency_ID"));
		}
		if (NPBinding.CloudServices.HasKey("Tutorial"))
		{
			EncryptedPlayerPrefs.SetInt("Tutorial", (int)NPBinding.CloudServices.GetLong("Tutorial"));
		}
		if (NPBinding.CloudServices.HasKey("CatCollection"))
		{
			EncryptedPlayerPrefs.SetInt("CatCollection", (int)NPBinding.CloudServices.GetLong("CatCollection"));
		}
		if (NPBinding.CloudServices.HasKey("GearUnlock"))
		{
			EncryptedPlayerPrefs.SetInt("GearUnlock", (int)NPBinding.CloudServices.GetLong("GearUnlock"));
		}
		if (NPBinding.CloudServices.HasKey("TotalBait"))
		{
			EncryptedPlayerPrefs.SetInt("TotalBait", (int)NPBinding.CloudServices.GetLong("TotalBait"));
		}
		if (NPBinding.CloudServices.HasKey("RepairGear"))
		{
			EncryptedPlayerPrefs.SetInt("RepairGear", (int)NPBinding.CloudServices.GetLong("RepairGear"));
		}
		if (NPBinding.CloudServices.HasKey("RodLaunches"))
		{
			EncryptedPlayerPrefs.SetInt("RodLaunches", (int)NPBinding.CloudServices.GetLong("RodLaunches"));
		}
		if (NPBinding.CloudServices.HasKey("FishPorcentage"))
		{
			EncryptedPlayerPrefs.SetInt("FishPorcentage", (int)NPBinding.CloudServices.GetLong("FishPorcentage"));
		}
		if (NPBinding.CloudServices.HasKey("ShareApp"))
		{
			EncryptedPlayerPrefs.SetInt("ShareApp", (int)NPBinding.CloudServices.GetLong("ShareApp"));
		}
		if (NPBinding.CloudServices.HasKey("Later"))
		{
			EncryptedPlayerPrefs.SetInt("Later", (int)NPBinding.CloudServices.GetLong("Later"));
		}
		if (NPBinding.CloudServices.HasKey("DailyRewards"))
		{
			EncryptedPlayerPrefs.SetInt("DailyRewards", (int)NPBinding.CloudServices.GetLong("DailyRewards"));
		}
		if (NPBinding.CloudServices.HasKey("VIPMember"))
		{
			EncryptedPlayerPrefs.SetInt("VIPMember", (int)NPBinding.CloudServices.GetLong("VIPMember"));
		}
		if (NPBinding.CloudServices.HasKey("NewFish"))
		{
			EncryptedPlayerPrefs.SetInt("NewFish", (int)NPBinding.CloudServices.GetLong("NewFish"));
		}
		if (NPBinding.CloudServices.HasKey("NewTreasure"))
		{
			EncryptedPlayerPrefs.SetInt("NewTreasure", (int)NPBinding.CloudServices.GetLong("NewTreasure"));
		}
		if (NPBinding.CloudServices.HasKey("FishestoLevel"))
		{
			EncryptedPlayerPrefs.SetInt("FishestoLevel", (int)NPBinding.CloudServices.GetLong("FishestoLevel"));
		}
		if (NPBinding.CloudServices.HasKey("Level"))
		{
			EncryptedPlayerPrefs.SetInt("Level", (int)NPBinding.CloudServices.GetLong("Level"));
		}
		if (NPBinding.CloudServices.HasKey("ExtraSlot"))
		{
			EncryptedPlayerPrefs.SetInt("ExtraSlot", (int)NPBinding.CloudServices.GetLong("ExtraSlot"));
		}
		if (NPBinding.CloudServices.HasKey("TotalCapture"))
		{
			EncryptedPlayerPrefs.SetInt("TotalCapture", (int)NPBinding.CloudServices.GetLong("TotalCapture"));
		}
		if (NPBinding.CloudServices.HasKey("PromoNumber"))
		{
			EncryptedPlayerPrefs.SetInt("PromoNumber", (int)NPBinding.CloudServices.GetLong("PromoNumber"));
		}
		if (NPBinding.CloudServices.HasKey("PromoNotif"))
		{
			EncryptedPlayerPrefs.SetInt("PromoNotif", (int)NPBinding.CloudServices.GetLong("PromoNotif"));
		}
		if (NPBinding.CloudServices.HasKey("DayNight"))
		{
			EncryptedPlayerPrefs.SetInt("DayNight", (int)NPBinding.CloudServices.GetLong("DayNight"));
		}
		if (NPBinding.CloudServices.HasKey("UsedCode1"))
		{
			EncryptedPlayerPrefs.SetInt("UsedCode1", (int)NPBinding.CloudServices.GetLong("UsedCode1"));
		}
		if (NPBinding.CloudServices.HasKey("MaxScore1"))
		{
			EncryptedPlayerPrefs.SetInt("MaxScore1", (int)NPBinding.CloudServices.GetLong("MaxScore1"));
		}
		if (NPBinding.CloudServices.HasKey("DaysLogged"))
		{
			EncryptedPlayerPrefs.SetInt("DaysLogged", (int)NPBinding.CloudServices.GetLong("DaysLogged"));
		}
		if (NPBinding.CloudServices.HasKey("ShareLater"))
		{
			EncryptedPlayerPrefs.SetInt("ShareLater", (int)NPBinding.CloudServices.GetLong("ShareLater"));
		}
		if (NPBinding.CloudServices.HasKey("FirstLegendary"))
		{
			EncryptedPlayerPrefs.SetInt("FirstLegendary", (int)NPBinding.CloudServices.GetLong("FirstLegendary"));
		}
		if (NPBinding.CloudServices.HasKey("MagnetTutorial"))
		{
			EncryptedPlayerPrefs.SetInt("MagnetTutorial", (int)NPBinding.CloudServices.GetLong("MagnetTutorial"));
		}
		// Indexed keys: DailyFishes 0 to 4, MasteryAchievement and MaxLevel 1 to 8, BaitQuantity 1
		// to 7, PowerUp 1 to 6, and CatCharacter 1 to 9 further down.
		for (int num = 0; num < 5; num++)
		{
			if (NPBinding.CloudServices.HasKey("DailyFishes" + num))
			{
				EncryptedPlayerPrefs.SetInt("DailyFishes" + num, (int)NPBinding.CloudServices.GetLong("DailyFishes" + num));
			}
		}
		for (int num2 = 1; num2 < 9; num2++)
		{
			if (NPBinding.CloudServices.HasKey("MasteryAchievement" + num2))
			{
				EncryptedPlayerPrefs.SetInt("MasteryAchievement" + num2, (int)NPBinding.CloudServices.GetLong("MasteryAchievement" + num2));
			}
			if (NPBinding.CloudServices.HasKey("MaxLevel" + num2))
			{
				EncryptedPlayerPrefs.SetInt("MaxLevel" + num2, (int)NPBinding.CloudServices.GetLong("MaxLevel" + num2));
			}
		}
		for (int num3 = 1; num3 < 8; num3++)
		{
			if (NPBinding.CloudServices.HasKey("BaitQuantity" + num3))
			{
				EncryptedPlayerPrefs.SetInt("BaitQuantity" + num3, (int)NPBinding.CloudServices.GetLong("BaitQuantity" + num3));
			}
		}
		for (int num4 = 1; num4 < 7; num4++)
		{
			if (NPBinding.CloudServices.HasKey("PowerUp" + num4))
			{
				EncryptedPlayerPrefs.SetInt("PowerUp" + num4, (int)NPBinding.CloudServices.GetLong("PowerUp" + num4));
			}
		}
		// Handles slots 1 to 3. CatSelected, SelectedBait, SlotSelectedRod and RodLaunchCat are
		// copied for every slot, while line and rod entries are copied only for slots within
		// ExtraSlot.
		for (int num5 = 1; num5 < 4; num5++)
		{
			if (NPBinding.CloudServices.HasKey("CatSelected" + num5))
			{
				EncryptedPlayerPrefs.SetInt("CatSelected" + num5, (int)NPBinding.CloudServices.GetLong("CatSelected" + num5));
			}
			if (NPBinding.CloudServices.HasKey("SelectedBait" + num5))
			{
				EncryptedPlayerPrefs.SetInt("SelectedBait" + num5, (int)NPBinding.CloudServices.GetLong("SelectedBait" + num5));
			}
			if (NPBinding.CloudServices.HasKey("SlotSelectedRod" + num5))
			{
				EncryptedPlayerPrefs.SetInt("SlotSelectedRod" + num5, (int)NPBinding.CloudServices.GetLong("SlotSelectedRod" + num5));
				Debug.Log((int)NPBinding.CloudServices.GetLong("SlotSelectedRod" + num5));
			}
			if (num5 - 1 <= EncryptedPlayerPrefs.GetInt("ExtraSlot"))
			{
				if (NPBinding.CloudServices.HasKey("SlotSelectedLine" + num5))
				{
					EncryptedPlayerPrefs.SetInt("SlotSelectedLine" + num5, (int)NPBinding.CloudServices.GetLong("SlotSelectedLine" + num5));
				}
				else
				{
					EncryptedPlayerPrefs.SetInt("SlotSelectedLine" + num5, 1);
				}
			}
			if (NPBinding.CloudServices.HasKey("RodLaunchCat" + num5))
			{
				EncryptedPlayerPrefs.SetInt("RodLaunchCat" + num5, (int)NPBinding.CloudServices.GetLong("RodLaunchCat" + num5));
			}
			for (int num6 = 1; num6 < 7; num6++)
			{
				if (num5 - 1 <= EncryptedPlayerPrefs.GetInt("ExtraSlot"))
				{
					// Keys are built as "Slot", slot number, "Rod", index, for example
					// "Slot2Rod5"; the Line keys below follow the same pattern.
					if (NPBinding.CloudServices.HasKey(string.Concat(new object[]
					{
						"Slot",
						num5,
						"Rod",
						num6
					})))
					{
						EncryptedPlayerPrefs.SetInt(string.Concat(new object[]
						{
							"Slot",
							num5,
							"Rod",
							num6
						}), (int)NPBinding.CloudServices.GetLong(string.Concat(new object[]
						{
							"Slot",
							num5,
							"Rod",
							num6
						})));
					}
					if (NPBinding.CloudServices.HasKey(string.Concat(new object[]
					{
						"Slot",
						num5,
						"Line",
						num6
					})))
					{
						EncryptedPlayerPrefs.SetInt(string.Concat(new object[]
						{
							"Slot",
							num5,
							"Line",
							num6
						}), (int)NPBinding.CloudServices.GetLong(string.Concat(new object[]
						{
							"Slot",
							num5,
							"Line",
							num6
						})));
					}
				}
			}
			for (int num7 = 1; num7 < 8; num7++)
			{
				if (num5 - 1 <= EncryptedPlayerPrefs.GetInt("ExtraSlot"))
				{
					if (NPBinding.CloudServices.HasKey(string.Concat(new object[]
					{
						"Slot",
						num5,
						"LineLife",
						num7
					})))
					{
						EncryptedPlayerPrefs.SetInt(string.Concat(new object[]
						{
							"Slot",
							num5,
							"LineLife",
							num7
						}), (int)NPBinding.CloudServices.GetLong(string.Concat(new object[]
						{
							"Slot",
							num5,
							"LineLife",
							num7
						})));
					}
					else
					{
						// In a qualifying slot, each of the 7 line-life entries missing from the
						// cloud defaults to 3.
						EncryptedPlayerPrefs.SetInt(string.Concat(new object[]
						{
							"Slot",
							num5,
							"LineLife",
							num7
						}), 3);
					}
				}
			}
		}
		for (int num8 = 1; num8 < 10; num8++)
		{
			if (NPBinding.CloudServices.HasKey("CatCharacter" + num8))
			{
				EncryptedPlayerPrefs.SetInt("CatCharacter" + num8, (int)NPBinding.CloudServices.GetLong("CatCharacter" + num8));
			}
		}
		// With RestoreSuccess at 1, the button turns gray on its next enable, and later presses do
		// nothing beyond the sound.
		EncryptedPlayerPrefs.SetInt("RestoreSuccess", 1);
		EncryptedPlayerPrefs.restoring = false;
		// Single mode unloads the current scene and loads the first scene in the build.
		SceneManager.LoadScene(0, LoadSceneMode.Single);
	}

	private void OnButtonPressed(string _buttonPressed)
	{
		// Matches by the localized label, so it relies on LocalizationText returning the same
		// string as when the dialog was built. Any other answer does nothing.
		if (_buttonPressed == LocalizationText.GetText("Yes"))
		{
			this.RestoreData();
		}
	}
}
