// Stands in for the UniRate plug-in: opens the app's page in the store of the platform it runs on.
using UnityEngine;

public class UniRate
{
	static UniRate instance;
	public static UniRate Instance { get { return instance ?? (instance = new UniRate()); } }

	// the app's identifier in the stores (package name / bundle id)
	public string appIdentifier = "com.DefaultCompany.Program";

	public void OpenRatePage()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) Application.OpenURL("itms-apps://itunes.apple.com/app/" + appIdentifier + "?action=write-review");
		else if (Application.platform == RuntimePlatform.Android) Application.OpenURL("market://details?id=" + appIdentifier);
		else Application.OpenURL("https://play.google.com/store/apps/details?id=" + appIdentifier);
	}
}
