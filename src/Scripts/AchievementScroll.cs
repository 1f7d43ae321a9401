/*
 * Scrolls an object vertically with touch drag, then lets it glide on with decaying speed.
 * EasyTouch events are hooked in OnEnable and removed in OnDisable and OnDestroy. TouchStart
 * records the grab offset and time, and TouchDown moves the object with the finger. TouchUp works
 * out a flick speed and runs DragStatus every 0.02 seconds until that speed decays. fPosy carries
 * the resting y from one touch to the next, so a new grab starts where the object stopped.
 */
using UnityEngine;

public class AchievementScroll : MonoBehaviour
{
    private float iPosy;
    private float iPosTouch;

    private float posy;

    private float fPosy;

    private float iTime;
    private float fTime;

    private float y;

    /// <summary>
    /// desa is taken off the size of speed on each glide tick.
    /// </summary>
    private float desa = .3f;
    private float speed = .5f;

    void OnEnable()
    {
        fPosy = 0;

        EasyTouch.On_TouchStart += TouchStart;
        EasyTouch.On_TouchDown += TouchDown;
        EasyTouch.On_TouchUp += TouchUp;
    }

    void DragStatus()
    {
        // Speed is scaled by deltaTime and y is kept within 0..15. Example: speed 0.5 drops to 0.2
        // after one tick, and the band check ends the glide. Each 0.3 step is narrower than the
        // 0.4-wide stop band, so any speed lands in it in the end.
        y = Mathf.Clamp(transform.localPosition.y + Time.deltaTime * speed, 0, 15);
        fPosy = y;

        transform.localPosition = new Vector3(transform.localPosition.x, y, transform.localPosition.z);

        if (speed > 0)
        {
            speed -= desa;
        }
        else if (speed < 0)
        {
            speed += desa;
        }
        if ((speed >= -.2f) && (speed <= .2f))
        {
            CancelInvoke("DragStatus");
        }
    }

    void TouchStart(Gesture gesture)
    {
        CancelInvoke("DragStatus");

        // iPosy is the finger's y minus the last resting y. TouchDown subtracts it so the grabbed
        // point stays under the finger.
        iPosy = gesture.GetTouchToWordlPoint(10).y - fPosy;
        iPosTouch = gesture.GetTouchToWordlPoint(10).y;
        iTime = Time.time;

        // Speed is zeroed here, so a tap without movement leaves it at 0 and the glide stops on
        // its first tick.
        speed = 0;
    }

    void TouchDown(Gesture gesture)
    {
        posy = gesture.GetTouchToWordlPoint(10).y;

        transform.localPosition = new Vector3(0, Mathf.Clamp(posy - iPosy, 0, 15), 0);
    }

    void TouchUp(Gesture gesture)
    {
        fPosy = transform.localPosition.y;
        InvokeRepeating("DragStatus", 0, 0.02f);

        fTime = Time.time;
        // Only moves longer than 0.2 world units set a flick speed, which is distance over the
        // time elapsed since TouchStart.
        if (Mathf.Abs(gesture.GetTouchToWordlPoint(10).y - iPosTouch) > .2f)
        {
            speed = (gesture.GetTouchToWordlPoint(10).y - iPosTouch) / (fTime - iTime);
        }
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= TouchStart;
        EasyTouch.On_TouchDown -= TouchDown;
        EasyTouch.On_TouchUp -= TouchUp;
    }

    void OnDestroy()
    {
        EasyTouch.On_TouchStart -= TouchStart;
        EasyTouch.On_TouchDown -= TouchDown;
        EasyTouch.On_TouchUp -= TouchUp;
    }
}
