/*
 * Scrolls this object sideways by drag, keeping local x within -11.34 to 0. After release it keeps
 * sliding, with DragStatus called every 0.02 seconds until the speed dies away.
 */
using UnityEngine;

public class PowerUpScroll : MonoBehaviour {

    float iPosx;
    float iPosTouch;
    float posx;
    float fPosx;
    float iTime;
    float fTime;

    float desa = 0.3f;

    float speed = 0.5f;

    void OnEnable () {
        fPosx = 0;
        CancelInvoke("DragStatus");
        transform.localPosition = Vector3.zero;
        EasyTouch.On_TouchStart += TouchStart;
        EasyTouch.On_TouchDown += TouchDown;
        EasyTouch.On_TouchUp += TouchUp;
    }

    float x;
    void DragStatus() {
        // Each call moves by deltaTime times speed, then moves speed 0.3 toward zero. For example,
        // 1.0 becomes 0.7, then 0.4, then 0.1, and stops because 0.1 lies within ±0.2.
        x = Mathf.Clamp(transform.localPosition.x + (Time.deltaTime * speed), -11.34f, 0);
        fPosx = x;
        transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);

        if (speed > 0) {
            speed -= desa;
        } else if (speed < 0) {
            speed += desa;
        }

        if (speed >= -0.2f && speed <= 0.2f) {
            CancelInvoke("DragStatus");
        }
    }

    void TouchStart(Gesture gesture) {
        CancelInvoke("DragStatus");
        // Subtracting the last rest position makes a new drag continue from where the list
        // stopped, with no jump.
        iPosx = gesture.GetTouchToWordlPoint(10).x - fPosx;
        iPosTouch = gesture.GetTouchToWordlPoint(10).x;
        iTime = Time.time;
        speed = 0;
    }

    void TouchDown(Gesture gesture) {
        posx = gesture.GetTouchToWordlPoint(10).x;
        // Y and z are reset to 0 on each drag step.
        transform.localPosition = new Vector3(Mathf.Clamp(posx - iPosx, -11.34f, 0f), 0f, 0f);
    }

    void TouchUp(Gesture gesture) {
        fPosx = transform.localPosition.x;
        InvokeRepeating("DragStatus", 0f, 0.02f);

        fTime = Time.time;
        if ((Mathf.Abs(gesture.GetTouchToWordlPoint(10).x - iPosTouch)) > 0.2f) {
            // Speed is the whole gesture's x distance divided by its duration. After a move of 0.2
            // or less, speed stays at the 0 set in TouchStart, so DragStatus cancels itself on its
            // first call.
            speed = (gesture.GetTouchToWordlPoint(10).x - iPosTouch) / (fTime - iTime);
        }
    }

    void OnDisable () {
        EasyTouch.On_TouchStart -= TouchStart;
        EasyTouch.On_TouchDown -= TouchDown;
        EasyTouch.On_TouchUp -= TouchUp;
    }
    void OnDestroy () {
        EasyTouch.On_TouchStart -= TouchStart;
        EasyTouch.On_TouchDown -= TouchDown;
        EasyTouch.On_TouchUp -= TouchUp;
    }
}
