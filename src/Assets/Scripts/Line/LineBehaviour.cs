using UnityEngine;

public class LineBehaviour : MonoBehaviour {

	public Transform bait; //punta del hilo (carnada, boya, boca del pez)
	public bool breakingLine; //el hilo se corto y se recoge hacia la caña
	LineRenderer line;
	Vector3 brokenEnd;

	void Awake() {
		line = GetComponent<LineRenderer>();
	}

	void Update() {
		if (!breakingLine) {
			brokenEnd = bait != null ? bait.position : transform.position;
		}
		line.SetPosition(0, transform.position);
		line.SetPosition(1, brokenEnd);
	}

	//llamado con InvokeRepeating mientras el hilo roto se recoge
	void BreakLine() {
		if (!breakingLine) {
			breakingLine = true;
			if (bait != null) {
				brokenEnd = bait.position;
			}
		}
		brokenEnd = Vector3.MoveTowards(brokenEnd, transform.position, 0.2f);
		if (Vector3.Distance(brokenEnd, transform.position) < 0.01f) {
			CancelInvoke("BreakLine");
		}
	}
}
