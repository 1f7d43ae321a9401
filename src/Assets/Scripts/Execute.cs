using UnityEngine;

public class Execute : MonoBehaviour {

	public bool execute; //el banner esta abierto y la tecla atras lo cierra

	void OnEnable() {
		execute = true;
	}

	void OnDisable() {
		execute = false;
	}
}
