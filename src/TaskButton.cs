/*
 * Runs a main-menu mission button that stores one active task number and its remaining step count
 * in EncryptedPlayerPrefs under "ActualTask" and "Steps". On enable it picks a task when none is
 * stored and reassigns one once when "NextUpdate" is 1. It then shows either a completed state or
 * a localized goal text with the remaining count, and SetTag lays out the decorative children for
 * the current language. AssignSteps turns a task number into its starting step count. Releasing
 * the button plays a sound and starts ActivateBanner, which locks the main menu's colliders, fills
 * a larger banner with the task, prize and goal, and unlocks the banner's own colliders after a
 * short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TaskButton : MonoBehaviour
{

    /// <summary>
    /// Scale recorded in Start and restored on mouse up, so repeated presses never compound the 0.8
    /// shrink.
    /// </summary>
    private Vector3 originalSize;

    /// <summary>
    /// Root whose child Collider2D components are all switched off while the banner is open, so
    /// clicks cannot reach the menu behind it.
    /// </summary>
    public GameObject mainMenu;
    /// <summary>
    /// Banner filled by ActivateBanner; its children are addressed by index: 0 and 1 hold the
    /// colliders enabled after the delay, 2 to 5 and 10 hold text meshes, and its parent is the
    /// object activated to show it.
    /// </summary>
    public GameObject taskBanner;
    /// <summary>
    /// Hidden as soon as the banner opens.
    /// </summary>
    public SpriteRenderer plusSprite;
    /// <summary>
    /// Animator that stays off until the banner opens.
    /// </summary>
    public Animator coinsImage;
    /// <summary>
    /// Receives the "Fade" bool when the banner opens.
    /// </summary>
    public Animator fadeTask;
    /// <summary>
    /// Supplies taskValue, which AssignPrize reads with the task number minus one.
    /// </summary>
    public CollectWatchTask collectTask;

    /// <summary>
    /// Goal count shown on a completed banner, because "Steps" has already reached zero by then; it
    /// keeps its previous value if the task number matches none of the cases in ActivateBanner.
    /// </summary>
    private int maxStep;

    /// <summary>
    /// Candidates for the very first task; numbers 5 to 10 are not among them.
    /// </summary>
    private List<int> assignTask;

    private void OnEnable()
    {
        // Runs only when no task has ever been stored.
        if (!EncryptedPlayerPrefs.HasKey("ActualTask"))
        {
         
            assignTask = new List<int>() { 1, 2, 3, 4, 11, 12, 13, 14, 15, 16 };
            // The integer Random.Range excludes its upper bound, so the index runs 0 to 9 and
            // every entry can be drawn; for example index 4 stores task 11.
            EncryptedPlayerPrefs.SetInt("ActualTask", assignTask[Random.Range(0, assignTask.Count)]);

            // AssignSteps reads "ActualTask" back from the prefs, so it must run after the SetInt
            // above.
            AssignSteps();

        }

        //Task Update
        if (EncryptedPlayerPrefs.GetInt("NextUpdate") == 1 && !EncryptedPlayerPrefs.HasKey("NewMissions"))
        {

            // "NewMissions" is written first so this block runs at most once for the saved data,
            // even though "NextUpdate" stays 1. On a first launch with "NextUpdate" already 1,
            // both blocks run and this reassignment wins.
            EncryptedPlayerPrefs.SetInt("NewMissions", 1);
            // The old step count and task are cleared before the new ones are written.
            EncryptedPlayerPrefs.DeleteKey("Steps");

            EncryptedPlayerPrefs.DeleteKey("ActualTask");
            // Integer range 1 to 11 yields tasks 1 through 10.
            EncryptedPlayerPrefs.SetInt("ActualTask", Random.Range(1, 11));
            AssignSteps();
        }


        // Zero or below counts as finished; the button then shows the completed look instead of a
        // goal.
        if (EncryptedPlayerPrefs.GetInt("Steps") <= 0)
        {
            // The "Task" animator bool, the child 0 sprite and the child 1 "TaskComplete" text
            // together mark the completed state.
            GetComponent<Animator>().SetBool("Task", true);
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("TaskComplete");
        }
        else
        {
            GetComponent<Animator>().SetBool("Task", false);
            // The child 0 sprite is shown only for a completed task.
            transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

            // Label key follows the task range: up to 2 uses Mission1, 3 and 4 Mission2, 5 to 7
            // Mission3, 11 to 13 Mission5, 14 to 16 Mission6, 17 and 18 Mission7, anything else (8
            // to 10 or above 18) Mission4. Each replaces "#" with the remaining steps; task 6 with
            // 500 left puts 500 into the Mission3 text.
            if (EncryptedPlayerPrefs.GetInt("ActualTask") <= 2)
            {
                transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission1").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
            }
            //el 3, 4 es equipar arma blanca o secundaria
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt("ActualTask") == 4)
            {
                transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission2").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
            }
            //el 5,6 y 7 es de kills
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 5 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 7)
            {
                transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission3").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 11 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 13)
            {
                transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission5").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 14 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 16)
            {
                transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission6").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 17 || EncryptedPlayerPrefs.GetInt("ActualTask") == 18)
            {
                transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission7").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
            }
            else
            {
                transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission4").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
            }
        }

        // Runs last so the layout rereads the same "Steps" and "ActualTask" values the label was
        // just built from.
        SetTag();
    }


    private void Start()
    {
        // Start runs after the first OnEnable, so the scale is captured once the object is live.
        originalSize = transform.localScale;
    }

    /// <summary>
    /// Places children 2 to 5 as two mirrored pairs: 2 and 3 at plus and minus x with y 0.033, 4
    /// and 5 at plus and minus x with y 0. The spacing depends on the task state and on the
    /// "language" index from plain PlayerPrefs; an index outside 0 to 10 leaves the positions as
    /// they were.
    /// </summary>
    public void SetTag()
    {
        // A completed task uses one layout for every language.
        if (EncryptedPlayerPrefs.GetInt("Steps") <= 0)
        {
            transform.GetChild(2).localPosition = new Vector3(-1.902f, 0.033f, 0);
            transform.GetChild(3).localPosition = new Vector3(1.902f, 0.033f, 0);
            transform.GetChild(4).localPosition = new Vector3(-0.54f, 0, 0);
            transform.GetChild(5).localPosition = new Vector3(0.54f, 0, 0);
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 14 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 16)
        {
            if (PlayerPrefs.GetInt("language") == 0 || PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 10)
            {
                transform.GetChild(2).localPosition = new Vector3(-2.762f, 0.033f, 0);
                transform.GetChild(3).localPosition = new Vector3(2.762f, 0.033f, 0);
                transform.GetChild(4).localPosition = new Vector3(-1.4f, 0, 0);
                transform.GetChild(5).localPosition = new Vector3(1.4f, 0, 0);
            }
            else if (PlayerPrefs.GetInt("language") == 2)
            {
                transform.GetChild(2).localPosition = new Vector3(-3.462f, 0.033f, 0);
                transform.GetChild(3).localPosition = new Vector3(3.462f, 0.033f, 0);
                transform.GetChild(4).localPosition = new Vector3(-2.1f, 0, 0);
                transform.GetChild(5).localPosition = new Vector3(2.1f, 0, 0);
            }
            else if (PlayerPrefs.GetInt("language") == 3 || PlayerPrefs.GetInt("language") == 4)
            {
                transform.GetChild(2).localPosition = new Vector3(-2.462f, 0.033f, 0);
                transform.GetChild(3).localPosition = new Vector3(2.462f, 0.033f, 0);
                transform.GetChild(4).localPosition = new Vector3(-1.1f, 0, 0);
                transform.GetChild(5).localPosition = new Vector3(1.1f, 0, 0);
            }
            else if (PlayerPrefs.GetInt("language") == 5 || PlayerPrefs.GetInt("language") == 7)
            {
                transform.GetChild(2).localPosition = new Vector3(-2.962f, 0.033f, 0);
                transform.GetChild(3).localPosition = new Vector3(2.962f, 0.033f, 0);
                transform.GetChild(4).localPosition = new Vector3(-1.6f, 0, 0);
                transform.GetChild(5).localPosition = new Vector3(1.6f, 0, 0);
            }
            else if (PlayerPrefs.GetInt("language") == 6)
            {
                transform.GetChild(2).localPosition = new Vector3(-3.6f, 0.033f, 0);
                transform.GetChild(3).localPosition = new Vector3(3.6f, 0.033f, 0);
                transform.GetChild(4).localPosition = new Vector3(-2.2f, 0, 0);
                transform.GetChild(5).localPosition = new Vector3(2.2f, 0, 0);
            }
            else if (PlayerPrefs.GetInt("language") == 8)
            {
                transform.GetChild(2).localPosition = new Vector3(-3.2f, 0.033f, 0);
                transform.GetChild(3).localPosition = new Vector3(3.2f, 0.033f, 0);
                transform.GetChild(4).localPosition = new Vector3(-1.8f, 0, 0);
                transform.GetChild(5).localPosition = new Vector3(1.8f, 0, 0);
            }
            else if (PlayerPrefs.GetInt("language") == 9 || PlayerPrefs.GetInt("language") == 10)
            {
                transform.GetChild(2).localPosition = new Vector3(-3.062f, 0.033f, 0);
                transform.GetChild(3).localPosition = new Vector3(3.062f, 0.033f, 0);
                transform.GetChild(4).localPosition = new Vector3(-1.7f, 0, 0);
                transform.GetChild(5).localPosition = new Vector3(1.7f, 0, 0);
            }
        }
        else
        {
            // Every other task in progress uses narrower spacing; language 0 gives 2 and 0.6.
            if (PlayerPrefs.GetInt("language") == 0 || PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 8)
            {
                transform.GetChild(2).localPosition = new Vector3(-2f, 0.033f, 0);
                transform.GetChild(3).localPosition = new Vector3(2f, 0.033f, 0);
                transform.GetChild(4).localPosition = new Vector3(-0.6f, 0, 0);
                transform.GetChild(5).localPosition = new Vector3(0.6f, 0, 0);
            }
            else if (PlayerPrefs.GetInt("language") == 2)
            {
                transform.GetChild(2).localPosition = new Vector3(-2.03f, 0.033f, 0);
                transform.GetChild(3).localPosition = new Vector3(2.03f, 0.033f, 0);
                transform.GetChild(4).localPosition = new Vector3(-0.7f, 0, 0);
                transform.GetChild(5).localPosition = new Vector3(0.7f, 0, 0);
            }
            else if (PlayerPrefs.GetInt("language") == 3 || PlayerPrefs.GetInt("language") == 4)
            {
                transform.GetChild(2).localPosition = new Vector3(-2.462f, 0.033f, 0);
                transform.GetChild(3).localPosition = new Vector3(2.462f, 0.033f, 0);
                transform.GetChild(4).localPosition = new Vector3(-1.1f, 0, 0);
                transform.GetChild(5).localPosition = new Vector3(1.1f, 0, 0);
            }
            else if (PlayerPrefs.GetInt("language") == 5 || PlayerPrefs.GetInt("language") == 7)
            {
                transform.GetChild(2).localPosition = new Vector3(-2.26f, 0.033f, 0);
                transform.GetChild(3).localPosition = new Vector3(2.26f, 0.033f, 0);
                transform.GetChild(4).localPosition = new Vector3(-0.9f, 0, 0);
                transform.GetChild(5).localPosition = new Vector3(0.9f, 0, 0);
            }
            else if (PlayerPrefs.GetInt("language") == 6)
            {
                transform.GetChild(2).localPosition = new Vector3(-2.3f, 0.033f, 0);
                transform.GetChild(3).localPosition = new Vector3(2.3f, 0.033f, 0);
                transform.GetChild(4).localPosition = new Vector3(-0.9f, 0, 0);
                transform.GetChild(5).localPosition = new Vector3(0.9f, 0, 0);
            }
            else if (PlayerPrefs.GetInt("language") == 9 || PlayerPrefs.GetInt("language") == 10)
            {
                transform.GetChild(2).localPosition = new Vector3(-2.4f, 0.033f, 0);
                transform.GetChild(3).localPosition = new Vector3(2.4f, 0.033f, 0);
                transform.GetChild(4).localPosition = new Vector3(-1f, 0, 0);
                transform.GetChild(5).localPosition = new Vector3(1f, 0, 0);
            }
        }
    }

    /// <summary>
    /// Writes the starting step count for the stored task, then refreshes the child 1 label. A task
    /// number outside 1 to 18 leaves "Steps" untouched. For example task 7 stores 900 and task 14
    /// stores 50.
    /// </summary>
    private void AssignSteps()
    {
        //PRIMARY KILLS
        if (EncryptedPlayerPrefs.GetInt("ActualTask") == 1 || EncryptedPlayerPrefs.GetInt("ActualTask") == 15)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 75);
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 2)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 150);
        }

        //WEAPON EQUIPMENT
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 3)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 2);
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 4)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 3);
        }
        //KILLS
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 5)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 300);
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 6)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 500);
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 7)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 900);
        }
        //KNIFE KILLS
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 8 || EncryptedPlayerPrefs.GetInt("ActualTask") == 17)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 1);
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 9 || EncryptedPlayerPrefs.GetInt("ActualTask") == 18)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 2);
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 10)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 3);
        }
        //SECONDARY KILLS
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 11 || EncryptedPlayerPrefs.GetInt("ActualTask") == 14)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 50);
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 12 || EncryptedPlayerPrefs.GetInt("ActualTask") == 16)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 100);
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 13)
        {
            EncryptedPlayerPrefs.SetInt("Steps", 150);
        }

        // Same key table as OnEnable, so a freshly assigned task shows its full count at once.
        if (EncryptedPlayerPrefs.GetInt("ActualTask") <= 2)
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission1").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
        }
        //el 3, 4 es equipar arma blanca o secundaria
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt("ActualTask") == 4)
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission2").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
        }
        //el 5,6 y 7 es de kills
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 5 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 7)
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission3").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 11 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 13)
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission5").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 14 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 16)
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission6").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
        }
        else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 17 || EncryptedPlayerPrefs.GetInt("ActualTask") == 18)
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission7").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
        }
        else
        {
            transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission4").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
        }
    }

    private void AssignPrize()
    {
        // Child 10 of the banner shows "x" followed by the prize; task 3 reads taskValue[2], so
        // taskValue needs at least as many entries as the highest task number in use.
        taskBanner.transform.GetChild(10).GetComponent<EasyFontTextMesh>().Text = "x" + collectTask.taskValue[EncryptedPlayerPrefs.GetInt("ActualTask") - 1].ToString();
    }
    /// <summary>
    /// Coroutine started by OnMouseUp that opens and fills the task banner.
    /// </summary>
    IEnumerator ActivateBanner()
    {
        //MainMenu Cursors
        for (int i = 0; i < mainMenu.GetComponentsInChildren<Collider2D>().Length; i++)
        {
            // Colliders are disabled, not removed, so this loop only blocks input on the menu.
            mainMenu.GetComponentsInChildren<Collider2D>()[i].enabled = false;
        }

        plusSprite.enabled = false;

        //GameObjects and Texts Activation
        taskBanner.transform.parent.gameObject.SetActive(true);
        // Called after the banner's parent is activated, so the prize text is written on a visible
        // object.
        AssignPrize();

        fadeTask.SetBool("Fade", true);
        // Turning the Animator on lets the coin image start animating with the banner.
        coinsImage.enabled = true;

        // "Grow" starts the banner's opening animation.
        taskBanner.GetComponent<Animator>().SetBool("Grow", true);

        // Completed branch: the banner offers collection and shows the goal that was met.
        if (EncryptedPlayerPrefs.GetInt("Steps") <= 0)
        {
            


            // Child 2 is the action label, child 3 the heading and child 5 the description line.
            taskBanner.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = .47f;
            taskBanner.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Collect");
            taskBanner.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("TaskComplete");
            taskBanner.transform.GetChild(5).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("RewardText");

            // The goal is rebuilt from the task number with the same values AssignSteps uses,
            // because "Steps" no longer holds it; task 12 gives 100 and task 8 gives 1.
            if (EncryptedPlayerPrefs.GetInt("ActualTask") == 1 || EncryptedPlayerPrefs.GetInt("ActualTask") == 15)
            {
                maxStep = 75;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 2 || EncryptedPlayerPrefs.GetInt("ActualTask") == 13)
            {
                maxStep = 150;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt("ActualTask") == 9 || EncryptedPlayerPrefs.GetInt("ActualTask") == 18)
            {
                maxStep = 2;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 4 || EncryptedPlayerPrefs.GetInt("ActualTask") == 10)
            {
                maxStep = 3;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 5)
            {
                maxStep = 300;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 6)
            {
                maxStep = 500;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 7)
            {
                maxStep = 900;
            }
            //KNIFE KILLS
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 8 || EncryptedPlayerPrefs.GetInt("ActualTask") == 17)
            {
                maxStep = 1;
            }
            //SECONDARY KILLS
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 11 || EncryptedPlayerPrefs.GetInt("ActualTask") == 14)
            {
                maxStep = 50;
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 12 || EncryptedPlayerPrefs.GetInt("ActualTask") == 16)
            {
                maxStep = 100;
            }

            // The banner uses the "Mission1-2" and "Mission5-2" keys instead of the button's
            // "Mission1" and "Mission5". Size is mostly 0.52, 0.47 for language 9, and tasks 14 to
            // 18 keep whatever size child 4 already had.
            if (EncryptedPlayerPrefs.GetInt("ActualTask") <= 2)
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission1-2").Replace("#", maxStep.ToString());

                if (PlayerPrefs.GetInt("language") == 9)
                {
                    taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .47f;
                }
                else
                {
                    taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .52f;
                }
                
            }
            //el 3, 4 es equipar arma blanca o secundaria
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt("ActualTask") == 4)
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .52f;
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission2").Replace("#", maxStep.ToString());
            }
            //el 5,6 y 7 es de kills
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 5 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 7)
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .52f;
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission3").Replace("#", maxStep.ToString());
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 11 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 13)
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .52f;
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission5-2").Replace("#", maxStep.ToString());
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 14 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 16)
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission6").Replace("#", maxStep.ToString());
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 17 || EncryptedPlayerPrefs.GetInt("ActualTask") == 18)
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission7").Replace("#", maxStep.ToString());
            }
            else
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .52f;
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission4").Replace("#", maxStep.ToString());
            }

        }
        else
        {

            // In-progress branch; languages 7 and 9 get smaller text on children 2 and 4.
            if (PlayerPrefs.GetInt("language") == 7 || PlayerPrefs.GetInt("language") == 9)
            {
                taskBanner.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = .4f;
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .47f;
            }
            else
            {
                taskBanner.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = .47f;
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .52f;
            }
            
            // Child 2 invites watching an ad, and children 3 and 5 show the current-task heading
            // and description.
            taskBanner.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("WatchAd");
            taskBanner.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("CurrentTask");
            taskBanner.transform.GetChild(5).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("TaskText");

            // Here the goal text carries the remaining "Steps" rather than the original goal.
            if (EncryptedPlayerPrefs.GetInt("ActualTask") <= 2)
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission1-2").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());

                if (PlayerPrefs.GetInt("language") == 9)
                {
                    taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .47f;
                }
                else
                {
                    taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .52f;
                }
            }
            //el 3, 4 es equipar arma blanca o secundaria
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt("ActualTask") == 4)
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .52f;
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission2").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
            }
            //el 5,6 y 7 es de kills
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 5 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 7)
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .52f;
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission3").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 11 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 13)
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .52f;
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission5-2").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") >= 14 && EncryptedPlayerPrefs.GetInt("ActualTask") <= 16)
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission6").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
            }
            else if (EncryptedPlayerPrefs.GetInt("ActualTask") == 17 || EncryptedPlayerPrefs.GetInt("ActualTask") == 18)
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission7").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
            }
            else
            {
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Size = .52f;
                taskBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission4").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
            }
                     
        }


        // The banner's own colliders on children 0 and 1 turn on only after 0.3 seconds, so
        // nothing on the banner responds before then.
        yield return new WaitForSeconds(.3f);
        taskBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
        taskBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
    }

    private void OnMouseDown()
    {
        // The Animator is stopped while the button is held, and the button shrinks to 80 percent
        // of its current scale.
        GetComponent<Animator>().enabled = false;
        transform.localScale *= 0.8f;
    }
    private void OnMouseUp()
    {
        // Scale is restored before the Animator resumes.
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;

        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);

        // The banner opens on release, not on press.
        StartCoroutine(ActivateBanner());
    }
}
