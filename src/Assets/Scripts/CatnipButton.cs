/*
 * Runs the catnip pickup: while enabled, it emits particles from its third child and listens for
 * EasyTouch touch-start events. A first-finger touch on this object plays a sound, stops any
 * running coroutines, triggers the Touch animation, disables the collider and activates catnip on
 * each cat button whose puppet is active. LeaveCatnip, EmitParticles and Finish stop the particle
 * stream, fire a 10-particle burst, and hide the parent once no particles are left.
 */
using System.Collections;
using UnityEngine;

public class CatnipButton : MonoBehaviour
{
    public CircleCollider2D settingsButton;
    public CatsButton[] catButtons;
    ParticleSystem.EmissionModule emi;
    ParticleSystem.ShapeModule shape;

    void OnEnable ()
    {
        emi = transform.GetChild(2).GetComponent<ParticleSystem>().emission;
        shape = transform.GetChild(2).GetComponent<ParticleSystem>().shape;
        emi.rateOverTime = 5f;
        shape.arcMode = ParticleSystemShapeMultiModeValue.Random;
        EasyTouch.On_TouchStart += On_TouchStart;
        // The pickup can only be tapped while the settings button's collider is enabled.
        if (settingsButton.enabled == true) {
            GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    void LeaveCatnip()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        emi.rateOverTime = 0f;
    }

    IEnumerator Finish()
    {
        yield return new WaitUntil(()=>transform.GetChild(2).GetComponent<ParticleSystem>().particleCount == 0);
        transform.parent.gameObject.SetActive(false);
    }

    void EmitParticles()
    {
        emi.rateOverTime = 0f;
        shape.arcMode = ParticleSystemShapeMultiModeValue.BurstSpread;
        transform.GetChild(2).GetComponent<ParticleSystem>().Emit(10);
    }

    void ActivatePowerUp()
    {
        for (int i = 0; i < catButtons.Length; i++) {
            if (catButtons[i].catPuppet.gameObject.activeSelf == true) {
                catButtons[i].ActivateCatnip();
            }
        }
    }

    void On_TouchStart(Gesture gesture)
    {
        if (gesture.pickObject == gameObject && gesture.fingerIndex == 0) {
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.3f);
            // Stops a pending Finish so the parent is not hidden while the touch animation plays.
            StopAllCoroutines();
            GetComponent<Animator>().SetBool("Touch", true);
            GetComponent<BoxCollider2D>().enabled = false;
            ActivatePowerUp();
        }
    }

    void OnDisable()
    {
        // Unsubscribing here and in OnDestroy stops the static event from calling an object that
        // is disabled or destroyed.
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    void OnDestroy()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }
}
