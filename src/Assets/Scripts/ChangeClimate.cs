/*
 * Button that lets the player trade a rewarded video ad for a new climate. Its material shows
 * whether an ad can be played. A tap shrinks it, and releasing it restores its scale and plays the
 * ad when one is ready. A finished ad picks a new climate and stores it under "ActualClimate". It
 * then raises the flag on cancelWeather and hides this button and one sibling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class ChangeClimate : MonoBehaviour
{
	/// <summary>
	/// Scale captured in Start and restored on mouse release, undoing the 80% press shrink.
	/// </summary>
	private Vector3 originalSize;

	public Material pixelPerfect;

	public Material blackWhite;

	public ClimateLogic climateLogic;

	public CancelWeather cancelWeather;

	private int random;

	private int randomClimate;

	private List<int> dayClimates;

	private List<int> nightClimates;

	private void OnEnable()
	{
		// Any reachability other than NotReachable counts as online. Offline, or with no ad
		// loaded, the button shows the blackWhite material.
		if (Application.internetReachability != 0)
		{
			if (Advertisement.IsReady("rewardedVideo"))
			{
				GetComponent<SpriteRenderer>().material = pixelPerfect;
			}
			else
			{
				GetComponent<SpriteRenderer>().material = blackWhite;
			}
		}
		else
		{
			GetComponent<SpriteRenderer>().material = blackWhite;
		}
	}

	private void Start()
	{
		originalSize = base.transform.localScale;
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
		case ShowResult.Finished:
		{
			Debug.Log("The ad was successfully shown.");
			random = UnityEngine.Random.Range(0, 101);
			// Local time as an HHmm integer, so 14:35 gives 1435. From 600 to 1759 (06:00 to
			// 17:59) the odd climate of a pair is picked, and at other times the even one.
			int num = int.Parse(DateTime.Now.ToString("HHmm"));
			if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 2)
			{
				// The int upper bound of Range is exclusive, so this gives 0 to 45. Values up to
				// 30 (31 of the 46) give 3 or 4, and the rest give 5 or 6. The current pair is
				// never picked again.
				random = UnityEngine.Random.Range(0, 46);
				if (random <= 30)
				{
					if (num >= 600 && num <= 1759)
					{
						randomClimate = 3;
					}
					else
					{
						randomClimate = 4;
					}
				}
				else if (num >= 600 && num <= 1759)
				{
					randomClimate = 5;
				}
				else
				{
					randomClimate = 6;
				}
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
			{
				random = UnityEngine.Random.Range(0, 71);
				if (random <= 55)
				{
					if (num >= 600 && num <= 1759)
					{
						randomClimate = 1;
					}
					else
					{
						randomClimate = 2;
					}
				}
				else if (num >= 600 && num <= 1759)
				{
					randomClimate = 5;
				}
				else
				{
					randomClimate = 6;
				}
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 5 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 6)
			{
				random = UnityEngine.Random.Range(0, 85);
				if (random <= 55)
				{
					if (num >= 600 && num <= 1759)
					{
						randomClimate = 1;
					}
					else
					{
						randomClimate = 2;
					}
				}
				else if (num >= 600 && num <= 1759)
				{
					randomClimate = 3;
				}
				else
				{
					randomClimate = 4;
				}
			}
			// If ActualClimate held none of 1 to 6, no branch ran, and randomClimate keeps its
			// last value (0 before any pick).
			EncryptedPlayerPrefs.SetInt("ActualClimate", randomClimate);
			cancelWeather.changeClimate = true;
			// The coroutine runs on cancelWeather, so deactivating this object two lines below
			// does not stop it.
			cancelWeather.StartCoroutine(cancelWeather.DeactivateBanner());
			base.transform.parent.GetChild(8).gameObject.SetActive(false);
			base.gameObject.SetActive(false);
			break;
		}
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	private void OnMouseDown()
	{
		base.transform.localScale *= 0.8f;
		if (Application.internetReachability != 0 && Advertisement.IsReady("rewardedVideo"))
		{
			GetComponent<SpriteRenderer>().material = pixelPerfect;
		}
		else
		{
			GetComponent<SpriteRenderer>().material = blackWhite;
		}
	}

	private void OnMouseUp()
	{
		base.transform.localScale = originalSize;
		if (Application.internetReachability != 0 && Advertisement.IsReady("rewardedVideo"))
		{
			ShowRewardedAd();
		}
		else
		{
			GetComponent<SpriteRenderer>().material = blackWhite;
		}
	}
}
