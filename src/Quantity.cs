/*
 * Drives a currency display: it picks a layout for the screen and animates two number labels
 * toward the stored coin and jewel balances. Awake and OnEnable both read the device model and the
 * main camera's width-to-height aspect, choose one Animator flag and a sprite, and clear the other
 * flags. OnEnable then subscribes to the balance-changed event and starts a count coroutine for
 * each label. The handler restarts the count only for a label that no longer matches its stored
 * value. OnDisable and OnDestroy remove the subscription again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class Quantity : MonoBehaviour {

	/// <summary>
	/// Only the branch that sets the iPhoneX flag assigns this sprite; every other branch assigns
	/// normalSprite.
	/// </summary>
	public Sprite iphonexSprite;
	public Sprite normalSprite;
	/// <summary>
	/// Runs once before the first OnEnable; with no Animator on this object the whole chain is
	/// skipped and the sprite is left as it is. The first matching branch wins, so branch order
	/// decides which flag is set.
	/// </summary>
	void Awake(){
		if (GetComponent<Animator> () != null) {
			// Any model string containing iPhone but not iPhone10 lands here whatever its aspect,
			// as does an aspect from 1.7 to 1.8 (1920x1080 gives 1.778). This branch sets every
			// layout flag to false.
			if ((SystemInfo.deviceModel.Contains ("iPhone") //IPHONE
			    && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f)) {
				GetComponent<SpriteRenderer> ().sprite = normalSprite;
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", false);
				GetComponent<Animator>().SetBool("5:3", false);

			} else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f) {
				GetComponent<SpriteRenderer>().sprite = normalSprite;
				GetComponent<Animator>().SetBool("1610", true);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", false);
				GetComponent<Animator>().SetBool("5:3", false);

			} else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f) {
				GetComponent<SpriteRenderer> ().sprite = normalSprite;
				GetComponent<Animator>().SetBool("5:3",true);
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", false);
			} else if (Camera.main.aspect == 2f) {
				GetComponent<SpriteRenderer> ().sprite = normalSprite;
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", true);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", false);
				GetComponent<Animator>().SetBool("5:3", false);

			} else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f) {
				GetComponent<SpriteRenderer> ().sprite = normalSprite;
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", true);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", false);
				GetComponent<Animator>().SetBool("5:3", false);

			} else if (SystemInfo.deviceModel.Contains ("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17f )) {
				GetComponent<SpriteRenderer> ().sprite = iphonexSprite;
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", true);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", false);
				GetComponent<Animator>().SetBool("5:3", false);

			} else if (SystemInfo.deviceModel.Contains ("iPad") || Camera.main.aspect >= 1.34f) {
				GetComponent<SpriteRenderer> ().sprite = normalSprite;
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", true);
				GetComponent<Animator>().SetBool("141:1", false);
				GetComponent<Animator>().SetBool("5:3", false);

			} else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f) {
				GetComponent<SpriteRenderer> ().sprite = normalSprite;
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", true);
				GetComponent<Animator>().SetBool("5:3", false);

			} 
		}
	}

	/// <summary>
	/// Repeats the layout choice on every activation, not only the first one. It then hooks the
	/// balance event and animates both labels from what they show toward the stored balances.
	/// </summary>
	void OnEnable() {

		if (GetComponent<Animator> () != null) {
			if ((SystemInfo.deviceModel.Contains ("iPhone") //IPHONE
				&& !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f)) {
				GetComponent<SpriteRenderer> ().sprite = normalSprite;
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", false);
				GetComponent<Animator>().SetBool("5:3", false);

			} else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f) {
				GetComponent<SpriteRenderer>().sprite = normalSprite;
				GetComponent<Animator>().SetBool("1610", true);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", false);
				GetComponent<Animator>().SetBool("5:3", false);

			} else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f) {
				GetComponent<SpriteRenderer> ().sprite = normalSprite;
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", false);
				GetComponent<Animator>().SetBool("5:3", true);

			} else if (Camera.main.aspect == 2f) {
				GetComponent<SpriteRenderer> ().sprite = normalSprite;
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", true);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", false);
				GetComponent<Animator>().SetBool("5:3", false);

			} else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f) {
				GetComponent<SpriteRenderer> ().sprite = normalSprite;
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", true);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", false);
				GetComponent<Animator>().SetBool("5:3", false);

			} else if (SystemInfo.deviceModel.Contains ("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17f )) {
				GetComponent<SpriteRenderer> ().sprite = iphonexSprite;
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", true);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", false);
				GetComponent<Animator>().SetBool("5:3", false);

			} else if (SystemInfo.deviceModel.Contains ("iPad") || Camera.main.aspect <= 1.34f) {
				GetComponent<SpriteRenderer> ().sprite = normalSprite;
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", true);
				GetComponent<Animator>().SetBool("141:1", false);
				GetComponent<Animator>().SetBool("5:3", false);

			} else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f) {
				GetComponent<SpriteRenderer> ().sprite = normalSprite;
				GetComponent<Animator>().SetBool("1610", false);
				GetComponent<Animator>().SetBool("18:9", false);
				GetComponent<Animator>().SetBool("samsung", false);
				GetComponent<Animator>().SetBool("iPhoneX", false);
				GetComponent<Animator>().SetBool("iPad", false);
				GetComponent<Animator>().SetBool("141:1", true);
				GetComponent<Animator>().SetBool("5:3", false);

			}
		}



		// Init is called before the subscription and before either ChangeValue reads a balance.
		EncryptedPlayerPrefs.Init ();
		// Each enable adds one subscription, and the matching removal in OnDisable keeps them
		// paired.
		EncryptedPlayerPrefs.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
		// Child 1 holds the jewel label and child 0 the coin label; OnCurrencyBalanceChanged uses
		// the same indices.
		StartCoroutine(ChangeValue (transform.GetChild (1).GetComponent<EasyFontTextMesh> (), "jewel_currency_ID"));
		StartCoroutine(ChangeValue (transform.GetChild (0).GetComponent<EasyFontTextMesh> (), "coin_currency_ID"));

	}

	/// <summary>
	/// Compares each label with its stored balance formatted with N0, the format ChangeValue
	/// writes. A count restarts only for the currency whose text differs, so an unchanged label is
	/// left alone.
	/// </summary>
	void OnCurrencyBalanceChanged ()
	{
		if (transform.GetChild (0).GetComponent<EasyFontTextMesh> ().Text != EncryptedPlayerPrefs.GetInt ("coin_currency_ID").ToString ("N0")) {
			StartCoroutine (ChangeValue (transform.GetChild (0).GetComponent<EasyFontTextMesh> (), "coin_currency_ID"));
		}
		if (transform.GetChild (1).GetComponent<EasyFontTextMesh> ().Text != EncryptedPlayerPrefs.GetInt ("jewel_currency_ID").ToString ("N0")) {
			StartCoroutine (ChangeValue (transform.GetChild (1).GetComponent<EasyFontTextMesh> (), "jewel_currency_ID"));
		}
	}

	/// <summary>
	/// Counts a label from the number it currently shows to the stored value for key, writing one
	/// step per frame until they are equal.
	/// </summary>
	IEnumerator ChangeValue (EasyFontTextMesh text, string key)
	{
		// The label must already hold an integer, possibly with group separators. Both the current
		// culture's separator and commas are stripped first, and int.Parse throws on empty or
		// non-numeric text.
		int numberStart = int.Parse (text.Text.Replace(CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator, string.Empty).Replace(",", string.Empty));
		int numberEnd = EncryptedPlayerPrefs.GetInt (key);
		// spd grows by the frame time each frame and reaches 1 after about one second. Mathf.Lerp
		// clamps t at 1, so the loop then lands exactly on numberEnd and stops.
		float spd = 0;
		while (numberStart != numberEnd)
		{
			spd += Time.deltaTime/1f;
			// numberStart is fed back in, so each step covers a growing fraction of the remaining
			// gap. From 0 to 1000 with 0.016 s frames: spd 0.016 gives 16, then spd 0.032 gives
			// round(16 + 984 × 0.032) = 47.
			numberStart = Mathf.RoundToInt(Mathf.Lerp(numberStart, numberEnd, spd ));
			text.Text = numberStart.ToString ("N0");
			// Yields until the end of the frame, so one intermediate value is shown per rendered
			// frame.
			yield return new WaitForEndOfFrame ();
		}
	}

	/// <summary>
	/// Clears the Enter flag only when the parent's name contains Aqua; otherwise it does nothing.
	/// </summary>
	void OutCount(){
		if (transform.parent.name.Contains ("Aqua")) {
			GetComponent<Animator>().SetBool("Enter", false);
		}
	}

	/// <summary>
	/// Removing a handler that is not subscribed has no effect on a C# event, so OnDestroy
	/// repeating this after OnDisable changes nothing.
	/// </summary>
	void OnDisable() {
		EncryptedPlayerPrefs.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
	}

	void OnDestroy() {
		EncryptedPlayerPrefs.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
	}
}
