/*
 * Task panel button that either claims a completed task or skips the current one by watching a
 * rewarded ad. "Steps" holds what is left of the task. At zero or below, releasing the button pays
 * taskValue coins and assigns a new task. Otherwise it plays an ad, and only a finished ad assigns
 * a new task, with no payment. ChangeComponents picks the next "ActualTask", stores its target in
 * "Steps" and rewrites the button and panel texts, relying on fixed child indices of taskButton
 * and of this object's parent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class CollectWatchTask : MonoBehaviour
{
	/// <summary>
	/// Captured in Start. It also restores the panel child at index 2, so that child must start at
	/// the same scale as this button.
	/// </summary>
	private Vector3 originalSize;

	public GameObject taskButton;

	public CancelTask cancelTask;

	public Material pixelPerfect;

	public Material blackWhite;

	/// <summary>
	/// Candidate task ids for the next pick, rebuilt on each ChangeComponents call.
	/// </summary>
	private List<int> assignTask;

	/// <summary>
	/// Coin reward per task, indexed by ActualTask - 1, so it needs at least 18 entries for ids 1
	/// to 18.
	/// </summary>
	public int[] taskValue;

	private void OnEnable()
	{
		// A finished task can always be claimed. Otherwise the button works only while online with
		// a rewarded ad loaded.
		if (EncryptedPlayerPrefs.GetInt("Steps") <= 0)
		{
			GetComponent<BoxCollider2D>().enabled = true;
			GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
		}
		else if (Application.internetReachability != 0)
		{
			if (Advertisement.IsReady("rewardedVideo"))
			{
				GetComponent<BoxCollider2D>().enabled = true;
				GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
			}
			else
			{
				GetComponent<BoxCollider2D>().enabled = false;
				GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
			}
		}
		else
		{
			GetComponent<BoxCollider2D>().enabled = false;
			GetComponent<SpriteRenderer>().sharedMaterial = blackWhite;
		}
		// Seeds the counter that ChangeComponents increments.
		if (!EncryptedPlayerPrefs.HasKey("TotalTask"))
		{
			EncryptedPlayerPrefs.SetInt("TotalTask", 0);
		}
	}

	public void ShowRewardedAd()
	{
		ShowOptions options = new ShowOptions
		{
			resultCallback = HandleShowResult
		};
		Advertisement.Show("rewardedVideo", options);
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// Only a finished ad assigns a new task. A skipped or failed ad leaves the current task in
		// place.
		case ShowResult.Finished:
			ChangeComponents();
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	private void Start()
	{
		originalSize = base.transform.localScale;
	}

	private void ChangeComponents()
	{
		assignTask = new List<int>();
		// Counts task changes. Calls 1 to 8 draw from a pool. The 9th call reaches 9, takes the
		// else branch and resets the counter to 0, so every ninth change gives a special task.
		EncryptedPlayerPrefs.SetInt("TotalTask", EncryptedPlayerPrefs.GetInt("TotalTask") + 1);
		if (EncryptedPlayerPrefs.GetInt("TotalTask") < 9)
		{
			// Each pool leaves out the current task's group, so the next task is of a different
			// kind. Tasks 5 to 7 join only when RodLaunches is above 3, and 8 to 10, 17 and 18
			// never appear in a pool. For example, ActualTask 3 with RodLaunches 2 draws from 1, 2
			// and 11 to 16.
			if (EncryptedPlayerPrefs.GetInt("ActualTask") == 1 || EncryptedPlayerPrefs.GetInt("ActualTask") == 2)
			{
				if (EncryptedPlayerPrefs.GetInt("RodLaunches") <= 3)
				{
					assignTask = new List<int>
					{
						3,
						4,
						11,
						12,
						13,
						14,
						15,
						16
					};
				}
				else
				{
					assignTask = new List<int>
					{
						3,
						4,
						5,
						6,
						7,
						11,
						12,
						13,
						14,
						15,
						16
					};
				}
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt("ActualTask") == 4)
			{
				if (EncryptedPlayerPrefs.GetInt("RodLaunches") <= 3)
				{
					assignTask = new List<int>
					{
						1,
						2,
						11,
						12,
						13,
						14,
						15,
						16
					};
				}
				else
				{
					assignTask = new List<int>
					{
						1,
						2,
						5,
						6,
						7,
						11,
						12,
						13,
						14,
						15,
						16
					};
				}
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 5 || EncryptedPlayerPrefs.GetInt("ActualTask") == 6 || EncryptedPlayerPrefs.GetInt("ActualTask") == 7)
			{
				// Tasks 5 to 7 get the same pool whatever RodLaunches is, since their own group is
				// already left out.
				assignTask = new List<int>
				{
					1,
					2,
					3,
					4,
					11,
					12,
					13,
					14,
					15,
					16
				};
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 8 || EncryptedPlayerPrefs.GetInt("ActualTask") == 9 || EncryptedPlayerPrefs.GetInt("ActualTask") == 10)
			{
				if (EncryptedPlayerPrefs.GetInt("RodLaunches") <= 3)
				{
					assignTask = new List<int>
					{
						1,
						2,
						3,
						4,
						11,
						12,
						13,
						14,
						15,
						16
					};
				}
				else
				{
					assignTask = new List<int>
					{
						1,
						2,
						3,
						4,
						5,
						6,
						7,
						11,
						12,
						13,
						14,
						15,
						16
					};
				}
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 11 || EncryptedPlayerPrefs.GetInt("ActualTask") == 12 || EncryptedPlayerPrefs.GetInt("ActualTask") == 13)
			{
				if (EncryptedPlayerPrefs.GetInt("RodLaunches") <= 3)
				{
					assignTask = new List<int>
					{
						1,
						2,
						3,
						4,
						14,
						15,
						16
					};
				}
				else
				{
					assignTask = new List<int>
					{
						1,
						2,
						3,
						4,
						5,
						6,
						7,
						14,
						15,
						16
					};
				}
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 14 || EncryptedPlayerPrefs.GetInt("ActualTask") == 15 || EncryptedPlayerPrefs.GetInt("ActualTask") == 16)
			{
				if (EncryptedPlayerPrefs.GetInt("RodLaunches") <= 3)
				{
					assignTask = new List<int>
					{
						1,
						2,
						3,
						4,
						11,
						12,
						13
					};
				}
				else
				{
					assignTask = new List<int>
					{
						1,
						2,
						3,
						4,
						5,
						6,
						7,
						11,
						12,
						13
					};
				}
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 17 || EncryptedPlayerPrefs.GetInt("ActualTask") == 18)
			{
				if (EncryptedPlayerPrefs.GetInt("RodLaunches") <= 3)
				{
					assignTask = new List<int>
					{
						1,
						2,
						3,
						4,
						11,
						12,
						13,
						14,
						15,
						16
					};
				}
				else
				{
					assignTask = new List<int>
					{
						1,
						2,
						3,
						4,
						5,
						6,
						7,
						11,
						12,
						13,
						14,
						15,
						16
					};
				}
			}
			// The int upper bound of Range is exclusive, so any index in the pool can come out.
			// This needs ActualTask in 1 to 18, since otherwise assignTask is still the empty list
			// made above and has no index to take.
			EncryptedPlayerPrefs.SetInt("ActualTask", assignTask[UnityEngine.Random.Range(0, assignTask.Count)]);
		}
		else
		{
			EncryptedPlayerPrefs.SetInt("TotalTask", 0);
			// From Level 5, a coin flip picks task 17 or 18 (25% each). Otherwise, and below Level
			// 5, ExtraSlot 0, 1 or 2 selects task 8, 9 or 10. Any other ExtraSlot leaves
			// ActualTask unchanged.
			if (EncryptedPlayerPrefs.GetInt("Level") >= 5)
			{
				int num = UnityEngine.Random.Range(0, 2);
				if (num == 0)
				{
					num = UnityEngine.Random.Range(0, 2);
					if (num == 0)
					{
						EncryptedPlayerPrefs.SetInt("ActualTask", 17);
					}
					else
					{
						EncryptedPlayerPrefs.SetInt("ActualTask", 18);
					}
				}
				else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 0)
				{
					EncryptedPlayerPrefs.SetInt("ActualTask", 8);
				}
				else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 1)
				{
					EncryptedPlayerPrefs.SetInt("ActualTask", 9);
				}
				else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 2)
				{
					EncryptedPlayerPrefs.SetInt("ActualTask", 10);
				}
			}
			else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 0)
			{
				EncryptedPlayerPrefs.SetInt("ActualTask", 8);
			}
			else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 1)
			{
				EncryptedPlayerPrefs.SetInt("ActualTask", 9);
			}
			else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 2)
			{
				EncryptedPlayerPrefs.SetInt("ActualTask", 10);
			}
		}
		// Sets the target count for the chosen task, so task 5 needs 300 and task 3 needs 2. Every
		// id from 1 to 18 has a value here.
		if (EncryptedPlayerPrefs.GetInt("ActualTask") == 1 || EncryptedPlayerPrefs.GetInt("ActualTask") == 15)
		{
			EncryptedPlayerPrefs.SetInt("Steps", 75);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 2)
		{
			EncryptedPlayerPrefs.SetInt("Steps", 150);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 3)
		{
			EncryptedPlayerPrefs.SetInt("Steps", 2);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 4)
		{
			EncryptedPlayerPrefs.SetInt("Steps", 3);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 5)
		{
			EncryptedPlayerPrefs.SetInt("Steps", 300);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 6)
		{
			EncryptedPlayerPrefs.SetInt("Steps", 500);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 7)
		{
			EncryptedPlayerPrefs.SetInt("Steps", 900);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 8 || EncryptedPlayerPrefs.GetInt("ActualTask") == 17)
		{
			EncryptedPlayerPrefs.SetInt("Steps", 1);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 9 || EncryptedPlayerPrefs.GetInt("ActualTask") == 18)
		{
			EncryptedPlayerPrefs.SetInt("Steps", 2);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 10)
		{
			EncryptedPlayerPrefs.SetInt("Steps", 3);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 11 || EncryptedPlayerPrefs.GetInt("ActualTask") == 14)
		{
			EncryptedPlayerPrefs.SetInt("Steps", 50);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 12 || EncryptedPlayerPrefs.GetInt("ActualTask") == 16)
		{
			EncryptedPlayerPrefs.SetInt("Steps", 100);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 13)
		{
			EncryptedPlayerPrefs.SetInt("Steps", 150);
		}
		// Updates the task button from the new state, then clears its Task animator flag and hides
		// its first child's sprite.
		taskButton.GetComponent<TaskButton>().SetTag();
		taskButton.GetComponent<Animator>().SetBool("Task", value: false);
		taskButton.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
		base.transform.parent.GetChild(2).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("WatchAd");
		base.transform.parent.GetChild(3).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("CurrentTask");
		base.transform.parent.GetChild(5).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("TaskText");
		// The reward label shows taskValue for the new task, so task 5 shows "x" followed by
		// taskValue[4].
		base.transform.parent.GetChild(10).GetComponent<EasyFontTextMesh>().Text = "x" + taskValue[EncryptedPlayerPrefs.GetInt("ActualTask") - 1];
		// Mission text is chosen by task group, with "#" replaced by the Steps target. Ids 8 to 10
		// fall through to Mission4. Only ids 1 and 2 use a separate "Mission1-2" text on the
		// panel.
		if (EncryptedPlayerPrefs.GetInt("ActualTask") <= 2)
		{
			taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission1").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
			base.transform.parent.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission1-2").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt("ActualTask") == 4)
		{
			taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission2").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
			base.transform.parent.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission2").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 5 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 7)
		{
			taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission3").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
			base.transform.parent.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission3").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 11 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 13)
		{
			taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission5").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
			base.transform.parent.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission5").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 14 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 16)
		{
			taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission6").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
			base.transform.parent.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission6").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 17 || EncryptedPlayerPrefs.GetInt("ActualTask") == 18)
		{
			taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission7").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
			base.transform.parent.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission7").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
		}
		else
		{
			taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission4").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
			base.transform.parent.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission4").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
		}
		// Re-enables the collider that OnMouseUp disabled, once the new task is fully set up.
		GetComponent<BoxCollider2D>().enabled = true;
	}

	private void OnMouseDown()
	{
		base.transform.localScale *= 0.8f;
		// Child 2 of the parent shrinks together with the button.
		base.transform.parent.GetChild(2).localScale *= 0.8f;
	}

	private void OnMouseUp()
	{
		base.transform.localScale = originalSize;
		// Keeps further releases from running this again until ChangeComponents or the next
		// OnEnable turns the collider back on.
		GetComponent<BoxCollider2D>().enabled = false;
		base.transform.parent.GetChild(2).localScale = originalSize;
		if (EncryptedPlayerPrefs.GetInt("Steps") <= 0)
		{
			CoinParticle.particlePosition = base.transform.position;
			CoinParticle.direct = false;
			CoinParticle.CallNonStaticEmission(10, 1);
			GetComponent<AudioFromAnim>().PlayAudioSFX(1);
			// The reward is read with the finished task's id before ChangeComponents replaces
			// ActualTask. Swapping the order would pay the next task's value instead.
			EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + taskValue[EncryptedPlayerPrefs.GetInt("ActualTask") - 1]);
			ChangeComponents();
			// Runs on cancelTask, so the coroutine belongs to that component rather than this one.
			cancelTask.StartCoroutine(cancelTask.DeactivateBanner());
		}
		else
		{
			GetComponent<AudioFromAnim>().PlayAudioSFX(0);
			// An unfinished task plays a sound and the ad, and HandleShowResult takes over when
			// the ad ends.
			ShowRewardedAd();
		}
	}
}
