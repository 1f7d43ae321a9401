using UnityEngine;

public class GearOption : MonoBehaviour {

	private Vector3 originalSize;
	public int gearCat; //slot del gato que se esta equipando
	public int option; //0 gatos, 1 cañas, 2 lineas, 3 carnadas
	public Sprite normal;
	public Sprite yellowBait; //carnada que no es la del clima
	public GameObject gearList; //lista de items que muestra esta pestaña
	public GearOption[] options; //todas las pestañas del banner
	public TutorialButton tutorialButton;

	void OnEnable() {
		//la pestaña se mueve si al gato le falta ese equipo
		if ((option == 1 && EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) == 0)
			|| (option == 2 && EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) == 0)
			|| (option == 3 && EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat) == -1)) {
			GetComponent<Animator>().SetBool("Toing", true);
		}
	}

	void Start() {
		originalSize = transform.localScale;
	}

	void OnMouseDown() {
		transform.localScale *= 0.9f;
	}

	void OnMouseUp() {
		transform.localScale = originalSize;
		if (EncryptedPlayerPrefs.GetInt("Tutorial") < 9 && transform.GetChild(0).gameObject.activeSelf) { //la mano del tutorial apunta a esta pestaña
			transform.GetChild(0).gameObject.SetActive(false);
			transform.GetChild(1).gameObject.SetActive(false);
			tutorialButton.StartCoroutine(tutorialButton.NextNode());
		}
		for (int i = 0; i < options.Length; i++) {
			options[i].gearList.SetActive(options[i] == this);
			options[i].GetComponent<Collider2D>().enabled = options[i] != this && EncryptedPlayerPrefs.GetInt("Tutorial") == 9;
		}
	}
}
