/*
 * Lets the player end a cat slot's countdown early, either by watching a rewarded Unity Ads video
 * or by paying jewelCost from the stored jewel balance. EasyTouch handlers are attached in
 * OnEnable and removed in OnDisable and OnDestroy, and a release on this object picks the payment
 * route. Every successful route sets catButton.endTime to now, calls catButton.Finish and then
 * ReRollCatch, which stores a new possible catch and level for catSlot when the slot's stored
 * catch is -1. If the player has too few jewels, sound 1 plays and storeButton's ActivateStore
 * coroutine opens the store.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class PayCountDown : MonoBehaviour {

	Vector3 originalSize;

    /// <summary>
    /// catSlot is appended to every per-slot EncryptedPlayerPrefs key read or written here, for
    /// example "SelectedBait" + catSlot.
    /// </summary>
    public CatsButton catButton;
    public StoreButton storeButton;
    public int catSlot;

    public int jewelCost;

    /// <summary>
    /// Subscribing here and removing the handlers in OnDisable keeps exactly one subscription each
    /// time the object is re-enabled.
    /// </summary>
    void OnEnable () {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchUp += On_TouchUp;
    }   

    void Start() {

		originalSize = transform.localScale;

	}

    public void ShowRewardedAd() {
        // HandleShowResult runs once the ad closes. Only ShowResult.Finished grants the reward; a
        // skipped or failed ad changes nothing.
        var options = new ShowOptions { resultCallback = HandleShowResult };
        Advertisement.Show("rewardedVideo", options);
    }

    void HandleShowResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
                catButton.endTime = System.DateTime.Now;
                catButton.Finish();
                ReRollCatch();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    private void ReRollCatch() {
		// A new catch is rolled only when the stored value for this slot is -1, so any pending
		// catch is kept.
		if (EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catSlot) == -1) {
			int random = 0;
            int random2 = 0;
			int random3 = 0;
			// Climate 7 ignores the bait and the cat. Rolls 1–55 give -2 (55%), 56–65 give -3
			// (10%), 66–90 give DailyFishes0 (25%), 91–99 give a random climate fish (9%), and 100
			// gives the climate-based index (1%).
			if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
				// Random.Range with int arguments excludes the maximum, so every roll here is 1 to
				// 100 inclusive.
				random = Random.Range(1, 101);
				if (random <= 55) {
					random2 = -2;
				} else if (random > 55 && random <= 65) {
					random2 = -3;
				} else if (random > 65 && random <= (90)) {
                    random2 = EncryptedPlayerPrefs.GetInt("DailyFishes0");
                } else if (random > (90) && random <= 99) {
					random2 = GameLogic.Instance.climateFishes[Random.Range(0, GameLogic.Instance.climateFishes.Count)];
				} else {
					random2 = GameLogic.Instance.fishes.Count + (EncryptedPlayerPrefs.GetInt("ActualClimate") - 1);
				}
			} else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) == 0 && EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) - 2 != EncryptedPlayerPrefs.GetInt("ActualClimate")){
				random = Random.Range(1, 101);
				if (random < 47) {
					// Range(0, 5) yields 0 to 4, so one of the keys DailyFishes0 to DailyFishes4
					// is read.
					random2 = Random.Range(0, 5);
					random2 = EncryptedPlayerPrefs.GetInt("DailyFishes" + random2);
				} else if (random >= 47 && random < 82) {
					random2 = GameLogic.Instance.climateFishes[Random.Range(0, GameLogic.Instance.climateFishes.Count)];
				} else if (random >= 82 && random < 83) {
					random2 = GameLogic.Instance.fishes.Count + (EncryptedPlayerPrefs.GetInt("ActualClimate") - 1);
				} else if (random >= 83 && random < (95)) {
                    random2 = GameLogic.Instance.rareFishes[Random.Range(0, GameLogic.Instance.rareFishes.Count)];
				} else {
                    random2 = Random.Range(0, GameLogic.Instance.noClimateFishes.Count);
                    random2 = GameLogic.Instance.noClimateFishes[random2];
				}
			} else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) == 0 && EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) - 2 == EncryptedPlayerPrefs.GetInt("ActualClimate") || EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) == EncryptedPlayerPrefs.GetInt("ActualClimate") && EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) - 2 != EncryptedPlayerPrefs.GetInt("ActualClimate")) {
				random = Random.Range(1, 101);
				if (random < 48) {
					random2 = Random.Range(0, 5);
					random2 = EncryptedPlayerPrefs.GetInt("DailyFishes" + random2);
				} else if (random >= 48 && random < 72) {
					random2 = GameLogic.Instance.climateFishes[Random.Range(0, GameLogic.Instance.climateFishes.Count)];
				} else if (random >= 72 && random < 75) {
					random2 = GameLogic.Instance.fishes.Count + (EncryptedPlayerPrefs.GetInt("ActualClimate") - 1);
				} else if (random >= 75 && random < 100) {
                    random2 = GameLogic.Instance.rareFishes[Random.Range(0, GameLogic.Instance.rareFishes.Count)];
				} else {
                    random2 = Random.Range(0, GameLogic.Instance.noClimateFishes.Count);
                    random2 = GameLogic.Instance.noClimateFishes[random2];
				}
			} else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) == EncryptedPlayerPrefs.GetInt("ActualClimate") && EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) - 2 == EncryptedPlayerPrefs.GetInt("ActualClimate")) {
				random = Random.Range(1, 101);
				if (random < 46) {
					random2 = Random.Range(0, 5);
					random2 = EncryptedPlayerPrefs.GetInt("DailyFishes" + random2);
				} else if (random >= 46 && random < 56) {
					random2 = GameLogic.Instance.climateFishes[Random.Range(0, GameLogic.Instance.climateFishes.Count)];
				} else if (random >= 56 && random < 61) {
					random2 = GameLogic.Instance.fishes.Count + (EncryptedPlayerPrefs.GetInt("ActualClimate") - 1);
				} else if (random >= 61 && random < 97) {
                    random2 = GameLogic.Instance.rareFishes[Random.Range(0, GameLogic.Instance.rareFishes.Count)];
				} else {
                    random2 = Random.Range(0, GameLogic.Instance.noClimateFishes.Count);
                    random2 = GameLogic.Instance.noClimateFishes[random2];
				}
			} else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) != 0 && EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) != EncryptedPlayerPrefs.GetInt("ActualClimate") && EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) - 2 != EncryptedPlayerPrefs.GetInt("ActualClimate")) {
				random = Random.Range(1, 101);
				if (random < 48) {
					random2 = Random.Range(0, 5);
					random2 = EncryptedPlayerPrefs.GetInt("DailyFishes" + random2);
				} else if (random >= 48 && random < 85) {
					random2 = GameLogic.Instance.climateFishes[Random.Range(0, GameLogic.Instance.climateFishes.Count)];
				} else if (random == 85) {
					random2 = GameLogic.Instance.fishes.Count + (EncryptedPlayerPrefs.GetInt("ActualClimate") - 1);
				} else if (random >= 86 && random < 96) {
                    random2 = GameLogic.Instance.rareFishes[Random.Range(0, GameLogic.Instance.rareFishes.Count)];
				} else {
                    random2 = Random.Range(0, GameLogic.Instance.noClimateFishes.Count);
                    random2 = GameLogic.Instance.noClimateFishes[random2];
				}
			} else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) != 0 && EncryptedPlayerPrefs.GetInt("SelectedBait" + catSlot) != EncryptedPlayerPrefs.GetInt("ActualClimate") && EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) - 2 == EncryptedPlayerPrefs.GetInt("ActualClimate")) {
				random = Random.Range(1, 101);
				if (random < 49) {
					random2 = Random.Range(0, 5);
					random2 = EncryptedPlayerPrefs.GetInt("DailyFishes" + random2);
				} else if (random >= 49 && random < 76) {
					random2 = GameLogic.Instance.climateFishes[Random.Range(0, GameLogic.Instance.climateFishes.Count)];
				} else if (random >= 76 && random < 79) {
					random2 = GameLogic.Instance.fishes.Count + (EncryptedPlayerPrefs.GetInt("ActualClimate") - 1);
				} else if (random >= 79 && random < 100) {
                    random2 = GameLogic.Instance.rareFishes[Random.Range(0, GameLogic.Instance.rareFishes.Count)];
                } else {
                    random2 = Random.Range(0, GameLogic.Instance.noClimateFishes.Count);
                    random2 = GameLogic.Instance.noClimateFishes[random2];
				}
			}
			// Level roll: 1–50 gives 1, 51–85 gives 2, and 86–100 gives 3. For example, a roll of
			// 70 gives level 2.
			random3 = Random.Range(1, 101);
			if (random3 <= 50) {
				random3 = 1;
			} else if (random3 >= 51 && random3 <= 85) {
				random3 = 2;
			} else if (random3 > 85) {
				random3 = 3;
			}
			// Any catch index at or beyond fishes.Count, such as the climate-based index, always
			// gets level 3 whatever was rolled.
			if (random2 >= GameLogic.Instance.fishes.Count) {
				random3 = 3;
			}
			// Catch and level are written together. Once the catch is no longer -1, the check at
			// the top skips further rolls for this slot.
			EncryptedPlayerPrefs.SetInt("PossibleCaptureFish" + catSlot, random2);
			EncryptedPlayerPrefs.SetInt("PossibleLevelFish" + catSlot, random3);
		}
	}


    void On_TouchStart(Gesture gesture) {
        // Only the first finger on this object counts; it shrinks the button to 80% while held.
        if (gesture.pickObject == gameObject && gesture.fingerIndex == 0) {
            transform.localScale *= 0.8f;
        }
    }

    void On_TouchUp(Gesture gesture) {
        if (gesture.pickObject == gameObject && gesture.fingerIndex == 0) {
            transform.localScale = originalSize;
            // The ad route is offered only when the stored value mod 3 is 2. For example, 5 takes
            // the ad route and 6 goes straight to jewels.
            if (EncryptedPlayerPrefs.GetInt("RodLaunchCat" + catSlot) % 3 == 2) { // Anuncio
                // With no connection, or no ad ready, the same jewel payment is used instead.
                if (Application.internetReachability != NetworkReachability.NotReachable) {
                    if (Advertisement.IsReady("rewardedVideo")) {
                        ShowRewardedAd();
                    } else {
                        if (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") >= jewelCost) {
                            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
                            // The collider is switched off on jewel payments only; after a
                            // finished ad it stays enabled.
                            GetComponent<BoxCollider2D>().enabled = false;
                            // The balance is read, reduced and written back. The >= check above
                            // keeps it from going below zero.
                            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") - jewelCost);
                            catButton.endTime = System.DateTime.Now;
                            catButton.Finish();
                            ReRollCatch();
                        } else {
                            GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1);
                            storeButton.StartCoroutine(storeButton.ActivateStore());
                        }
                    }
                } else {
                    if (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") >= jewelCost) {
                        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
                        GetComponent<BoxCollider2D>().enabled = false;
                        EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") - jewelCost);
                        catButton.endTime = System.DateTime.Now;
                        catButton.Finish();
                        ReRollCatch();
                    } else {
                        GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1);
                        storeButton.StartCoroutine(storeButton.ActivateStore());
                    }
                }
            } else {
                if (EncryptedPlayerPrefs.GetInt("jewel_currency_ID") >= jewelCost) {
                    GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
                    GetComponent<BoxCollider2D>().enabled = false;
                    EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") - jewelCost);
                    // Only this non-ad branch cancels catButton's local notification before
                    // finishing.
                    catButton.CancelLocalNotification();
                    catButton.endTime = System.DateTime.Now;
                    catButton.Finish();
                    ReRollCatch();
                } else {
                    GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1);
                    storeButton.StartCoroutine(storeButton.ActivateStore());
                }
            }
        }

    }

    void OnDisable() {
        // Removing a handler that is not subscribed does nothing in C#, so running both OnDisable
        // and OnDestroy is harmless.
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }
    void OnDestroy() {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }
}
