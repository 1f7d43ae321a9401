/*
 * Redeems typed promotional codes. Each edit of the input field calls ValueChangeCheck, which acts
 * once the text is eight characters long and compares it with every entry in codesWinner. The
 * matching index selects the reward and also ends the "UsedCode" key in EncryptedPlayerPrefs that
 * records redemption. A stored value of 4 or less lets CorrectCode grant the reward and write 5,
 * while a stored 5 routes to AlreadyUsed. The field choose carries the index from the check to the
 * coroutine. Rewards are currency, a cat and gear unlock with achievement progress, a level jump,
 * power-up charges, or power-up flags.
 */
using System.Collections;
using UnityEngine.UI;
using UnityEngine;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;

#pragma warning disable 0642

public class SecretCodes : MonoBehaviour
{
	/// <summary>
	/// Index of the matched code, set by ValueChangeCheck just before CorrectCode starts and read
	/// only by CorrectCode.
	/// </summary>
	private int choose;
	string errorCode = "T.T";

	public InputField codeText;
	public LevelButton levelButton;
	public GameLogic gameLogic;
	public AchievementButton catUnlocked, gearUnlocked;
	public PowerUpButton powerUp1, powerUp2, powerUp3, powerUp4, powerUp5, powerUp6;
	[HideInInspector]
	public string[] codesWinner;
	[HideInInspector]
	public List<int> noCaughtFishes;

	//Placeholder
	private Text placeholder;

	void Start()
	{
		// Every keystroke re-runs the code check, so no submit button is needed.
		codeText.onValueChanged.AddListener(delegate{ ValueChangeCheck(); }); 

		// Expects the input field's placeholder Text as the first child of this object's first
		// child.
		placeholder = transform.GetChild (0).GetChild (0).GetComponent<Text> ();

		// Seeds a 0, meaning unused, for keys 0 to 19 that do not exist yet, and leaves keys that
		// are already stored alone so that redeemed codes stay redeemed.
		for (int i = 0; i < 20; i++) 
		{
			if (!EncryptedPlayerPrefs.HasKey("UsedCode" + i))
				EncryptedPlayerPrefs.SetInt ("UsedCode" + i, 0);
		}
		
	}

