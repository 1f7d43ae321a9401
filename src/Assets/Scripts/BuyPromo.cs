/*
 * Shrinks the button while it is pressed and, on release, asks IAPManager to buy the consumable
 * product chosen by promoNumber, but only on Android or iOS devices. OnEnable also sets the
 * label's font size for the saved language.
 */
using UnityEngine;

public class BuyPromo : MonoBehaviour 
{
	private Vector3 originalSize;
	public int promoNumber;

	/// <summary>
	/// Runs on every enable, so a language saved while the button was hidden takes effect the next
	/// time it is shown. Language 1 or 2 gives 0.48, 6 or 7 gives 0.5, 9 gives 0.59, and any other
	/// value, including 0 for an unset key, gives 0.63.
	/// </summary>
	void OnEnable()
	{
        if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 2)
			transform.GetChild (0).GetComponent<EasyFontTextMesh> ().Size = 0.48f;
		else if (PlayerPrefs.GetInt("language") == 6 || PlayerPrefs.GetInt("language") == 7)
			transform.GetChild (0).GetComponent<EasyFontTextMesh> ().Size = 0.5f;
		else if (PlayerPrefs.GetInt("language") == 9)
			transform.GetChild (0).GetComponent<EasyFontTextMesh> ().Size = 0.59f;
		else
			transform.GetChild (0).GetComponent<EasyFontTextMesh> ().Size = 0.63f;
	}

	void Start() 
	{
		// Keeps the resting scale so that OnMouseUp can restore it exactly. OnMouseDown multiplies
		// the current scale, so without this snapshot the size would drift.
		originalSize = this.transform.localScale;		
	}
	void PromoLogic()
	{
		// A promoNumber outside 1 to 4 matches no case, and the release does nothing.
		switch(promoNumber)
		{
		case 1:
			// Both checks must pass: a mobile platform that is neither Android nor iPhone skips
			// the purchase.
			if (Application.isMobilePlatform) 
			{
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
				{
					IAPManager.Instance.BuyConsumable ("promo1_id");
				}
			}
			break;
		case 2:
			if (Application.isMobilePlatform) 
			{
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
				{
					IAPManager.Instance.BuyConsumable ("promo2_id");
				}
			}
			break;
		case 3:
			if (Application.isMobilePlatform) 
			{
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
				{
					IAPManager.Instance.BuyConsumable ("promo3_id");
				}
			}
			break;
		case 4:
			if (Application.isMobilePlatform) 
			{
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) 
				{
					IAPManager.Instance.BuyConsumable ("promo4_id");
				}
			}
			break;
		}
	}

	void OnMouseDown()
	{
		this.transform.localScale *= 0.9f;
	}
	void OnMouseUp()
	{
		this.transform.localScale = originalSize;
		PromoLogic();
	}
}
