/*
 * Forwards its private callbacks to the same-purpose methods on the assigned MiniGame1, clears the
 * Animator's Crash flag on each enable, and deactivates itself from BuoyEnd.
 */
using UnityEngine;

public class BuoyMiniGame : MonoBehaviour {

	public MiniGame1 minigame1;

	void OnEnable () {

		gameObject.GetComponent<Animator> ().SetBool ("Crash", false);	
	}

	void CatArrow () {
		minigame1.CatArrow ();
	}

	void CatJump () {
		minigame1.CatJump ();
	}

	void CatCrash () {
		minigame1.CatCrash ();
	}

	void DissapearArrow () {
		minigame1.DissappearArrow ();
	}

	void BuoyEnd () {
		gameObject.SetActive (false);
	}

	void JumpAnimation () {
		minigame1.JumpAnimation ();
	}
}