	IEnumerator CorrectCode()
	{
		// Clears the flag before the burst, so coin particles from codes 0 to 6 come from
		// particlePosition, which is set to the input field's location.
		CoinParticle.direct = false;

		if (choose == 0)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild(0).position;
			CoinParticle.CallNonStaticEmission(200,2);
			EncryptedPlayerPrefs.SetInt ("UsedCode0", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);
			// Codes 0 to 6 differ only in their used key and the amounts added. For example, code
			// 2 adds 2500 coins and 40 jewels to whatever is already stored.
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 500);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 10);
			// Holds the ":D" for one second before the placeholder is cleared at the end. Codes 7
			// and up have no wait, so their placeholder is cleared in the same step.
			yield return new WaitForSeconds (1f);
		}
		else if (choose == 1)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild(0).position;
			CoinParticle.CallNonStaticEmission(200,2);
			EncryptedPlayerPrefs.SetInt ("UsedCode1", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 1000);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 20);
			yield return new WaitForSeconds (1f);
		}
		else if (choose == 2)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild(0).position;
			CoinParticle.CallNonStaticEmission(200,2);
			EncryptedPlayerPrefs.SetInt ("UsedCode2", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 2500);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 40);
			yield return new WaitForSeconds (1f);
		}
		else if (choose == 3)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild(0).position;
			CoinParticle.CallNonStaticEmission(200,2);
			EncryptedPlayerPrefs.SetInt ("UsedCode3", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 4500);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 80);
			yield return new WaitForSeconds (1f);
		}
		else if (choose == 4)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild(0).position;
			CoinParticle.CallNonStaticEmission(200,2);
			EncryptedPlayerPrefs.SetInt ("UsedCode4", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 9000);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 170);
			yield return new WaitForSeconds (1f);
		}
		else if (choose == 5)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild(0).position;
			CoinParticle.CallNonStaticEmission(200,2);
			EncryptedPlayerPrefs.SetInt ("UsedCode5", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 20000);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 350);
			yield return new WaitForSeconds (1f);
		}
		else if (choose == 6)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			CoinParticle.particlePosition = transform.GetChild(0).position;
			CoinParticle.CallNonStaticEmission(200,2);
			EncryptedPlayerPrefs.SetInt ("UsedCode6", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);
			EncryptedPlayerPrefs.SetInt ("coin_currency_ID", EncryptedPlayerPrefs.GetInt ("coin_currency_ID") + 50000);
			EncryptedPlayerPrefs.SetInt ("jewel_currency_ID", EncryptedPlayerPrefs.GetInt ("jewel_currency_ID") + 800);
			yield return new WaitForSeconds (1f);
		}
		else if (choose == 7)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode7", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);
			EncryptedPlayerPrefs.SetInt ("VIPMember", EncryptedPlayerPrefs.GetInt("VIPMember") + 2000);
			//Codigo extra para el cat 9
			if (EncryptedPlayerPrefs.GetInt("CatCharacter9") == 0)
				EncryptedPlayerPrefs.SetInt("CatCollection", EncryptedPlayerPrefs.GetInt("CatCollection") + 1);

			EncryptedPlayerPrefs.SetInt("CatCharacter9", 1);
			for (int i = 1; i < 4; i++)
			{
				if(EncryptedPlayerPrefs.GetInt("Slot" + i + "Rod6") == 0)
					EncryptedPlayerPrefs.SetInt("GearUnlock", EncryptedPlayerPrefs.GetInt("GearUnlock") + 1);

				if(EncryptedPlayerPrefs.GetInt("Slot" + i + "Line6") == 0)
					EncryptedPlayerPrefs.SetInt("GearUnlock", EncryptedPlayerPrefs.GetInt("GearUnlock") + 1);
			}

			EncryptedPlayerPrefs.SetInt("Slot1Rod6", 1);
			EncryptedPlayerPrefs.SetInt("Slot2Rod6", 1);
			EncryptedPlayerPrefs.SetInt("Slot3Rod6", 1);

			EncryptedPlayerPrefs.SetInt("Slot1Line6", 1);
			EncryptedPlayerPrefs.SetInt("Slot2Line6", 1);
			EncryptedPlayerPrefs.SetInt("Slot3Line6", 1);

			// Runs after the counters are written so that both achievement buttons read the new
			// totals.
			catUnlocked.AchievementProgressLogic();
			gearUnlocked.AchievementProgressLogic();

			//Logro
			double numStep = ((double)EncryptedPlayerPrefs.GetInt("CatCollection") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("Now the whole gang is complete!")) * 100.0f;

			// The report is asynchronous. The callback only logs the outcome and changes no saved
			// data.
			NPBinding.GameServices.ReportProgressWithGlobalID("Now the whole gang is complete!", numStep, (bool _success, string _error) => 
				{
					if (_success)
						Debug.Log("Achievement finished successfully.");
					else
						Debug.Log("Fail to report progress");
				});
		}
		else if (choose == 8)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode8", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);

			// Raises the player to one below the threshold and then lets CheckLevelUp handle it.
			// For example, Level 10 becomes 24, and FishestoLevel becomes quantities[24]. A player
			// already at 25 or above gets nothing beyond the code being marked used.
			if (EncryptedPlayerPrefs.GetInt ("Level") < 25) 
			{
				EncryptedPlayerPrefs.SetInt ("Level", 24);
				EncryptedPlayerPrefs.SetInt ("FishestoLevel", levelButton.quantities [EncryptedPlayerPrefs.GetInt ("Level")]);
				levelButton.CheckLevelUp ();
			}
		}
		else if (choose == 9)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode9", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);

			if (EncryptedPlayerPrefs.GetInt ("Level") < 35) 
			{
				EncryptedPlayerPrefs.SetInt ("Level", 34);
				EncryptedPlayerPrefs.SetInt ("FishestoLevel", levelButton.quantities [EncryptedPlayerPrefs.GetInt ("Level")]);
				levelButton.CheckLevelUp ();
			}
		}
		else if (choose == 10)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode10", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);

			if (EncryptedPlayerPrefs.GetInt ("Level") < 45) 
			{
				EncryptedPlayerPrefs.SetInt ("Level", 44);
				EncryptedPlayerPrefs.SetInt ("FishestoLevel", levelButton.quantities [EncryptedPlayerPrefs.GetInt ("Level")]);
				levelButton.CheckLevelUp ();
			}
		}
		else if (choose == 11)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode11", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);

			if (EncryptedPlayerPrefs.GetInt ("Level") < 55) 
			{
				EncryptedPlayerPrefs.SetInt ("Level", 54);
				EncryptedPlayerPrefs.SetInt ("FishestoLevel", levelButton.quantities [EncryptedPlayerPrefs.GetInt ("Level")]);
				levelButton.CheckLevelUp ();
			}
		}
		else if (choose == 12)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode12", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);

			if (EncryptedPlayerPrefs.GetInt ("Level") < 75) 
			{
				EncryptedPlayerPrefs.SetInt ("Level", 74);
				EncryptedPlayerPrefs.SetInt ("FishestoLevel", levelButton.quantities [EncryptedPlayerPrefs.GetInt ("Level")]);
				levelButton.CheckLevelUp ();
			}
		}
		else if (choose == 13)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode13", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);

			// Adds three charges, then spends one for each capture slot it fills below, so the net
			// gain is 3 minus the number of slots filled.
			EncryptedPlayerPrefs.SetInt ("PowerUp1", EncryptedPlayerPrefs.GetInt("PowerUp1") + 3);
			powerUp1.CheckPowerUp();

			char[] array = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();

			for (int i = 0; i < array.Length; i++)
			{
				// GetNumericValue returns -1 for a non-digit, so only '0' characters count. For
				// example, "1010" adds indices 1 and 3.
				if ((int)char.GetNumericValue (array [i]) == 0)
					noCaughtFishes.Add (i);
			}	


			// Fills only the capture slots 1 to 3 whose key already exists. Each pick is removed
			// from the list, so the slots filled in one pass get different fish, and filling stops
			// when the list is empty.
			for (int fishIndex = 1; fishIndex < 4; fishIndex ++) 
			{
				if (EncryptedPlayerPrefs.HasKey ("PossibleCaptureFish" + fishIndex) && noCaughtFishes.Count > 0) 
				{
					int temp = noCaughtFishes [Random.Range (0, noCaughtFishes.Count)];
					noCaughtFishes.Remove (temp);
					EncryptedPlayerPrefs.SetInt ("PossibleCaptureFish" + fishIndex, temp);
					EncryptedPlayerPrefs.SetInt ("PowerUp1", EncryptedPlayerPrefs.GetInt ("PowerUp1") - 1);
				}
			}
		}
		else if (choose == 14)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode14", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);

			EncryptedPlayerPrefs.SetInt ("PowerUp1", EncryptedPlayerPrefs.GetInt("PowerUp1") + 3);
			powerUp1.CheckPowerUp();

			char[] array = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();

			for (int i = 0; i < array.Length; i++)
			{
				if ((int)char.GetNumericValue (array [i]) == 0)
					noCaughtFishes.Add (i);
			}	


			for (int fishIndex = 1; fishIndex < 4; fishIndex ++) 
			{
				if (EncryptedPlayerPrefs.HasKey ("PossibleCaptureFish" + fishIndex) && noCaughtFishes.Count > 0) 
				{
					int temp = noCaughtFishes [Random.Range (0, noCaughtFishes.Count)];
					noCaughtFishes.Remove (temp);
					EncryptedPlayerPrefs.SetInt ("PossibleCaptureFish" + fishIndex, temp);
					EncryptedPlayerPrefs.SetInt ("PowerUp1", EncryptedPlayerPrefs.GetInt ("PowerUp1") - 1);
				}
			}
		}
		else if (choose == 15)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode15", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);

			EncryptedPlayerPrefs.SetInt ("PowerUp1", EncryptedPlayerPrefs.GetInt("PowerUp1") + 3);
			powerUp1.CheckPowerUp();

			char[] array = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();

			for (int i = 0; i < array.Length; i++)
			{
				if ((int)char.GetNumericValue (array [i]) == 0)
					noCaughtFishes.Add (i);
			}	


			for (int fishIndex = 1; fishIndex < 4; fishIndex ++) 
			{
				if (EncryptedPlayerPrefs.HasKey ("PossibleCaptureFish" + fishIndex) && noCaughtFishes.Count > 0) 
				{
					int temp = noCaughtFishes [Random.Range (0, noCaughtFishes.Count)];
					noCaughtFishes.Remove (temp);
					EncryptedPlayerPrefs.SetInt ("PossibleCaptureFish" + fishIndex, temp);
					EncryptedPlayerPrefs.SetInt ("PowerUp1", EncryptedPlayerPrefs.GetInt ("PowerUp1") - 1);
				}
			}
		}
		else if (choose == 16)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode16", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);

			// Codes 16 to 20 set a power-up flag to 1 instead of adding to it, so the stored value
			// is 1 whatever it was before.
			EncryptedPlayerPrefs.SetInt ("PowerUp2", 1);
			powerUp2.CheckPowerUp();
		}
		else if (choose == 17)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode17", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);

			EncryptedPlayerPrefs.SetInt ("PowerUp3", 1);
			powerUp3.CheckPowerUp();
		}
		else if (choose == 18)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode18", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);

			EncryptedPlayerPrefs.SetInt ("PowerUp4", 1);
			powerUp4.CheckPowerUp();
		}
		else if (choose == 19)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode19", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);

			EncryptedPlayerPrefs.SetInt ("PowerUp5", 1);
			powerUp5.CheckPowerUp();
		}
		else if (choose == 20)
		{
			codeText.text = ":D";
			placeholder.text = ":D";
			EncryptedPlayerPrefs.SetInt ("UsedCode20", 5);
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1.0f);

			EncryptedPlayerPrefs.SetInt ("PowerUp6", 1);
			powerUp6.CheckPowerUp();
		}

		// Runs after every branch, including a choose value that matches no branch, and leaves
		// codeText showing ":D".
		placeholder.text = string.Empty;
    }

	/// <summary>
	/// Shows a sad face and plays the second sound for half a second, then clears both the text and
	/// the placeholder so that a new code can be typed.
	/// </summary>
	IEnumerator AlreadyUsed()
	{
		codeText.text = ":(";
		placeholder.text = ":(";
		GetComponent<AudioFromAnim>().PlayAudioSFX(1,1.0f);

		yield return new WaitForSeconds (0.5f);
		codeText.text = string.Empty;
		placeholder.text = string.Empty;
	}

    public void ValueChangeCheck()
    {
        // Text of any other length is ignored, so nothing is checked until eight characters are
        // entered.
        if (codeText.text.Length == 8)
        {
			for (int i = 0; i < codesWinner.Length; i++)
			{
				if (codeText.text == codesWinner[i])
				{
					// Values from 0 to 4 count as unused. CorrectCode writes 5, and any value
					// above 5 matches neither branch and is ignored without feedback.
					if (EncryptedPlayerPrefs.GetInt("UsedCode" + i) <= 4)
					{
						choose = i;
						Debug.Log("Codigo Correcto");
						// Clears the typed code before the reward runs. CorrectCode then writes
						// ":D" into the field.
						codeText.text = null;
						StartCoroutine(CorrectCode());
					}
					else if (EncryptedPlayerPrefs.GetInt("UsedCode" + i) == 5)
					{
						StartCoroutine(AlreadyUsed());
					}
				}
			}
        }
	}
}
