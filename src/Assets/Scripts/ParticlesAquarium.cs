/*
 * Emits one particle where a touch lands, at depth 10, when the touch hits nothing or hits an
 * object whose name contains "Fish". The handler is subscribed only while the component is
 * enabled, so disabling the component stops the effect.
 */
using UnityEngine;

public class ParticlesAquarium : MonoBehaviour
{
    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
    }

    private void On_TouchStart(Gesture gesture)
    {
        if(gesture.pickObject == null || gesture.pickObject.name.Contains("Fish")) 
        {
            transform.position = gesture.GetTouchToWordlPoint(10, false);
            GetComponent<ParticleSystem>().Emit(1);
        }     
    }


    void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }


    void OnDestroy()
    {
        // Unsubscribe
        EasyTouch.On_TouchStart -= On_TouchStart;
    }
}
