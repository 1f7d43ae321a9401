/*
 * Shows a localized string on this GameObject by reading the saved language index from
 * PlayerPrefs, making that language current in LocalizationText, then looking up the entry keyed
 * by id. Start and OnEnable run the same steps, so the label refreshes on each re-enable.
 */
using UnityEngine;


using UnityEngine.UI;

public class Language : MonoBehaviour {

	/// <summary>
	/// Key passed to LocalizationText.GetText for this object's string.
	/// </summary>
	public string id;
	void Start () {

		// A missing key reads as 0, so English is the default; values outside 0 to 10 match no
		// case and keep the last language set.
		switch (PlayerPrefs.GetInt ("language"))
		{
		case 0:
			LocalizationText.SetLanguage("EN");
			break;
		case 1:
			LocalizationText.SetLanguage("ES");
			break;
		case 2:
			LocalizationText.SetLanguage("PO");
			break;
		case 3:
			LocalizationText.SetLanguage("CHS");
			break;
		case 4:
			LocalizationText.SetLanguage("CHT");
			break;
		case 5:
			LocalizationText.SetLanguage("GER");
			break;
		case 6:
			LocalizationText.SetLanguage("RU");
			break;
		case 7:
			LocalizationText.SetLanguage("TRK");
			break;
		case 8:
			LocalizationText.SetLanguage("JP");
			break;
		case 9:
			LocalizationText.SetLanguage("FR");
			break;
		case 10:
			LocalizationText.SetLanguage("KR");
			break;
		}

		// A UI Text is written when present; otherwise an EasyFontTextMesh is.
		if (GetComponent<Text> () != null) {
			GetComponent<Text> ().text = LocalizationText.GetText (id);

		} else {
			GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText (id);
		}

	}

	void OnEnable () {

		switch (PlayerPrefs.GetInt ("language"))
		{
		case 0:
			LocalizationText.SetLanguage("EN");
			break;
		case 1:
			LocalizationText.SetLanguage("ES");
			break;
		case 2:
			LocalizationText.SetLanguage("PO");
			break;
		case 3:
			LocalizationText.SetLanguage("CHS");
			break;
		case 4:
			LocalizationText.SetLanguage("CHT");
			break;
		case 5:
			LocalizationText.SetLanguage("GER");
			break;
		case 6:
			LocalizationText.SetLanguage("RU");
			break;
		case 7:
			LocalizationText.SetLanguage("TRK");
			break;
		case 8:
			LocalizationText.SetLanguage("JP");
			break;
		case 9:
			LocalizationText.SetLanguage("FR");
			break;
		case 10:
			LocalizationText.SetLanguage("KR");
			break;
		}

		if (GetComponent<Text> () != null) {
			GetComponent<Text> ().text = LocalizationText.GetText (id);

		} else {
			GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText (id);
		}

	}
}
