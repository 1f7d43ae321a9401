/*
 * The confirm button of an item description. On release it restores the scale it shrank to when
 * pressed and hides child 1. For a buy or repair it checks the gem balance (cat, buyType 1) or the
 * coin balance against priceCost. Short funds open the store and leave the description open.
 * Otherwise it takes the price, applies the purchase or repair with its counters and achievement
 * refresh, and refreshes the list buttons. Finally it disables its collider and lets
 * CancelDescription close the banner.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class ConfirmButton : MonoBehaviour {

	private Vector3 originalSize;
	public bool locked; //solo se informa que esta bloqueado
	public bool buy;
	public bool repair;
	public int priceCost;
	public int buyType; //1 gato (gemas), 2 caña, 3 linea, 4 carnada (monedas)
	public int gearcat;
	public int buyNumber; //tipo de gato, caña, linea o carnada
	public int maxLineLife;
	public CancelDescription cancelDescription;
	public StoreButton storeButton;
	public AchievementButton catsUnlocked, gearUnlocked, repairGear, baitsAquired;
	const int baitPack = 10; //carnadas por compra

	void Start() {
		originalSize = transform.localScale;
	}

	void OnMouseDown() {
		transform.localScale *= 0.9f;
	}

	void OnMouseUp() {
		transform.localScale = originalSize;
		transform.GetChild(1).gameObject.SetActive(false); //mano del tutorial
		if (buy || repair) {
			string currency = buyType == 1 ? "jewel_currency_ID" : "coin_currency_ID";
			// With priceCost 50 and 30 gems the store opens, and the return skips the collider
			// disable, so the button stays usable afterwards.
			if (EncryptedPlayerPrefs.GetInt(currency) < priceCost) { //no alcanza: se abre la tienda sobre la descripcion
				storeButton.StartCoroutine(storeButton.ActivateStore());
				return;
			}
			EncryptedPlayerPrefs.SetInt(currency, EncryptedPlayerPrefs.GetInt(currency) - priceCost);
			if (repair) {
				// A repair refills line buyNumber of slot gearcat to maxLineLife and counts toward
				// RepairGear.
				EncryptedPlayerPrefs.SetInt("Slot" + gearcat + "LineLife" + buyNumber, maxLineLife);
				EncryptedPlayerPrefs.SetInt("RepairGear", EncryptedPlayerPrefs.GetInt("RepairGear") + 1);
				repairGear.AchievementProgressLogic();
			} else {
				Buy();
			}
			RefreshItems();
		}
		GetComponent<BoxCollider2D>().enabled = false;
		cancelDescription.StartCoroutine(cancelDescription.DeactivateBanner());
	}

	void Buy() {
		if (buyType == 1) {
			// CatCollection grows only the first time a cat becomes owned, so buying one again
			// does not count twice.
			if (EncryptedPlayerPrefs.GetInt("CatCharacter" + buyNumber) == 0) {
				EncryptedPlayerPrefs.SetInt("CatCollection", EncryptedPlayerPrefs.GetInt("CatCollection") + 1);
			}
			EncryptedPlayerPrefs.SetInt("CatCharacter" + buyNumber, 1);
			catsUnlocked.AchievementProgressLogic();
			// Progress is a percentage: if the service reports 6 steps, 3 cats give 50.
			double progress = (double)EncryptedPlayerPrefs.GetInt("CatCollection") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("Now the whole gang is complete!") * 100;
			NPBinding.GameServices.ReportProgressWithGlobalID("Now the whole gang is complete!", progress, (bool _success, string _error) => {
				if (_success)
					Debug.Log("Achievement finished successfully.");
			});
		} else if (buyType == 4) {
			EncryptedPlayerPrefs.SetInt("BaitQuantity" + buyNumber, EncryptedPlayerPrefs.GetInt("BaitQuantity" + buyNumber) + baitPack);
			EncryptedPlayerPrefs.SetInt("TotalBait", EncryptedPlayerPrefs.GetInt("TotalBait") + baitPack);
			baitsAquired.AchievementProgressLogic();
			double progress = (double)EncryptedPlayerPrefs.GetInt("TotalBait") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("A worm masacre!!!") * 100;
			NPBinding.GameServices.ReportProgressWithGlobalID("A worm masacre!!!", progress, (bool _success, string _error) => {
				if (_success)
					Debug.Log("Achievement finished successfully.");
			});
		} else {
			// Type 2 writes the rod key and any other type the line key. Gearcat 2, buyNumber 4
			// and type 3 give "Slot2Line4" = 1.
			EncryptedPlayerPrefs.SetInt("Slot" + gearcat + (buyType == 2 ? "Rod" : "Line") + buyNumber, 1);
			EncryptedPlayerPrefs.SetInt("GearUnlock", EncryptedPlayerPrefs.GetInt("GearUnlock") + 1);
			gearUnlocked.AchievementProgressLogic();
		}
	}

	//los botones de la lista muestran lo comprado
	void RefreshItems() {
		foreach (CatCharacterButton b in cancelDescription.catComponents.GetComponentsInChildren<CatCharacterButton>())
			b.CatLogic();
		foreach (RodButton b in cancelDescription.rodComponents.GetComponentsInChildren<RodButton>())
			b.RodLogic();
		foreach (LineButton b in cancelDescription.linesComponents.GetComponentsInChildren<LineButton>())
			b.LineLogic();
		foreach (BaitButton b in cancelDescription.baitComponents.GetComponentsInChildren<BaitButton>())
			b.BaitLogic();
	}
}
