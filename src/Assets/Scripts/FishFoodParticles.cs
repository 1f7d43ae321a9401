/*
 * Drops fish food where the player touches, once Tutorial is 9 and at least three rod launches are
 * recorded. Each drop emits one particle at the touch point and calls ForceASecond on a random cat
 * that is enabled, in phase 2 and has a growing timer balloon. For tasks 5 to 7 each drop also
 * counts down Steps and updates the task button. A single touch goes through On_TouchStart; with
 * PowerUp5 set, a held finger goes through On_TouchDown and the CountDown coroutine, which allows
 * one drop per 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishFoodParticles : MonoBehaviour
{
    public GameObject taskButton;
    public CatsButton[] cats;

    void OnEnable()
    {
        // The handlers are subscribed on enable and removed in OnDisable and OnDestroy, so a
        // disabled component receives no touch events.
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
    }

    /// <summary>
    /// Holds a running CountDown and stays non-null until it ends; On_TouchDown checks it as a
    /// throttle.
    /// </summary>
    IEnumerator countDown;
    /// <summary>
    /// Indices into cats of the cats that are eligible for food; the list is rebuilt on every
    /// handled touch.
    /// </summary>
    private List<int> catsOnPhase;
    IEnumerator CountDown()
    {
        GetComponent<ParticleSystem>().Emit(1);
        // Random.Range with int bounds excludes the upper bound, so the index always falls inside
        // catsOnPhase.
        cats[catsOnPhase[Random.Range(0, catsOnPhase.Count)]].ForceASecond();

        if (EncryptedPlayerPrefs.GetInt("ActualTask") == 5 || EncryptedPlayerPrefs.GetInt("ActualTask") == 6 || EncryptedPlayerPrefs.GetInt("ActualTask") == 7)
        {
            if (EncryptedPlayerPrefs.GetInt("Steps") > 0)
            {
                // Steps only goes down while it is positive. For example, 3 becomes 2 and the
                // Mission3 text shows 2 in place of '#', while 1 becomes 0 and the button switches
                // to its completed state.
                EncryptedPlayerPrefs.SetInt("Steps", EncryptedPlayerPrefs.GetInt("Steps") - 1);

                if (EncryptedPlayerPrefs.GetInt("Steps") == 0)
                {
                    taskButton.GetComponent<Animator>().SetBool("Task", true);
                    taskButton.GetComponent<Animator>().SetTrigger("Boing");
                    taskButton.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("TaskComplete");
                    taskButton.GetComponent<TaskButton>().SetTag();
                }
                else
                {
                    taskButton.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission3").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
                }
            }
        }

        yield return new WaitForSeconds(0.1f);
        // Clearing the field after the 0.1 s wait lets the next held-touch event start another
        // drop.
        countDown = null;
    }

    void On_TouchStart(Gesture gesture)
    {
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && EncryptedPlayerPrefs.GetInt("RodLaunches") >= 3)
        {
            // Only the first finger drops food.
            if (gesture.fingerIndex == 0)
            {
                catsOnPhase = new List<int>();
                for (int i = 0; i < cats.Length; i++)
                {
                    if (cats[i].enabled && cats[i].phase == 2 && cats[i].timerBallon.GetComponent<Animator>().GetBool("Grow"))
                    {
                        catsOnPhase.Add(i);
                    }
                }

                // Food drops only on empty space with no picked object, with at least one eligible
                // cat, and while the first eligible cat's box collider is on.
                if (gesture.pickObject == null && catsOnPhase.Count != 0 && cats[catsOnPhase[0]].GetComponent<BoxCollider2D>().enabled)
                {
                    transform.position = gesture.GetTouchToWordlPoint(10f);

                    GetComponent<ParticleSystem>().Emit(1);
                    cats[catsOnPhase[Random.Range(0, catsOnPhase.Count)]].ForceASecond();

                    if (EncryptedPlayerPrefs.GetInt("ActualTask") == 5 || EncryptedPlayerPrefs.GetInt("ActualTask") == 6 || EncryptedPlayerPrefs.GetInt("ActualTask") == 7)
                    {
                        if (EncryptedPlayerPrefs.GetInt("Steps") > 0)
                        {
                            EncryptedPlayerPrefs.SetInt("Steps", EncryptedPlayerPrefs.GetInt("Steps") - 1);

                            if (EncryptedPlayerPrefs.GetInt("Steps") == 0)
                            {
                                taskButton.GetComponent<Animator>().SetBool("Task", true);
                                taskButton.GetComponent<Animator>().SetTrigger("Boing");
                                taskButton.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                                taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("TaskComplete");
                                taskButton.GetComponent<TaskButton>().SetTag();
                            }
                            else
                            {
                                taskButton.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                                taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission3").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
                            }
                        }
                    }
                }
            }
        }
    }

    void On_TouchDown(Gesture gesture)
    {
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && EncryptedPlayerPrefs.GetInt("RodLaunches") >= 3)
        {          
            if (EncryptedPlayerPrefs.GetInt("PowerUp5") == 1)
            {
                // Unlike On_TouchStart, this checks the collider of cats[0] itself rather than the
                // collider of the first eligible cat.
                if (gesture.fingerIndex == 0 && cats[0].GetComponent<BoxCollider2D>().enabled)
                {
                    catsOnPhase = new List<int>();
                    for (int i = 0; i < cats.Length; i++)
                    {
                        if (cats[i].enabled && cats[i].phase == 2 && cats[i].timerBallon.GetComponent<Animator>().GetBool("Grow"))
                        {
                            catsOnPhase.Add(i);
                        }
                    }

                    // The food position follows the finger on every held event, even when no drop
                    // starts.
                    transform.position = gesture.GetTouchToWordlPoint(10f);
                    if (gesture.pickObject == null && catsOnPhase.Count != 0 && countDown == null)
                    {
                        countDown = CountDown();
                        StartCoroutine(countDown);
                    }
                }
            }            
        }
    }

    void OnDisable()
    {
        // If deactivation stops CountDown during its wait, the field would stay set and block
        // every later held-touch drop, so it is cleared here.
        countDown = null;
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
    }

    void OnDestroy()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchDown -= On_TouchDown;
    }
}
