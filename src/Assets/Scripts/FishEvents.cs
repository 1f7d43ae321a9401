/*
 * Sends fish callbacks up to the MiniGame1 on the parent object and points the assigned line's
 * bait at a chosen child of the fish.
 */
using UnityEngine;
using System;

public class FishEvents : MonoBehaviour {

	public LineBehaviour line;

	/// <summary>
	/// Color is a struct, so it is copied, made fully opaque and written back to the first child's
	/// sprite; that child's Animator is switched off.
	/// </summary>
	void OnEnable () {
		Color color = transform.GetChild (0).GetComponent<SpriteRenderer> ().color;
		color.a = 1;
		transform.GetChild (0).GetComponent<Animator> ().enabled = false;
		transform.GetChild (0).GetComponent<SpriteRenderer> ().color = color;
	}

	void JumpStarted () {
		transform.parent.GetComponent<MiniGame1> ().JumpStarted ();
	}

	void DissapearArrow () {
		transform.parent.GetComponent<MiniGame1> ().DissappearArrow ();
	}

	void JumpEnded () {
		transform.parent.GetComponent<MiniGame1> ().JumpEnded ();
	}

	/// <summary>
	/// Takes the first child, in order, whose name contains Mouth or equals extraPart0; if none
	/// matches, bait stays unchanged.
	/// </summary>
	void LineToMouth () {
		for (int i = 0; i < transform.GetChild (3).GetChild(0).childCount; i++) {
			if (transform.GetChild (3).GetChild(0).GetChild (i).name.Contains ("Mouth")) {
				line.bait = transform.GetChild (3).GetChild(0).GetChild (i);
				break;
			} 
			else if (transform.GetChild (3).GetChild(0).GetChild (i).name == "extraPart0") {
				line.bait = transform.GetChild (3).GetChild(0).GetChild (i);
				break;
			}
		}
	}

	void LineToSplash () {
		line.bait = transform.GetChild (2);
	}


}
