/*
 * Runs the timed catnip effect. StartEffect records the start time, raises the pitch of the audio
 * source on the camera's first child, and checks once per second whether 11 seconds have passed.
 * At that point, or when the app is paused, the pitch is restored. Each of the first three cat
 * buttons with an active puppet then has CountDown restarted if it is in phase 2, its animator
 * speed and two part scales reset to 1, its last child's emission stopped, and DeactivateCatNip
 * started.
 */
using UnityEngine;

public class CatnipEffect : MonoBehaviour
{
    [HideInInspector]
    public float durability;
    [HideInInspector]
    public bool effect;
    public TreasureGameLogic treasureLogic;
    public CatsButton[] catButtons;
    ParticleSystem.EmissionModule emi;

    void Start ()
    {
        effect = false;
    }

    public void StartEffect()
    {
        // Stores Time.time at the start; Lapse compares against it, so the effect ends on the
        // first one-second check at or after 11 seconds.
        durability = Time.time;
        effect = true;
        InvokeRepeating("MusicPitchUp", 0f, 0.02f);
        InvokeRepeating("Lapse", 0f, 1f);
    }

    void MusicPitchUp()
    {
        if (Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch < 1.7f) {
            // Adding 0.028 every 0.02 seconds raises the pitch from 1 to the 1.7 cap in about 25
            // ticks, roughly half a second. The else branch clamps any overshoot and stops the
            // repeating call.
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch += 0.027999999f;
        }
        else {
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch = 1.7f;
            CancelInvoke("MusicPitchUp");
        }
    }

    void MusicPitchDown()
    {
        if (Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch > 1f) {
            // Subtracting about 0.0467 every 0.02 seconds brings the pitch from 1.7 back to 1 in
            // about 15 ticks, roughly 0.3 seconds. It then clamps to 1 and stops.
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch -= 0.046666663f;
        }
        else {
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch = 1f;
            CancelInvoke("MusicPitchDown");
        }
    }

    void Lapse()
    {
        if (Time.time - durability >= 11f) {
            effect = false;
            InvokeRepeating("MusicPitchDown", 0f, 0.02f);
            // catButtons must hold at least three entries, and only the first three are reset.
            for (int i = 0; i < 3; i++) {
                if (catButtons[i].catPuppet.activeSelf) {
                    if (catButtons[i].phase == 2) {
                        catButtons[i].CancelInvoke("CountDown");
                        // Cancelling before restarting keeps a single CountDown running at one
                        // tick per second.
                        catButtons[i].InvokeRepeating("CountDown", 0f, 1f);
                    }
                    catButtons[i].catPuppet.transform.GetChild(0).GetComponent<Animator>().speed = 1f;
                    catButtons[i].catPuppet.transform.GetChild(0).GetChild(5).GetChild(2).GetChild(0).localScale = new Vector3(1f, 1f, 1f);
                    catButtons[i].catPuppet.transform.GetChild(0).GetChild(5).GetChild(4).GetChild(0).localScale = new Vector3(1f, 1f, 1f);
                    emi = catButtons[i].catPuppet.transform.GetChild(catButtons[i].catPuppet.transform.childCount - 1).GetComponent<ParticleSystem>().emission;
                    emi.rateOverTime = 0f;
                    catButtons[i].StartCoroutine(catButtons[i].DeactivateCatNip());
                }
            }
            CancelInvoke("Lapse");
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == true) {
            effect = false;
            // On pause, the pitch is set straight back to 1 instead of ramping down.
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch = 1f;
            for (int i = 0; i < 3; i++) {
                if (catButtons[i].catPuppet.activeSelf) {
                    if (catButtons[i].phase == 2) {
                        catButtons[i].CancelInvoke("CountDown");
                        catButtons[i].InvokeRepeating("CountDown", 0f, 1f);
                    }
                    catButtons[i].catPuppet.transform.GetChild(0).GetComponent<Animator>().speed = 1f;
                    catButtons[i].catPuppet.transform.GetChild(0).GetChild(5).GetChild(2).GetChild(0).localScale = new Vector3(1f, 1f, 1f);
                    catButtons[i].catPuppet.transform.GetChild(0).GetChild(5).GetChild(4).GetChild(0).localScale = new Vector3(1f, 1f, 1f);
                    emi = catButtons[i].catPuppet.transform.GetChild(catButtons[i].catPuppet.transform.childCount - 1).GetComponent<ParticleSystem>().emission;
                    emi.rateOverTime = 0f;
                    catButtons[i].StartCoroutine(catButtons[i].DeactivateCatNip());
                }
            }
        }
    }
}
