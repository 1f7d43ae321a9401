using UnityEngine;
using System.Collections;

public class ReadyButton : MonoBehaviour {

	private Vector3 originalSize;
	public int gearCat; //slot del gato que se esta equipando
	public CancelGear cancelGear;
	public CatsButton[] catButtons; //un CatsButton por slot

	void OnEnable() {
		CheckGear();
	}

	void Start() {
		originalSize = transform.localScale;
	}

	//Ready solo se ofrece si el gato tiene caña, linea sana y carnada
	public void CheckGear() {
		int line = EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat);
		int bait = EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat);
		bool ready = EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) != 0
			&& line != 0 && EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "LineLife" + line) > 0
			&& bait != -1 && EncryptedPlayerPrefs.GetInt("BaitQuantity" + bait) > 0;
		GetComponent<Collider2D>().enabled = ready;
		GetComponent<SpriteRenderer>().color = ready ? Color.white : new Color(0.5f, 0.5f, 0.5f, 1f);
	}

	void OnMouseDown() {
		transform.localScale *= 0.9f;
	}

	void OnMouseUp() {
		transform.localScale = originalSize;
		GetComponent<Collider2D>().enabled = false;
		int bait = EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat);
		//se decide la captura antes de salir del tutorial (el primer pez depende de Tutorial 5)
		if (bait == 7) {
			GameLogic.Instance.CaptureTreasureLogic(gearCat);
		} else {
			GameLogic.Instance.CaptureFishLogic(gearCat);
		}
		EncryptedPlayerPrefs.SetInt("BaitQuantity" + bait, EncryptedPlayerPrefs.GetInt("BaitQuantity" + bait) - 1);
		if (EncryptedPlayerPrefs.GetInt("Tutorial") == 5) {
			EncryptedPlayerPrefs.SetInt("Tutorial", 6);
		}
		CatsButton cat = catButtons[gearCat - 1];
		cancelGear.StartCoroutine(cancelGear.DeactivateBanner(true));
		cat.StartCoroutine(StartFishing(cat, gearCat));
	}

	//corre en el CatsButton porque el banner de equipo se apaga
	IEnumerator StartFishing(CatsButton cat, int slot) {
		yield return new WaitUntil(() => !cancelGear.gameObject.activeInHierarchy);
		cat.ActivateIdle();
		//los lanzamientos se cuentan despues: el primero dura 7 segundos (RodLaunches 0)
		EncryptedPlayerPrefs.SetInt("RodLaunches", EncryptedPlayerPrefs.GetInt("RodLaunches") + 1);
		EncryptedPlayerPrefs.SetInt("ShareApp", EncryptedPlayerPrefs.GetInt("ShareApp") + 1); //la invitacion a calificar llega a los 10
		EncryptedPlayerPrefs.SetInt("RodLaunchCat" + slot, EncryptedPlayerPrefs.GetInt("RodLaunchCat" + slot) + 1);
	}
}
