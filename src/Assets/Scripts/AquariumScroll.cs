/*
 * Lets the player drag the aquarium background up and down by touch and keeps it gliding after
 * release. TouchStart stops any glide and records where the finger starts. TouchDown makes the
 * background follow the finger, clamped between 0 and bottom. TouchUp turns a fast swipe into a
 * speed and runs DragAquarium every 0.02 s until that speed fades. The touch handlers are added in
 * OnEnable and removed in OnDisable and OnDestroy.
 */
using UnityEngine;

public class AquariumScroll : MonoBehaviour {

	public GameObject bgAquarium; //fondo del acuario que se desplaza en vertical
	public float fPosy;
	float iPosy;
	float iPosTouch;
	float posy;
	float iTime;
	float fTime;
	float y;
	float desa = .3f;
	float speed = .5f;
	const float bottom = 41.8f; //la altura del fondo del acuario (TreasurePlayer.camBotLimit)

	void OnEnable() {
		EasyTouch.On_TouchStart += TouchStart;
		EasyTouch.On_TouchDown += TouchDown;
		EasyTouch.On_TouchUp += TouchUp;
	}

	void DragAquarium() {
		// Each tick moves the background by deltaTime times speed, then pulls speed 0.3 toward
		// zero. A speed of 1.5 goes 1.2, 0.9, 0.6, 0.3, 0, and the glide stops at 0, the first
		// value within ±0.2.
		y = Mathf.Clamp(bgAquarium.transform.localPosition.y + Time.deltaTime * speed, 0, bottom);
		fPosy = y;
		bgAquarium.transform.localPosition = new Vector3(bgAquarium.transform.localPosition.x, y, bgAquarium.transform.localPosition.z);
		if (speed > 0) {
			speed -= desa;
		} else if (speed < 0) {
			speed += desa;
		}
		if (speed >= -.2f && speed <= .2f) {
			CancelInvoke("DragAquarium");
		}
	}

	void TouchStart(Gesture gesture) {
		CancelInvoke("DragAquarium");
		// This is the finger's offset from the resting height, so TouchDown keeps the grabbed
		// point under the finger instead of jumping the background to it.
		iPosy = gesture.GetTouchToWordlPoint(10).y - fPosy;
		iPosTouch = gesture.GetTouchToWordlPoint(10).y;
		iTime = Time.time;
		speed = 0;
	}

	void TouchDown(Gesture gesture) {
		posy = gesture.GetTouchToWordlPoint(10).y;
		bgAquarium.transform.localPosition = new Vector3(bgAquarium.transform.localPosition.x, Mathf.Clamp(posy - iPosy, 0, bottom), bgAquarium.transform.localPosition.z);
	}

	void TouchUp(Gesture gesture) {
		fPosy = bgAquarium.transform.localPosition.y;
		InvokeRepeating("DragAquarium", 0, 0.02f);
		fTime = Time.time;
		// A swipe of 0.2 or less leaves speed at the 0 set by TouchStart, so the first tick stops
		// the glide.
		if (Mathf.Abs(gesture.GetTouchToWordlPoint(10).y - iPosTouch) > .2f) {
			speed = (gesture.GetTouchToWordlPoint(10).y - iPosTouch) / (fTime - iTime);
		}
	}

	void OnDisable() {
		CancelInvoke("DragAquarium");
		EasyTouch.On_TouchStart -= TouchStart;
		EasyTouch.On_TouchDown -= TouchDown;
		EasyTouch.On_TouchUp -= TouchUp;
	}

	void OnDestroy() {
		EasyTouch.On_TouchStart -= TouchStart;
		EasyTouch.On_TouchDown -= TouchDown;
		EasyTouch.On_TouchUp -= TouchUp;
	}
}
