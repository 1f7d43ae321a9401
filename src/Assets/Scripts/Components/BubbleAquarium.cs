/*
 * Moves this object to the touch point and emits ten particles whenever a touch starts on a picked
 * object whose name contains "Fish", listening only while enabled.
 */
using UnityEngine;

public class BubbleAquarium : MonoBehaviour
{
    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
    }

    void On_TouchStart(Gesture gesture)
    {

        if (gesture.pickObject != null && gesture.pickObject.name.Contains("Fish"))
        {
            transform.position = gesture.GetTouchToWordlPoint(10, false);
            GetComponent<ParticleSystem>().Emit(10);
        }
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    void OnDestroy()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }
}
