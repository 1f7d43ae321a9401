/*
 * Drives a player that sinks toward a resting height while a background scrolls toward a lower
 * limit, and that rises one step on each first-finger tap. A repeating MoveDownBackground call
 * does the sinking and scrolling. Each tap cancels that call and starts the UpTreasure coroutine,
 * which lifts the player, scrolls the background back, or finally lifts the player to the win
 * height and starts TreasureGameLogic.WinGame. Crash takes hits, greys a life icon and stores the
 * remaining life under keys built from catSlot and the selected line; at zero life it starts
 * LoseGame. While MagnetTutorial is 2 or less, life is reset to 3, a tap hint is shown and the
 * player freezes at one checkpoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreasurePlayer : MonoBehaviour {

    /// <summary>
    /// When true, the next "Body" collision costs a life; Crash clears it, and InvulnerableTime
    /// sets it again after 2 seconds.
    /// </summary>
    private bool vulnerableTime;
    /// <summary>
    /// Tutorial stage: 0 before the checkpoint and 1 while frozen there. At 0 or 2,
    /// MoveDownBackground keeps re-showing the tap hint.
    /// </summary>
    public int stopMovTutorial;
    private int playerLife = 0;
    private float ypos;
    /// <summary>
    /// startSpeed ramps by 0.1 per MoveDownBackground call up to 2.5, and each tap resets it to 0.
    /// maxSpeed is the Lerp factor used while rising.
    /// </summary>
    private float maxSpeed = 15f, startSpeed;
    public TreasureGameLogic treasureGamelogic;
    public GameObject bgAquarium;
    public Camera bgCamera;
    public Animator tapTutorial;
    public float camBotLimit = 41.8f;
    public IEnumerator upTreasure;
    public Transform shadow;
    /// <summary>
    /// Set false by every tap and back to true once the player lands at 0.75, so the landing burst
    /// of 10 particles plays once per descent.
    /// </summary>
    private bool emit = true;

    [HideInInspector]
    public int catSlot;
    [HideInInspector]
    public int maxLineLife;

    void OnEnable() {
        stopMovTutorial = 0;
        vulnerableTime = true;
        transform.GetChild(0).GetComponent<CapsuleCollider2D>().enabled = true;
        EasyTouch.On_TouchStart += On_TouchStart;
        if (EncryptedPlayerPrefs.GetInt("MagnetTutorial") <= 2) { //releasing the tutorial
            playerLife = 3;
        } else { // tutorial solved
            playerLife = EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot));
        }
        // Starts the passive descent. A tap cancels it, and UpTreasure restarts it after a lift or
        // scroll step.
        InvokeRepeating("MoveDownBackground", 0f, 0.02f);
    }

    void Start() {
        startSpeed = 0f;

        if (EncryptedPlayerPrefs.GetInt("MagnetTutorial") <= 2) {
            // Seeds the hint timer so the hint re-appears 0.8 seconds after the last tap.
            timeTap = Time.time;
            tapTutorial.gameObject.SetActive(true);
            tapTutorial.Play("TapStayout", 0, 0);
            tapTutorial.SetBool("Enter", true);
        }
    }

    /// <summary>
    /// Runs every 0.02 seconds through InvokeRepeating. While the background is at or above
    /// camBotLimit, the player sinks toward y 0.75; otherwise the background moves up toward
    /// camBotLimit. Because startSpeed gains 0.1 per call, full speed is reached after 25 calls.
    /// </summary>
    void MoveDownBackground() {
        if (transform.localPosition.y != 0.75f && bgAquarium.transform.localPosition.y >= camBotLimit) {
            startSpeed = Mathf.Clamp(startSpeed + .1f, 0f, 2.5f);
            // Shadow scale falls with the distance d between the first child and the shadow, with
            // d clamped to [0.7, 3.7]. The scale is (1 - (d - 1.45) / 3) * 1.4: d 1.45 gives 1.4,
            // d 3.7 gives 0.35, and d 0.7 gives 1.75.
            shadow.transform.parent.localScale = new Vector3((1f - ((Mathf.Clamp(Vector3.Distance(transform.GetChild(0).position, shadow.position), 0.7f, 3.7f) - 1.45f) / 3f)) * 1.4f, (1f - ((Mathf.Clamp(Vector3.Distance(transform.GetChild(0).position, shadow.position), 0.7f, 3.7f) - 1.45f) / 3f)) * 1.4f, 1f);
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x, 0.75f, bgAquarium.transform.localPosition.z), startSpeed * Time.deltaTime);
        } else {
            // Only a descent that a tap interrupted (emit false) fires the burst.
            if (transform.localPosition.y == 0.75f && !emit) {
                shadow.transform.parent.GetComponent<ParticleSystem>().Emit(10);
                emit = true;
            }
            startSpeed = Mathf.Clamp(startSpeed + .1f, 0f, 2.5f);
            shadow.transform.parent.localScale = new Vector3((1f - ((Mathf.Clamp(Vector3.Distance(transform.GetChild(0).position, shadow.position), 0.7f, 3.7f) - 1.45f) / 3f)) * 1.4f, (1f - ((Mathf.Clamp(Vector3.Distance(transform.GetChild(0).position, shadow.position), 0.7f, 3.7f) - 1.45f) / 3f)) * 1.4f, 1f);
            bgAquarium.transform.localPosition = Vector3.MoveTowards(bgAquarium.transform.localPosition, new Vector3(bgAquarium.transform.localPosition.x, camBotLimit, bgAquarium.transform.localPosition.z), startSpeed * Time.deltaTime);
        }

        if (EncryptedPlayerPrefs.GetInt("MagnetTutorial") <= 2) {
            // The hint is replayed only if no tap came within the last 0.8 seconds and the player
            // is not frozen at the checkpoint (stage 1).
            if ((Time.time - timeTap) > 0.8f) {
                if (stopMovTutorial == 0 || stopMovTutorial == 2) {
                    tapTutorial.Play("TapStayout", 0, 0);
                    tapTutorial.SetBool("Enter", true);
                }
            }
        }
    }

    IEnumerator InvulnerableTime() {
        // Rebind resets the Animator before the Blink trigger, so a blink always starts from the
        // animator's initial state.
        GetComponent<Animator>().Rebind();
        GetComponent<Animator>().SetTrigger("Blink");
        yield return new WaitForSeconds(2f);
        // In the tutorial, losses are undone: life returns to 3, and icon 2, the one greyed first,
        // is recoloured.
        if (EncryptedPlayerPrefs.GetInt("MagnetTutorial") <= 2) {
            playerLife = 3;
            treasureGamelogic.transform.GetChild(4).GetChild(2).GetComponent<SpriteRenderer>().color = new Color32(214, 29, 107, 255);
        }
        vulnerableTime = true;
    }

    public void Crash(Collider2D coll) {
        // Only colliders named "Body" hurt, and only outside the 2-second blink window.
        if (coll.gameObject.name == "Body" && vulnerableTime) {
            playerLife = Mathf.Clamp(playerLife - 1, 0, maxLineLife);
            // The icon index is the life after the hit, so going from 3 to 2 greys icon 2, and
            // from 1 to 0 greys icon 0.
            treasureGamelogic.transform.GetChild(4).GetChild(playerLife).GetComponent<SpriteRenderer>().color = new Color32(58, 58, 58, 255);
            treasureGamelogic.StartCoroutine(treasureGamelogic.CameraVibrate(10));
            vulnerableTime = false;
            if (EncryptedPlayerPrefs.GetInt("MagnetTutorial") <= 2) {
                GetComponent<AudioFromAnim>().PlayAudioSFX(1, .3f); //crash sfx
                GetComponent<AudioFromAnim>().PlayAudioSFX2(2, 1f); //damage sfx
                StartCoroutine(InvulnerableTime());
            } else {
                // Outside the tutorial, every hit is saved at once, so remaining life persists per
                // slot and line.
                EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot), playerLife);
                if (playerLife > 0) {
                    GetComponent<AudioFromAnim>().PlayAudioSFX(1, .3f); //crash sfx
                    GetComponent<AudioFromAnim>().PlayAudioSFX2(2, 1f); //damage sfx
                    StartCoroutine(InvulnerableTime());
                } else {
                    EncryptedPlayerPrefs.SetInt("SlotSelectedLine" + catSlot, 0); //Reset Line
                    EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot), 0);

                    GetComponent<AudioFromAnim>().PlayAudioSFX2(3, 1f);
                    // Stops the descent, any lift in progress and all further input before the
                    // lose sequence runs.
                    CancelInvoke();
                    if (upTreasure != null) {
                        StopCoroutine(upTreasure);
                    }
                    transform.GetChild(1).GetComponent<LineBehaviour>().InvokeRepeating("BreakLine", 0f, 0.02f);
                    GetComponent<AudioFromAnim>().PlayAudioSFX(2, .3f); //lose sfx
                    transform.GetChild(0).GetComponent<Animator>().SetBool("Lose", true);
                    treasureGamelogic.StartCoroutine(treasureGamelogic.LoseGame());
                    EasyTouch.On_TouchStart -= On_TouchStart;
                    transform.GetChild(0).GetComponent<CapsuleCollider2D>().enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Performs one tap's step in one of three cases. In the first, while the background is at the
    /// bottom limit, the player rises by 1, capped at 2; from 0.75 it goes to 1.75, then to 2. In
    /// the second, with the player at about 2, the background drops by 1, down to -0.27; from 41.8
    /// it goes to 40.8. In the third, the player rises toward 3 at half speed, and with the
    /// background at -0.27 and the player at about 3 the game is won.
    /// </summary>
    IEnumerator UpTreasure() {
        // Stops the passive descent while the lift runs; the first two branches restart it when
        // they finish.
        CancelInvoke();
        if (!Approximately(transform.localPosition.y, 2, 0.2f) && bgAquarium.transform.localPosition.y >= camBotLimit) {
            ypos = Mathf.Clamp(transform.localPosition.y + 1, 0, 2f);
            // Lerp never reaches the target exactly, so the loop ends once the player is within
            // 0.1 of it.
            while (!Approximately(ypos, transform.localPosition.y, 0.1f)) {
                transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, ypos, transform.localPosition.z), maxSpeed * Time.deltaTime);
                shadow.transform.parent.localScale = new Vector3((1f - ((Mathf.Clamp(Vector3.Distance(transform.GetChild(0).position, shadow.position), 0.7f, 3.7f) - 1.45f) / 3f)) * 1.4f, (1f - ((Mathf.Clamp(Vector3.Distance(transform.GetChild(0).position, shadow.position), 0.7f, 3.7f) - 1.45f) / 3f)) * 1.4f, 1f);
                yield return new WaitForEndOfFrame();
            }
            InvokeRepeating("MoveDownBackground", 0f, 0.02f);
            yield break;
        }
        if (Approximately(transform.localPosition.y, 2, 0.2f) && bgAquarium.transform.localPosition.y > -0.27f && !Approximately(bgAquarium.transform.localPosition.y, -0.27f, 0.2f)) {
            ypos = Mathf.Clamp(bgAquarium.transform.localPosition.y - 1, -0.27f, camBotLimit);
            while (!Approximately(ypos, bgAquarium.transform.localPosition.y, 0.1f)) {
                bgAquarium.transform.localPosition = Vector3.Lerp(bgAquarium.transform.localPosition, new Vector3(bgAquarium.transform.localPosition.x, ypos, bgAquarium.transform.localPosition.z), maxSpeed * Time.deltaTime);
                shadow.transform.parent.localScale = new Vector3((1f - ((Mathf.Clamp(Vector3.Distance(transform.GetChild(0).position, shadow.position), 0.7f, 3.7f) - 1.45f) / 3f)) * 1.4f, (1f - ((Mathf.Clamp(Vector3.Distance(transform.GetChild(0).position, shadow.position), 0.7f, 3.7f) - 1.45f) / 3f)) * 1.4f, 1f);
                yield return new WaitForEndOfFrame();
            }
            InvokeRepeating("MoveDownBackground", 0f, 0.02f);
            yield break;
        }
        // Final stage: there is no restart of MoveDownBackground here, so the player stays up.
        ypos = Mathf.Clamp(transform.localPosition.y + 1, 0, 3);
        while (!Approximately(ypos, transform.localPosition.y, 0.1f)) {
            transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(transform.localPosition.x, ypos, transform.localPosition.z), (maxSpeed / 2) * Time.deltaTime);
            yield return new WaitForEndOfFrame();
        }
        // Winning needs both the background at its top stop (-0.27) and the player near 3, each
        // within 0.2.
        if (Approximately(bgAquarium.transform.localPosition.y, -0.27f, 0.2f)) {
            if (Approximately(transform.localPosition.y, 3, 0.2f)) {
                EasyTouch.On_TouchStart -= On_TouchStart;
                transform.GetChild(0).GetComponent<CapsuleCollider2D>().enabled = false;
                GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
                if (upTreasure != null) {
                    StopCoroutine(upTreasure);
                }
                CancelInvoke();
                transform.GetChild(0).GetComponent<Animator>().SetBool("Win", true);
                EasyTouch.On_TouchStart -= On_TouchStart;
                treasureGamelogic.StartCoroutine(treasureGamelogic.WinGame());
            }
        }
    }

    /// <summary>
    /// Sets the hint text and starts input and descent. OnEnable also subscribes and starts the
    /// descent.
    /// </summary>
    public void ActivateComponents() {
        tapTutorial.GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Tap");
        EasyTouch.On_TouchStart += On_TouchStart;
        InvokeRepeating("MoveDownBackground", 0f, 0.02f);
    }

    private float time, timeTap;
    void On_TouchStart(Gesture gesture) {
        // Only the first finger counts, and taps on the object named PauseButton are ignored.
        if (gesture.fingerIndex == 0) {
            if (gesture.pickObject == null || gesture.pickObject.name != "PauseButton") {
                CancelInvoke();
                // Stopping the previous UpTreasure lets rapid taps restart the lift from the
                // current position.
                if (upTreasure != null) {
                    StopCoroutine(upTreasure);
                }
                emit = false;
                // A tap in the final position wins at once without another lift.
                if (Approximately(bgAquarium.transform.localPosition.y, -0.27f, 0.2f) && Approximately(transform.localPosition.y, 3, 0.2f)) {
                    EasyTouch.On_TouchStart -= On_TouchStart;
                    transform.GetChild(0).GetComponent<CapsuleCollider2D>().enabled = false;
                    GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
                    transform.GetChild(0).GetComponent<Animator>().SetBool("Win", true);
                    treasureGamelogic.StartCoroutine(treasureGamelogic.WinGame());
                } else {
                    if (EncryptedPlayerPrefs.GetInt("MagnetTutorial") <= 2) {
                        tapTutorial.SetBool("Enter", false);
                        timeTap = Time.time;
                        // Tutorial checkpoint: with the background at about 33 and the player at
                        // about 1.8, everything freezes, the hint shows "Wait", and input is
                        // unsubscribed. The stop of all coroutines also cancels the pending audio
                        // stop, but that stop is restarted just below.
                        if (Approximately(bgAquarium.transform.localPosition.y, 33f, .5f) && Approximately(transform.localPosition.y, 1.8f, 0.2f) && stopMovTutorial == 0) {
                            stopMovTutorial = 1;
                            tapTutorial.SetBool("Enter", true);
                            tapTutorial.GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Wait");
                            StopAllCoroutines();
                            CancelInvoke("MoveDownBackground");
                            EasyTouch.On_TouchStart -= On_TouchStart;
                        }
                        if (stopMovTutorial != 1) {
                            upTreasure = UpTreasure();
                            StartCoroutine(upTreasure);
                            startSpeed = 0f;
                        }
                    } else {
                        upTreasure = UpTreasure();
                        StartCoroutine(upTreasure);
                        startSpeed = 0f;
                    }

                    // Taps less than 0.5 seconds apart play the looping tap sound; a slower tap
                    // plays a single effect.
                    if ((Time.time - time) < .5f) {
                        GetComponent<AudioFromAnim>().PlayAudioLoop(5, .05f);
                    } else {
                        GetComponent<AudioFromAnim>().PlayAudioSFX(6, .05f);
                    }
                    time = Time.time;
                }

                if (stopAudioLoop != null) {
                    StopCoroutine(stopAudioLoop);
                }
                // Restarted on every tap, so the loop stops 0.33 seconds after the last tap.
                stopAudioLoop = StopAudioLoop();
                StartCoroutine(stopAudioLoop);
            }
        }
    }

    public void CancelTouch() {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    public IEnumerator stopAudioLoop;
    IEnumerator StopAudioLoop() {
        yield return new WaitForSeconds(0.33333334f);
        GetComponent<AudioFromAnim>().StopAudioLoop();
    }

    /// <summary>
    /// Inclusive absolute-difference test. For example, Approximately(2.2f, 2, 0.2f) is true, and
    /// 2.3f gives false.
    /// </summary>
    public static bool Approximately(float a, float b, float threshold) {
        return (((a < b) ? (b - a) : (a - b)) <= threshold);
    }

    public int timer;
    void OnDisable() {
        // EasyTouch.On_TouchStart is a static event, so unsubscribing here and in OnDestroy keeps
        // taps from reaching a disabled or destroyed player.
        StopAllCoroutines();
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

    void OnDestroy() {
        EasyTouch.On_TouchStart -= On_TouchStart;
    }

}
