/*
 * Handles a touchable object on the menu that opens an event banner. OnEnable caches the particle
 * modules of child 3 and subscribes to the EasyTouch touch-start event. If the object was tapped
 * before, it also starts a five-second exit. A first-finger touch on this object counts the tap in
 * ClickedRedEnvelope and runs OpenWindow, which locks the menu and opens the banner. OnDisable and
 * OnDestroy remove the subscription.
 */
using System;
using System.Collections;
using UnityEngine;

public class RedEnvelopeButton : MonoBehaviour {

    public CircleCollider2D settingsButton;
    /// <summary>
    /// Unity module handles: setting rateOverTime or arcMode on these cached copies changes child
    /// 3's particle system directly.
    /// </summary>
    private ParticleSystem.EmissionModule emi;
    private ParticleSystem.ShapeModule shape;
    public GameObject mainMenu;
    public GameObject soccerEventBanner;
    public SpriteRenderer plusSprite;
    public Animator fadeEvent;
    /// <summary>
    /// Copy of the ClickedRedEnvelope count, loaded in OnEnable and incremented along with it on
    /// each tap.
    /// </summary>
    public int clicked;

    void OnEnable () 
	{
        emi = transform.GetChild(3).GetComponent<ParticleSystem>().emission;
        shape = transform.GetChild(3).GetComponent<ParticleSystem>().shape;
        shape.arcMode = ParticleSystemShapeMultiModeValue.Random;
        // Added on every enable and removed in OnDisable, so each enable and disable pair leaves
        // exactly one subscription.
        EasyTouch.On_TouchStart += On_TouchStart; //start of touch
        
        clicked = EncryptedPlayerPrefs.GetInt("ClickedRedEnvelope"); //check if afer finish the animation the player already clicked on the button

        //normal situation
        if (settingsButton.enabled == true)
        {
            // Enabled only when the settings button is, and never switched off here.
            GetComponent<BoxCollider2D>().enabled = true; //allow touch on the button
        }

        // Checks for the key rather than its count, so any stored value starts the exit.
        if(EncryptedPlayerPrefs.HasKey("ClickedRedEnvelope"))
        {
            //leave the screen after 5s
            StartCoroutine(LeaveScreen());
        }

        
    }

    IEnumerator LeaveScreen()
    {
        yield return new WaitForSeconds(5.0f);
        GetComponent<Animator>().SetBool("Stay", false);
        // Gives the animator a third of a second after Stay is cleared before the parent is
        // hidden; hiding it fires OnDisable, which unsubscribes the touch handler.
        yield return new WaitForSeconds(0.3333f);
        transform.parent.gameObject.SetActive(false);
    }

    void LeaveCatnip()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        emi.rateOverTime = 0.0f;
    }

    IEnumerator Finish() //end of climate transition disable parent
    {
        // Polls each frame until child 3 has no live particles, so emitted particles finish before
        // the parent is hidden.
        yield return new WaitUntil(() =>
        transform.GetChild(3).GetComponent<ParticleSystem>().particleCount == 0);
        transform.parent.gameObject.SetActive(false);
    }

    void EmitParticles() //emit particle to finish emit
    {
        emi.rateOverTime = 0.0f;
        // BurstSpread places the ten emitted particles evenly around the shape's arc instead of at
        // random points.
        shape.arcMode = ParticleSystemShapeMultiModeValue.BurstSpread;
        transform.GetChild(3).GetComponent<ParticleSystem>().Emit(10);
    }

    void On_TouchStart(Gesture gesture) //start of touch
    {
        // EasyTouch raises this for every touch anywhere, so it reacts only to the first finger
        // landing on this object.
        if(gesture.pickObject == gameObject && gesture.fingerIndex == 0)
        {
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.7f);
            // Cancels a pending LeaveScreen or Finish so the parent is not hidden while the banner
            // opens.
            StopAllCoroutines();
            GetComponent<Animator>().SetTrigger("Touch");
            // Switched off at once so a second touch cannot be counted twice.
            GetComponent<BoxCollider2D>().enabled = false;

            EncryptedPlayerPrefs.SetInt("ClickedRedEnvelope", EncryptedPlayerPrefs.GetInt("ClickedRedEnvelope") + 1);
            clicked++;
            StartCoroutine(OpenWindow());
        }
    }

    IEnumerator OpenWindow() //coroutine que l'event est allumé
    {
        foreach (Collider2D shootButton in mainMenu.GetComponentsInChildren<Collider2D>())
        {
            shootButton.enabled = false; //disable clic sur les boutons du menu
        }

        // Child 7's text size depends on the language: 0.7 for 6, 0.87 for 9, otherwise 0.91.
        if (PlayerPrefs.GetInt("language") == 6)
        {
            soccerEventBanner.transform.GetChild(7).GetComponent<EasyFontTextMesh>().Size = 0.7f;
        }

        else if(PlayerPrefs.GetInt("language") == 9)
        {
            soccerEventBanner.transform.GetChild(7).GetComponent<EasyFontTextMesh>().Size = 0.87f;
        }

        else
        {
            soccerEventBanner.transform.GetChild(7).GetComponent<EasyFontTextMesh>().Size = 0.91f;
        }

        plusSprite.enabled = false; //hide plus sprite

        soccerEventBanner.transform.parent.gameObject.SetActive(true); //open banner

        fadeEvent.SetBool("Fade", true);
        soccerEventBanner.GetComponent<Animator>().SetBool("Grow", true);

        //reinit to get clic for banner 1
        soccerEventBanner.transform.GetChild(0).gameObject.SetActive(true);
        // Resets the banner to its first page on every open: children 0, 1 and 4 are shown, and 2,
        // 3, 5 and 6 are hidden.
        soccerEventBanner.transform.GetChild(1).gameObject.SetActive(true);
        soccerEventBanner.transform.GetChild(2).gameObject.SetActive(false);
        soccerEventBanner.transform.GetChild(3).gameObject.SetActive(false);
        soccerEventBanner.transform.GetChild(4).gameObject.SetActive(true);
        soccerEventBanner.transform.GetChild(5).gameObject.SetActive(false);
        soccerEventBanner.transform.GetChild(6).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.3f);

        //open clics
        soccerEventBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true; //for quit button
        // The quit and play colliders are switched on only after the 0.3-second wait.
        soccerEventBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true; //for play
    }

    void OnDisable()
    {
        // Paired with the subscription in OnEnable. OnDestroy repeats it, and removing a handler
        // that is not attached does nothing.
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    private void OnDestroy()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }
}
