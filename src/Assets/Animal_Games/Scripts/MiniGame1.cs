/*
 * A fish drifts away from a cat along local x, each tap pulls it back a fixed step, and a tap with
 * the fish at or below x 1.316 catches it. OnEnable builds the sprites and capture banner from
 * GameLogic data and saved prefs, and StartGame counts in, then starts MoveFish on a 0.02 s
 * repeat. Taps and swipes reach shared fields (accFactor, swipe, didSwipe, jumpNumber) through
 * EasyTouch handlers, and band changes in the Level setter start jump sequences with arrows to
 * swipe. Fail, HeartsOff and the win branch of On_TouchStart end rounds and save results.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class MiniGame1 : MonoBehaviour {

    /// <summary>
    /// Time.time of the last tap outside any object. MoveFish shows the tap hint again once 2
    /// seconds have passed since it, and only when Tutorial is 9. Because it starts at 0, the hint
    /// shows from the first tick until the first such tap.
    /// </summary>
    float timetoclick;

    /// <summary>
    /// Background camera size captured in OnEnable. It is the widest zoom, the upper clamp in
    /// MoveFish, and the value ZoomOut returns to after a win.
    /// </summary>
    public float orthoSize;
    /// <summary>
    /// Jumps (regular fish) or correct swipes (other fish) still owed in the current jump sequence;
    /// 0 means none is pending. CatJump acts only while it is above 0, and a wrong swipe forces it
    /// to 0.
    /// </summary>
    int jumpNumber;
    /// <summary>
    /// Read from PossibleLevelFish plus catSlot and raised to 1 when the stored value is 0. It
    /// divides tapValue, scales Time.timeScale during arrows, and sets how many banner stars are
    /// lit.
    /// </summary>
    [HideInInspector]
    public int difficulty;   //Difficulty of the game, it changes depending on fish level
    /// <summary>
    /// Suffix added to most pref keys, so each slot keeps its own line life, notification, idle
    /// time and capture state.
    /// </summary>
    public int catSlot;
    /// <summary>
    /// Values from 0 to fishes.Count - 1 select a regular fish. Values at or above the count select
    /// a legend entry, offset by the count. Negative values take the special path, where -2 and -3
    /// pick the coin and gem body sprites.
    /// </summary>
    public int fishId;
    /// <summary>
    /// Until StartGame's count-in ends, this holds the total heart count shown on screen. StartGame
    /// then replaces it with the saved line life, and misses lower it while the matching heart
    /// child is tinted.
    /// </summary>
    public int lineHealth;
    /// <summary>
    /// Index 0 to 3 into arrowPositions and arrowRotations. On_SwipeEnd compares it with the
    /// gesture's swipe value cast to int, so the arrays must follow that enum's order.
    /// </summary>
    int randomSide;
    /// <summary>
    /// Backing field for Level. OnDisable writes it directly, so its reset to 0 skips the setter's
    /// jump logic.
    /// </summary>
    int level;
    /// <summary>
    /// Base drift speed in units per second. It is set in OnEnable and raised to 5 when the line
    /// runs out, so the fish is carried off quickly.
    /// </summary>
    float fishSpeed = 1f;
    /// <summary>
    /// True while an arrow is open. It blocks the tap branch of On_TouchStart and lets On_SwipeEnd
    /// act. The win branch also sets it so no further tap is handled.
    /// </summary>
    public bool swipe;
    /// <summary>
    /// Set by the first swipe on an open arrow, so later swipes on the same arrow are ignored.
    /// JumpEnded reads it to tell a missed arrow from one already judged.
    /// </summary>
    bool didSwipe;
    /// <summary>
    /// Distance pulled per tap along x. With the regular formula, each band of 1.306 takes 9 ×
    /// difficulty taps; for example, difficulty 2 gives 1.306 / 18 ≈ 0.0726 per tap.
    /// </summary>
    Vector3 tapValue;



    #region Game Objects and Game variables

    //Game Objects-----
    public GameObject pauseButton;
    /// <summary>
    /// Parent whose children are the heart icons, indexed from 0. When health drops to n, the heart
    /// at index n is the one tinted.
    /// </summary>
    public GameObject heartsMiniGame;
    public GameObject fishCaptureBanner;
    public GameObject yesQuitMiniGame;

    /// <summary>
    /// Parallax layers. Their positions at OnEnable are the resting points that MoveFish shifts
    /// away from and ZoomOut returns to.
    /// </summary>
    public Transform mountains1;
    Vector3 mountains1Position;
    public Transform mountains2;
    Vector3 mountains2Position;

    /// <summary>
    /// The moving fish. Its child 3, child 0 holds the part sprites that OnEnable fills and
    /// OnDisable clears, indexed in step with the fishBanner and catFish children.
    /// </summary>
    public Transform fish;
    public Transform fishBanner;

    /// <summary>
    /// Child 9 of the cat. Its child 2, child 0 mirrors the fish parts, so the fish shown with the
    /// cat matches the swimming one.
    /// </summary>
    Transform catFish;
    public EasyFontTextMesh readyText;
    public Animator cat;
    public Camera bgCamera;
    public SpriteRenderer arrowMiniGame;
    public Transform touchAnimation;

    /// <summary>
    /// Both arrays are indexed by randomSide, so each needs at least four entries; CatArrow always
    /// uses entry 2.
    /// </summary>
    public Vector3[] arrowPositions;    //Arrow positions that change in the game
    public Vector3[] arrowRotations;    //Arrow rotations that change in the game
    /// <summary>
    /// Indexed by climateNumber - 1 for regular fish, by the legend index for legend fish, and at 6
    /// for special fish.
    /// </summary>
    public Sprite[] climateImages;  //Climate images for the fish capture banner

    /// <summary>
    /// Point that Fail drags the fish back to after a mistake. It is one band further away (1.306
    /// for regular fish, 6.904 / randomJumps otherwise), or the current spot when no sequence was
    /// under way.
    /// </summary>
    Vector3 losePosition;


    //Courotines---
    IEnumerator setIdle;
    IEnumerator cameraReposition;

    //------RUNNING GAME VARIABLE--------

    float accFactor;    //Acceleration of the fish
    public LineBehaviour line;
    /// <summary>
    /// Counts fish part slots beyond the fish's partName list. The first extra slot is placed at
    /// the mouth. The count is reset on each OnEnable, so names restart at extraPart0.
    /// </summary>
    int extraParts;

    /// <summary>
    /// Becomes true when StartGame finishes the count-in. Until then, taps still shake the camera
    /// but do not move the fish.
    /// </summary>
    bool start;
    #endregion

    /// <summary>
    /// Time.time of the previous tap. A tap within 0.5 s of it plays the looping reel sound instead
    /// of a single effect.
    /// </summary>
    float time;


    //TUTORIAL--------                
    public Animator tapTutorial;    //Tutorial text that appears and disappears
    /// <summary>
    /// Current hint coroutine. It stays null when Tutorial is 9, which is why the other-fish paths
    /// check it before stopping it.
    /// </summary>
    IEnumerator showTap;

    //---------------NEW MINIGAME VARIABLES-----------

    bool newFish;

    /// <summary>
    /// Number of distance bands for non-regular fish. OnEnable picks 5, 6 or 7, since Random.Range
    /// with int bounds excludes 8. It stays 0 for regular fish.
    /// </summary>
    int randomJumps;
    public GameObject buoy; //The buoy to mark where is the fish
    /// <summary>
    /// For non-regular fish, false until the first correct swipe of a sequence, which sets
    /// jumpNumber to 1–3. Later correct swipes then count poses down.
    /// </summary>
    bool jumped;

    /// <summary>
    /// Particle system found under the cat's child 5, child 4. Its rate is 4 while idle with a
    /// non-regular fish (unless CatSelected is 7), and 0 during jumps and after a loss.
    /// </summary>
    ParticleSystem tears;
    ParticleSystem.EmissionModule tearsEmission;
    public Animator splashCat;

    /// <summary>
    /// Camera size and y captured by CatJump, so CameraZoomOut can interpolate away from them and
    /// back.
    /// </summary>
    float orthographicStart,
        bgCameraStart;

    /// <summary>
    /// Each correct swipe removes the pose it plays, so one sequence never repeats a pose.
    /// JumpEnded refills the list.
    /// </summary>
    List<int> poses = new List<int> { 1, 2, 3 };    //Poses available on the feed animation

    /// <summary>
    /// Set by MoveFish every tick from the fish's band index; the setter acts only on a change. For
    /// regular fish, a change while accFactor is 0 (a tap since the last tick) to a band other than
    /// 0 or 4, with health left, starts a fish jump. It also pauses MoveFish until JumpEnded
    /// restarts it.
    /// </summary>
    private int Level {
        get {
            return level;
        }
        set {
            // Reacting only to a change keeps one band crossing from starting repeated jumps.
            if(level != value) {
                //Set the next fish action when the cat gets nearer
                if(GameLogic.Instance.fishes.Count > fishId) {
                    //Jump action
                    if(accFactor == 0 && value != 4 && lineHealth != 0 && value != 0) { //Did not recieve a click
                        // When Tutorial is 9 the jump count is random; any other value forces a
                        // single jump. At difficulty 1, Random.Range(0, 2) yields 0 or 1, and
                        // CatJump does nothing while jumpNumber is 0.
                        if(EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {  //Normal Behaviour
                            if(difficulty == 1) {
                                jumpNumber = Random.Range(0, 2);
                            }
                            else {
                                // The int overload excludes the upper bound, so this yields 1 to
                                // difficulty; difficulty 3 gives 1, 2 or 3.
                                jumpNumber = Random.Range(1, difficulty + 1);
                            }
                        }
                        else {  //Tutorial Behaviour
                            jumpNumber = 1;
                        }
                        // Picks the jump animation variant from 1 to difficulty, independently of
                        // jumpNumber.
                        fish.GetComponent<Animator>().SetInteger("difficulty", Random.Range(1, difficulty + 1));
                        fish.GetComponent<Animator>().SetTrigger("Jump");
                        GetComponent<AudioFromAnim>().StopAudioLoop();
                        // Stops the drift and the per-tick band checks during the jump. JumpEnded
                        // restarts MoveFish when the sequence ends.
                        CancelInvoke("MoveFish");
                    }
                    level = value;
                }
                else
                {
                    // For other fish, a tap-driven move into a new band shows the buoy and clears
                    // jumpNumber and jumped, so the next sequence starts fresh. Bands 0 and
                    // randomJumps are excluded. The buoy's active flag prevents re-arming while
                    // one is already showing.
                    if(accFactor == 0 && value != randomJumps && lineHealth != 0 && value != 0 && !buoy.activeSelf) {
                        jumpNumber = 0;
                        jumped = false;
                        buoy.SetActive(true);
                    }
                    level = value;
                }
            }
        }
    }

	// Use this for initialization
	void OnEnable () {
        // Runs on every enable, so each per-round field is reset here. First, the resting
        // positions and the widest camera size are captured, before MoveFish starts changing them.
        mountains1Position = mountains1.localPosition;
        mountains2Position = mountains2.localPosition;

        orthoSize = bgCamera.orthographicSize;
        difficulty = EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catSlot);
        if (difficulty == 0)
            difficulty = 1;

        //If is a new fish its speed depends on its level
        randomJumps = 0;
        // Hard-coded child path: the cat must keep this particle system at child 5, child 4.
        tears = cat.transform.GetChild(5).GetChild(4).GetComponent<ParticleSystem>();
        tearsEmission = tears.emission;
        // Regular and special fish: both values scale with the band width of 1.306. fishSpeed
        // works out to 1.311 × 0.8 / 9 ≈ 0.1165 at every difficulty, while tapValue shrinks, so
        // higher difficulty needs more taps against the same drift.
        if(GameLogic.Instance.fishes.Count > fishId) {
            tapValue = new Vector3(1.306f / (9 * difficulty), 0, 0);
            fishSpeed = 1.311f / (9 * difficulty) * (0.8f * difficulty);
        }
        else {
            // Other fish: a band is 6.904 / randomJumps wide and takes 12 × difficulty taps. For
            // example, randomJumps 5 and difficulty 1 give a tap of 1.3808 / 12 ≈ 0.115, and the
            // drift is set to the same value per second.
            float random = Random.Range(5, 8);
            randomJumps = (int)random;

            tapValue = new Vector3(6.904f / randomJumps / (12 * difficulty), 0, 0);
            fishSpeed = 6.904f / randomJumps / (12 * difficulty);

            if(EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) != 7) {
                tearsEmission.rateOverTime = 4;
            }
        }

        // These are static events. OnDisable and OnDestroy remove the handlers again, so an
        // inactive instance stops receiving input.
        EasyTouch.On_TouchStart += On_TouchStart;

        EasyTouch.On_SwipeEnd += On_SwipeEnd;

        // StartGame runs the count-in and starts MoveFish; nothing moves the fish before it
        // completes.
        StartCoroutine(StartGame());

        //Totally necessaries to prevent erros
        setIdle = SetIdle();

        // Must be assigned before the part loop below, which writes to this object's children.
        catFish = cat.transform.GetChild(9);
        // The component is reused across rounds, so the round flags are cleared on every enable.
        start = false;
        swipe = false;
        extraParts = 0;
        newFish = false;
        //Tutorial stuff
        if(EncryptedPlayerPrefs.GetInt("Tutorial") != 9) {
            // When Tutorial is not 9, the hint becomes visible now. Its coroutine is created but
            // not started; later taps start it.
            tapTutorial.GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Tap");  
            tapTutorial.gameObject.SetActive(true);
            showTap = ShowTap();
        }
        else {
            tapTutorial.GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Tap");
        }

        //First set all parts off, this is for extra parts
        for (int i = 1; i < fishBanner.transform.parent.childCount; i++) {
            fishBanner.transform.parent.GetChild(i).gameObject.SetActive(false);
        }
        //If it is a fish, obviously
        if(fishId >= 0 && fishId < GameLogic.Instance.fishes.Count) {
            for (int i = 0; i < fish.GetChild(3).GetChild(0).childCount; i++) {  //An active or inactive part is an active or inactive object.
                if(i < GameLogic.Instance.fishes[fishId].partName.Length) //Every part of the body can take care of him things
                {
                    //=======================================================
                    //Now we assign the right name of the assets, according to fish
                    fish.transform.GetChild(3).GetChild(0).GetChild(i).name = GameLogic.Instance.fishes[fishId].partName[i];

                    fishBanner.transform.GetChild(i).name = GameLogic.Instance.fishes[fishId].partName[i];

                    catFish.GetChild(2).GetChild(0).GetChild(i).name = GameLogic.Instance.fishes[fishId].partName[i];
                    // catFish's scale is reset before the special case, so an earlier enlargement
                    // does not carry over; OnDisable resets the other two copies.
                    catFish.GetChild(2).GetChild(0).GetChild(i).localScale = Vector3.one;
                    // Only part 3 of fishId 59 is enlarged, by 1.204, in all three copies.
                    if (fishId == 59 && i == 3)
                    {
                        fish.transform.GetChild(3).GetChild(0).GetChild(i).localScale = new Vector3(1.204f, 1.204f, 1f);
                        fishBanner.transform.GetChild(i).localScale = new Vector3(1.204f, 1.204f, 1f);
                        catFish.transform.GetChild(2).GetChild(0).GetChild(i).localScale = new Vector3(1.204f, 1.204f, 1f);
                    }

                    //=======================================================
                    //now we assign the right position of each part, according to the xml.
                    fish.transform.GetChild(3).GetChild(0).GetChild(i).localPosition = GameLogic.Instance.fishes[fishId].assetsPositions[i];

                    fishBanner.transform.GetChild(i).localPosition = GameLogic.Instance.fishes[fishId].assetsPositions[i];

                    catFish.GetChild(2).GetChild(0).GetChild(i).localPosition = GameLogic.Instance.fishes[fishId].assetsPositions[i];

                    //=======================================================
                    //Now we assign the sprite depending on its name, yeah all names must be according to the sprite listed on the xml        
                    fish.transform.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.fishes[fishId].sprites[i];

                    fishBanner.transform.GetChild(i).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.fishes[fishId].sprites[i];

                    catFish.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.fishes[fishId].sprites[i];

                    //=======================================================
                    //Lastly we assign its sortLayer number, just because
                    fish.transform.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = GameLogic.Instance.fishes[fishId].sortLayer[i] + 32;

                    fishBanner.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = GameLogic.Instance.fishes[fishId].sortLayer[i] + 11;

                    catFish.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = GameLogic.Instance.fishes[fishId].sortLayer[i] + 31;


                    // flipX is first cleared on all three copies, so the rules below start from a
                    // known state. A name containing Right is decided by isMirrored alone; only
                    // names without Right are checked against isMirrored2 for Left.
                    fish.transform.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;

                    fishBanner.transform.GetChild(i).GetComponent<SpriteRenderer>().flipX = false;

                    catFish.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;

                    if (GameLogic.Instance.fishes[fishId].isMirrored &&
                        GameLogic.Instance.fishes[fishId].partName[i].Contains("Right"))
                    {
                        fish.transform.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = true;

                        fishBanner.transform.GetChild(i).GetComponent<SpriteRenderer>().flipX = true;

                        catFish.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = true;
                    }
                    else if (!GameLogic.Instance.fishes[fishId].isMirrored &&
                        GameLogic.Instance.fishes[fishId].partName[i].Contains("Right"))
                    {
                        fish.transform.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;

                        fishBanner.transform.GetChild(i).GetComponent<SpriteRenderer>().flipX = false;

                        catFish.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
                    }
                    else if (GameLogic.Instance.fishes[fishId].isMirrored2 &&
                        GameLogic.Instance.fishes[fishId].partName[i].Contains("Left"))
                    {
                        fish.transform.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = true;

                        fishBanner.transform.GetChild(i).GetComponent<SpriteRenderer>().flipX = true;

                        catFish.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = true;
                    }
                    else if (!GameLogic.Instance.fishes[fishId].isMirrored2 &&
                        GameLogic.Instance.fishes[fishId].partName[i].Contains("Left"))
                    {
                        fish.transform.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;

                        fishBanner.transform.GetChild(i).GetComponent<SpriteRenderer>().flipX = false;

                        catFish.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
                    }
                }
                else //Treat him like other possible body part, remember the replacability
                {
                    // Only the first extra slot moves to mouthPosition; later ones keep their
                    // place and just get the next name. With a 7-entry partName, slot 7 becomes
                    // extraPart0 at the mouth and slot 8 becomes extraPart1.
                    if (extraParts == 0)
                    {
                        fish.transform.GetChild(3).GetChild(0).GetChild(i).localPosition = GameLogic.Instance.fishes[fishId].mouthPosition;

                        fishBanner.transform.GetChild(i).localPosition = GameLogic.Instance.fishes[fishId].mouthPosition;

                        catFish.GetChild(2).GetChild(0).GetChild(i).localPosition = GameLogic.Instance.fishes[fishId].mouthPosition;
                    }
                    fish.transform.GetChild(3).GetChild(0).GetChild(i).name = "extraPart" + extraParts;

                    fishBanner.transform.GetChild(i).name = "extraPart" + extraParts;

                    catFish.GetChild(2).GetChild(0).GetChild(i).name = "extraPart" + extraParts;
                    extraParts++;
                }
            }
        }
        //If it is a legend, obviously
        else if(fishId >= GameLogic.Instance.fishes.Count && fishId >= 0) {
            fishBanner.transform.parent.GetChild(fishId - (GameLogic.Instance.fishes.Count - 1)).gameObject.SetActive(true);
        }
        //=========================================================
        else if(fishId < GameLogic.Instance.fishes.Count && fishId < 0) { //Special fishes
            fishBanner.transform.GetChild(0).name = "Flipper_Left";
            fishBanner.transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 7;
            fishBanner.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[2];
            fishBanner.transform.GetChild(0).localPosition = new Vector3(-0.14f, -0.48f, 0);

            fish.transform.GetChild(3).GetChild(0).GetChild(0).name = "Flipper_Left";
            fish.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 41;
            fish.transform.GetChild(3).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[2];
            fish.transform.GetChild(3).GetChild(0).GetChild(0).localPosition = new Vector3(-0.14f, -0.48f, 0);

            catFish.GetChild(2).GetChild(0).GetChild(0).name = "Flipper_Left";
            catFish.transform.GetChild(2).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 41;
            catFish.transform.GetChild(2).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[2];
            catFish.transform.GetChild(2).GetChild(0).GetChild(0).localPosition = new Vector3(-0.14f, -0.48f, 0);




            fishBanner.transform.GetChild(1).name = "Flipper_Right";
            fishBanner.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 5;
            fishBanner.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[2];
            fishBanner.transform.GetChild(1).localPosition = new Vector3(-0.502f, -0.407f, 0);

            fish.transform.GetChild(3).GetChild(0).GetChild(1).name = "Flipper_Right";
            fish.transform.GetChild(3).GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 39;
            fish.transform.GetChild(3).GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[2];
            fish.transform.GetChild(3).GetChild(0).GetChild(1).localPosition = new Vector3(-0.502f, -0.407f, 0);

            catFish.GetChild(2).GetChild(0).GetChild(1).name = "Flipper_Right";
            catFish.transform.GetChild(2).GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 39;
            catFish.transform.GetChild(2).GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[2];
            catFish.transform.GetChild(2).GetChild(0).GetChild(1).localPosition = new Vector3(-0.502f, -0.407f, 0);



            fishBanner.transform.GetChild(2).name = "Tail";
            fishBanner.transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 5;
            fishBanner.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[3];
            fishBanner.transform.GetChild(2).localPosition = new Vector3(0.375f, -0.475f, 0);

            fish.transform.GetChild(3).GetChild(0).GetChild(2).name = "Tail";
            fish.transform.GetChild(3).GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 39;
            fish.transform.GetChild(3).GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[3];
            fish.transform.GetChild(3).GetChild(0).GetChild(2).localPosition = new Vector3(0.375f, -0.475f, 0);

            catFish.GetChild(2).GetChild(0).GetChild(2).name = "Tail";
            catFish.transform.GetChild(2).GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 39;
            catFish.transform.GetChild(2).GetChild(0).GetChild(2).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[3];
            catFish.transform.GetChild(2).GetChild(0).GetChild(2).localPosition = new Vector3(0.375f, -0.475f, 0);


            fishBanner.transform.GetChild(5).name = "Mouth";
            fishBanner.transform.GetChild(5).GetComponent<SpriteRenderer>().sortingOrder = 7;
            fishBanner.transform.GetChild(5).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[4];
            fishBanner.transform.GetChild(5).localPosition = new Vector3(-0.459f, -0.138f, 0);

            fish.transform.GetChild(3).GetChild(0).GetChild(5).name = "Mouth";
            fish.transform.GetChild(3).GetChild(0).GetChild(5).GetComponent<SpriteRenderer>().sortingOrder = 41;
            fish.transform.GetChild(3).GetChild(0).GetChild(5).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[4];
            fish.transform.GetChild(3).GetChild(0).GetChild(5).localPosition = new Vector3(-0.459f, -0.138f, 0);

            catFish.GetChild(2).GetChild(0).GetChild(5).name = "Mouth";
            catFish.transform.GetChild(2).GetChild(0).GetChild(5).GetComponent<SpriteRenderer>().sortingOrder = 41;
            catFish.transform.GetChild(2).GetChild(0).GetChild(5).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[4];
            catFish.transform.GetChild(2).GetChild(0).GetChild(5).localPosition = new Vector3(-0.459f, -0.138f, 0);



            fishBanner.transform.GetChild(6).name = "Body";
            fishBanner.transform.GetChild(6).GetComponent<SpriteRenderer>().sortingOrder = 6;
            fishBanner.transform.GetChild(6).localPosition = new Vector3(-0.009f, 0, 0);

            fish.transform.GetChild(3).GetChild(0).GetChild(6).localPosition = new Vector3(-0.009f, 0, 0);


            catFish.GetChild(2).GetChild(0).GetChild(6).name = "Body";
            catFish.transform.GetChild(2).GetChild(0).GetChild(6).GetComponent<SpriteRenderer>().sortingOrder = 40;

            catFish.transform.GetChild(2).GetChild(0).GetChild(6).localPosition = new Vector3(-0.009f, 0, 0);

            if (fishId == -2)
            {
                fishBanner.transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[0];

                fish.transform.GetChild(3).GetChild(0).GetChild(6).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[0];

                catFish.GetChild(2).GetChild(0).GetChild(6).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[0];
            }
            else if(fishId == -3)
            {
                fishBanner.transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[1];

                fish.transform.GetChild(3).GetChild(0).GetChild(6).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[1];

                catFish.GetChild(2).GetChild(0).GetChild(6).GetComponent<SpriteRenderer>().sprite = GameLogic.Instance.specialFishes[1];
            }
        }
        //Game Sounds, if the game was deactivated by a call or something like that, it turns back on
        if(PlayerPrefs.GetInt("SFX") == 1)
            Camera.main.GetComponents<AudioSource>()[0].volume = 0.3f;

        #region Music-Main Sounds and Text
        // Regular fish use sound[0] and text keys per id. climateNumber is 1-based, so climate 1
        // maps to climateImages[0].
        if (fishId >= 0 && fishId < GameLogic.Instance.fishes.Count) {
            if(PlayerPrefs.GetInt("music") == 1)
                Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[0];   //Jungle
            fishCaptureBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("FishName" + fishId);
            fishCaptureBanner.transform.GetChild(7).GetComponent<SpriteRenderer>().sprite = climateImages[GameLogic.Instance.fishes[fishId].climateNumber - 1];
            fishCaptureBanner.transform.GetChild(8).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("FishDescription" + fishId);

        }
        else if(fishId >= GameLogic.Instance.fishes.Count) {
            // Text keys and the climate index use fishId - Count, a 0-based legend index. With
            // Count 60 and fishId 61, this reads LegendName1 and climateImages[1], while the
            // banner branch above showed child 2.
            if(PlayerPrefs.GetInt("music") == 1)
                Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[8]; //temple
            fishCaptureBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("LegendName" + (fishId - GameLogic.Instance.fishes.Count));
            fishCaptureBanner.transform.GetChild(7).GetComponent<SpriteRenderer>().sprite = climateImages[fishId - GameLogic.Instance.fishes.Count];
            fishCaptureBanner.transform.GetChild(8).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("LegendDescription" + (fishId - GameLogic.Instance.fishes.Count));
        }
        else {
            if(PlayerPrefs.GetInt("music") == 1)
                Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[0];   //Jungle
            // Special fish share climate image 6 and choose name and description keys by id; ids
            // other than -2 and -3 keep whatever text the banner already had.
            fishCaptureBanner.transform.GetChild(7).GetComponent<SpriteRenderer>().sprite = climateImages[6];
            if(fishId == -2) {
                fishCaptureBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("CoinFishName");
                fishCaptureBanner.transform.GetChild(8).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("CoinFishDescription");
            }
            else if(fishId == -3) {
                fishCaptureBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("GemFishName");
                fishCaptureBanner.transform.GetChild(8).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("GemFishDescription");
            }
        }
        // Restarts playback so the clip assigned above is the one heard, at pitch 1 and looping.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Stop();
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().pitch = 1;
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().loop = true;
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Play();
        }
        // The fish starts unpulled. Taps set Pulling, and each MoveFish tick clears it.
        fish.GetComponent<Animator>().SetBool("Pulling", false);
        #endregion

        #region Texts On FishCaptureBanner
        // FishNumbers holds one digit per fish id: the highest difficulty caught so far, with '0'
        // for never caught. It must be longer than fishId. A stored '2' with difficulty 3 shows
        // BiggerFish, '2' with difficulty 2 shows ThisAgain, and only '0' sets newFish.
        if(fishId >= 0) {
            //Get how many levels were stored
            string numbers = EncryptedPlayerPrefs.GetString("FishNumbers");
            char[] ch = numbers.ToCharArray();

            
            if(difficulty > (int)char.GetNumericValue(ch[fishId]) && ch[fishId] != '0') {
                fishCaptureBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ok");
                fishCaptureBanner.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("BiggerFish");
            }
            else if (difficulty <= (int)char.GetNumericValue(ch[fishId]) && ch[fishId] != '0') {
                if(PlayerPrefs.GetInt("language") == 5) {
                    fishCaptureBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.43f;
                }
                else {
                    fishCaptureBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
                }
                fishCaptureBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Sell");
                fishCaptureBanner.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("ThisAgain");
            }
            else  {
                newFish = true;
                fishCaptureBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ok");
                fishCaptureBanner.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("NewFish");
            }
        }
        else {
            fishCaptureBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ok");
            fishCaptureBanner.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Rich");
        }
        // Final size of the button text: 0.5 for language 5, 0.63 otherwise.
        if (PlayerPrefs.GetInt("language") == 5) {
            fishCaptureBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
        }
        else {
            fishCaptureBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
        }
        // Dims all three stars under child 10 to 30% alpha, then makes the first difficulty of
        // them opaque; difficulty 2 lights stars 0 and 1.
        for (int i = 0; i < 3; i++) {
            fishCaptureBanner.transform.GetChild(10).GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
        }
        for (int j = 0; j < difficulty; j++) {
            fishCaptureBanner.transform.GetChild(10).GetChild(j).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
        }
        #endregion
    }

    #region Gameplay behavior
    /// <summary>
    /// Runs on a 0.02 s repeat after a win and eases the camera and mountains back to rest. Each
    /// value snaps once it is within 0.005 of its target, so the easing ends. Size closes 2 ×
    /// deltaTime of the gap per call, clamped to 3.72..orthoSize; the mountains move at 2 units per
    /// second.
    /// </summary>
    void ZoomOut() {
        //Slowly move to the right
        if(!Approximately(bgCamera.orthographicSize, orthoSize,0.005f))
            bgCamera.orthographicSize = Mathf.Clamp(Mathf.Lerp(bgCamera.orthographicSize, orthoSize, Time.deltaTime * 2f), 3.72f, orthoSize);
        else
            bgCamera.orthographicSize = orthoSize;
        // Position eases only while both x and y are more than 0.005 from zero. Once either is
        // close, it snaps straight to the origin.
        if (!Approximately(bgCamera.transform.localPosition.x, 0, 0.005f) &&
            !Approximately(bgCamera.transform.localPosition.y, 0, 0.005f))
            bgCamera.transform.localPosition = Vector3.Slerp(bgCamera.transform.localPosition, Vector3.zero, Time.deltaTime * 2f);
        else
            bgCamera.transform.localPosition = new Vector3(0, 0, 0);
        if(!Approximately(mountains1.localPosition.x,mountains1Position.x, 0.005f))
            mountains1.localPosition = Vector3.MoveTowards(mountains1.localPosition, new Vector3(mountains1Position.x, mountains1.localPosition.y, 0), Time.deltaTime * 2f);
        else
            mountains1.localPosition = new Vector3(mountains1Position.x, mountains1.localPosition.y, 0);

        if (!Approximately(mountains2.localPosition.x, mountains2Position.x, 0.005f))
            mountains2.localPosition = Vector3.MoveTowards(mountains2.localPosition, new Vector3(mountains2Position.x, mountains2.localPosition.y, 0), Time.deltaTime * 2f);
        else
            mountains2.localPosition = new Vector3(mountains2Position.x, mountains2.localPosition.y, 0);
    }

    /// <summary>
    /// Count-in coroutine: shows Ready2, marks lost hearts, fades the hearts in one by one, then
    /// shows Go and starts the game. Order matters: lineHealth is used as the full heart count
    /// before being overwritten with the saved line life.
    /// </summary>
    IEnumerator StartGame() {
        readyText.gameObject.SetActive(true);
        readyText.Text = LocalizationText.GetText("Ready2");

        //Wait until the cat appear
        yield return new WaitForSeconds(0.1f);
        //Check for sell powerup
        int reduce = lineHealth - EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot));
        if(reduce != 0)
            for (int i = lineHealth-1; i >= 0; i--) {
                if(reduce == 0)
                    break;
                heartsMiniGame.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.78039217f, 1);
                reduce -= 1;
            }
        // Hearts fade in over 0.9 s in total, whatever their count; 3 hearts wait 0.3 s each.
        for (int i = 0; i < lineHealth; i++) {
            heartsMiniGame.transform.GetChild(i).GetComponent<Animator>().SetBool("Fade", true);
            yield return new WaitForSeconds(.9f / lineHealth);
        }
        lineHealth = EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot));
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
            pauseButton.GetComponent<Animator>().SetBool("Fade", true);
        }
        readyText.Text = LocalizationText.GetText("Go");
        yield return new WaitForSeconds(0.75f);
        readyText.gameObject.SetActive(false);
        // MoveFish starts only now. It drives drift, camera and band changes every 0.02 s until a
        // jump, win or loss cancels it.
        InvokeRepeating("MoveFish", 0f, 0.02f);
        start = true;
        if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9) {
            tapTutorial.SetBool("Enter", true);
        }
        else {
            pauseButton.GetComponent<CircleCollider2D>().enabled = true;
        }

    }

    /// <summary>
    /// After 0.5 s, recenters the hint, resets its text and plays TapStayout from the start.
    /// Callers stop the previous instance and create a new one before starting it, so only one
    /// delay runs.
    /// </summary>
    IEnumerator ShowTap() {
        yield return new WaitForSeconds(0.5f);
        tapTutorial.transform.localPosition = Vector3.zero;
        tapTutorial.GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Tap");
        tapTutorial.Play("TapStayout", 0, 0f);
        tapTutorial.SetBool("Enter", true);
    }

    /// <summary>
    /// Shakes the camera's parent for `times` steps of 0.05 s, each with a fresh x offset within
    /// ±0.1. Resetting to the origin before adding the offset keeps offsets from piling up, and the
    /// last line leaves it at rest. A tap's 5 steps last 0.25 s.
    /// </summary>
    IEnumerator CameraVibrate(int times) {
        for(int i = 0; i < times; i++) {
            bgCamera.transform.parent.localPosition = new Vector3(0, 0, -10);
            bgCamera.transform.parent.localPosition = new Vector3(bgCamera.transform.parent.localPosition.x + Random.Range(-0.1f, 0.1f), bgCamera.transform.parent.localPosition.y, -10);
            yield return new WaitForSeconds(0.05f);
        }
        bgCamera.transform.parent.localPosition = new Vector3(0, 0, -10);
    }

    /// <summary>
    /// Returns the cat to idle about a third of a second after the last tap. On_TouchStart restarts
    /// this on every tap, so the cat idles only after a pause.
    /// </summary>
    IEnumerator SetIdle() {
        yield return new WaitForSeconds(0.333333343f);
        GetComponent<AudioFromAnim>().StopAudioLoop();
        cat.SetInteger("Level", 0);
    }

    /// <summary>
    /// Judges the open arrow. Only the first swipe on it counts. accFactor becomes 0.01 rather than
    /// 0, so the Level setter does not treat a swipe as a tap.
    /// </summary>
    void On_SwipeEnd(Gesture gesture) {
        // Base action on finger index and count (not necessary if use of one finger and check for OverUIElement function are enough, left here as example)
        if(gesture.fingerIndex == 0 && gesture.touchCount == 1) {

            //Miniminigame
            if(swipe && !didSwipe) {
                accFactor = 0.01f;  //New acceleration added
                didSwipe = true;

                // The gesture's direction, cast to int, must equal randomSide.
                if((int)gesture.swipe == randomSide) {   //Correct
                    // Regular fish: a correct swipe pulls the fish one tap step and restores
                    // normal time.
                    if(GameLogic.Instance.fishes.Count > fishId) {
                        Time.timeScale = 1f;
                        fish.localPosition -= tapValue;
                    }
                    else {
                        // Other fish: the first correct swipe sets how many more correct swipes
                        // the sequence asks for, 1 to 3. Each later one plays an unused pose,
                        // counts jumpNumber down and shows the level-up effect; WaitForNextAction
                        // keeps opening arrows while jumpNumber is above 0.
                        if(!jumped) {
                            jumped = true;
                            jumpNumber = Random.Range(1, 4);
                        }
                        else {
                            int random = Random.Range(0, poses.Count);
                            cat.SetInteger("Pose", poses[random]);
                            poses.RemoveAt(random);
                            cat.transform.parent.GetComponent<Animator>().SetTrigger("Pose");
                            jumpNumber -= 1;
                            cat.transform.GetChild(10).GetComponent<Animator>().SetTrigger("LVLUP");
                            cat.transform.GetChild(10).GetComponent<ParticleSystem>().Emit(6);
                        }
                    }
                    arrowMiniGame.color = new Color(0, 0.8823529f, 0.8352941f);
                    arrowMiniGame.transform.parent.GetComponent<Animator>().SetBool("Enter", false);
                    arrowMiniGame.transform.parent.GetComponent<Animator>().SetTrigger("Correct");


                    GetComponent<AudioFromAnim>().PlayAudioSFX(3);
                }
                else {  //Wrong
                    // Wrong swipe. Regular fish lose a heart and are pushed one 1.306 band back.
                    // Other fish are punished and pushed back one band of 6.904 / randomJumps only
                    // if a sequence was under way; otherwise the fish stays put. Clearing
                    // jumpNumber ends the sequence.
                    arrowMiniGame.color = new Color(1, 0.4196079f, 0.4980392f);

                    GetComponent<AudioFromAnim>().PlayAudioSFX(1);
                    GetComponent<AudioFromAnim>().PlayAudioSFX2(2, 0.3f);
                    if(GameLogic.Instance.fishes.Count <= fishId)
                        DissappearArrow();
                    else
                        cat.SetBool("Damage", true);
                    if(GameLogic.Instance.fishes.Count > fishId) {
                        jumpNumber = 0;
                        // With Tutorial at 9 the heart is spent and saved. Otherwise only the top
                        // heart is tinted, and Fail whitens it again through ReturnHeartColor.
                        if(EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
                            lineHealth -= 1;
                            EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot),
                           EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot)) - 1);
                            // lineHealth was just lowered, so the heart at that index is the one
                            // lost; going from 3 to 2 tints child 2.
                            heartsMiniGame.transform.GetChild(lineHealth).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.78039217f, 1);
                            losePosition = new Vector3(fish.localPosition.x + 1.306f, fish.localPosition.y, fish.localPosition.z);
                        }
                        else
                        {
                            heartsMiniGame.transform.GetChild(lineHealth-1).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.78039217f, 1);
                            losePosition = new Vector3(fish.localPosition.x + 1.306f, fish.localPosition.y, fish.localPosition.z);
                        }
                    }
                    else {
                        if (jumpNumber != 0)
                        {
                            losePosition = new Vector3(fish.localPosition.x + 6.904f / randomJumps, fish.localPosition.y, fish.localPosition.z);
                            jumpNumber = 0;
                            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                            {
                                lineHealth -= 1;
                                EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot),
                               EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot)) - 1);
                                heartsMiniGame.transform.GetChild(lineHealth).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.78039217f, 1);

                            }
                            else
                            {
                                heartsMiniGame.transform.GetChild(lineHealth-1).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.78039217f, 1);

                            }

                        }
                        else
                        {
                            losePosition = fish.localPosition;
                        }
                    }
                    // Raising accFactor keeps the next tick from reading as a tap, and Fail starts
                    // dragging the fish to losePosition.
                    GetComponent<AudioFromAnim>().PlayAudioSFX(6);
                    accFactor += 0.01f;
                    Time.timeScale = 1f;
                    InvokeRepeating("Fail", 0f, 0.002f);
                }
                if(EncryptedPlayerPrefs.GetInt("Tutorial") != 9) {
                    tapTutorial.SetBool("Enter", false);
                }
            }
        }
    }

    /// <summary>
    /// Loop started by CatJump. While the cat's Jump flag holds and jumps remain, it opens a fresh
    /// random arrow, then waits until that arrow was swiped and reached ArrowStayOut, or until the
    /// jump ended. Correct swipes on other fish lower jumpNumber, so the loop stops after the last
    /// required one.
    /// </summary>
    IEnumerator WaitForNextAction() {
        while (cat.GetComponent<Animator>().GetBool("Jump") && jumpNumber > 0) {
            arrowMiniGame.color = Color.white;
            didSwipe = false;
            randomSide = Random.Range(0, 4);
            arrowMiniGame.transform.localPosition = arrowPositions[randomSide];
            arrowMiniGame.transform.localEulerAngles = arrowRotations[randomSide];
            arrowMiniGame.transform.parent.GetComponent<Animator>().SetBool("Enter", true);
            swipe = true;
            //Wait until the arrow was swiped and left, or the jump is over
            yield return new WaitUntil(() =>
                (didSwipe && arrowMiniGame.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("ArrowStayOut"))
                || !cat.GetComponent<Animator>().GetBool("Jump"));
        }
    }

    /// <summary>
    /// Handles every touch. The first block gives visual feedback for touches that hit no object
    /// while the cat's miniGame value is non-zero. The second block, skipped while an arrow is
    /// open, is the tap itself: it zeroes accFactor, plays sound, shakes the camera, checks for a
    /// win and pulls the fish.
    /// </summary>
    void On_TouchStart(Gesture gesture) {
        if (gesture.pickObject == null && cat.GetInteger("miniGame") != 0) {
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
                // timetoclick feeds the 2-second hint timer in MoveFish.
                timetoclick = Time.time;
                tapTutorial.gameObject.SetActive(true);
                tapTutorial.SetBool("Enter", false);
            }
            // Places the touch effect at the touch point, 10 units in front of the camera.
            touchAnimation.localPosition = gesture.GetTouchToWordlPoint(10f, false, null);
            touchAnimation.GetComponent<ParticleSystem>().Emit(1);
        }
        // A fingerIndex below 2 lets the first two fingers count as taps.
        if (!swipe && gesture.fingerIndex < 2) {
            // Zeroing accFactor resets the drift acceleration. Until the next MoveFish tick, it
            // also tells the Level setter that a tap caused any band change.
            accFactor = 0;
            if (Time.time - time < 0.5f)
                GetComponent<AudioFromAnim>().PlayAudioLoop(4, 0.05f);
            else
                GetComponent<AudioFromAnim>().PlayAudioSFX(5, 0.05f);
            time = Time.time;
            StartCoroutine(CameraVibrate(5));

            //The fish reached the cat, capture it
            if (fish.localPosition.x <= 1.316f) {
                // When Tutorial is not 9, a catch sets it to 7 and stops the hint.
                if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9) {
                    StopCoroutine(showTap);
                    tapTutorial.SetBool("Enter", false);
                    EncryptedPlayerPrefs.SetInt("Tutorial", 7);
                }
                if (newFish)
                    EncryptedPlayerPrefs.SetInt("NewFish", fishId);
                cat.SetTrigger("Win");
                // Other fish play a win animation with the splash. Regular and special fish are
                // hidden, and the cat leaves mini-game mode.
                if (GameLogic.Instance.fishes.Count <= fishId) {
                    cat.GetComponent<AudioFromAnim>().PlayAudioSFX(5, 1f);
                    splashCat.SetBool("Win", true);
                    fish.GetComponent<Animator>().SetBool("Win", true);
                }
                else {
                    cat.SetInteger("miniGame", 0);
                    fish.gameObject.SetActive(false);
                }
                NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("notif" + catSlot));
                EncryptedPlayerPrefs.DeleteKey("notif" + catSlot);
                // Setting swipe and didSwipe stops any further tap or swipe from being handled.
                // CancelInvoke() with no name stops every repeating call on this component before
                // ZoomOut starts, and the win plays at 0.75 time.
                swipe = true;
                didSwipe = true;
                Time.timeScale = 0.75f;
                CancelInvoke();
                InvokeRepeating("ZoomOut", 0f, 0.02f);
                EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
                EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);
                #region Delete Badge
                // Clears the app badge only on iOS and Android, and only when no slot from 1 to 3
                // still has a possible catch. This slot's key was deleted just above, so it does
                // not count.
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
                    bool thereIsFish = false;
                    for (int i = 1; i < 4; i++) {
                        if (EncryptedPlayerPrefs.HasKey("PossibleCaptureFish" + i)) {
                            thereIsFish = true;
                            break;
                        }
                    }
                    if (!thereIsFish)
                        NPBinding.Utility.SetApplicationIconBadgeNumber(0);
                }
                #endregion
                #region Badges
                // FishestoLevel gain starts at 1, doubles when PowerUp2 is 1 and doubles again for
                // CatSelected 2, giving 1, 2 or 4.
                if (EncryptedPlayerPrefs.GetInt("PowerUp2") == 1) {
                    if (EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) == 2)
                        EncryptedPlayerPrefs.SetInt("FishestoLevel", EncryptedPlayerPrefs.GetInt("FishestoLevel") + 4);
                    else
                        EncryptedPlayerPrefs.SetInt("FishestoLevel", EncryptedPlayerPrefs.GetInt("FishestoLevel") + 2);
                }
                else if (EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) == 2) {
                    EncryptedPlayerPrefs.SetInt("FishestoLevel", EncryptedPlayerPrefs.GetInt("FishestoLevel") + 2);
                }
                else {
                    EncryptedPlayerPrefs.SetInt("FishestoLevel", EncryptedPlayerPrefs.GetInt("FishestoLevel") + 1);
                }

                // For ActualTask 8, 9 or 10, Steps counts down one per catch and stops at 0.
                if (EncryptedPlayerPrefs.GetInt("ActualTask") == 8 || EncryptedPlayerPrefs.GetInt("ActualTask") == 9 || EncryptedPlayerPrefs.GetInt("ActualTask") == 10) {
                    if (EncryptedPlayerPrefs.GetInt("Steps") > 0)
                        EncryptedPlayerPrefs.SetInt("Steps", EncryptedPlayerPrefs.GetInt("Steps") - 1);
                }
                // Negative ids never touch TotalCapture or FishNumbers. This fish's digit rises to
                // difficulty only if that is higher, so '1' with difficulty 3 becomes '3'. Only
                // the first character of difficulty's text is stored.
                if (fishId >= 0) {
                    EncryptedPlayerPrefs.SetInt("TotalCapture", EncryptedPlayerPrefs.GetInt("TotalCapture") + 1);
                    string numbers = EncryptedPlayerPrefs.GetString("FishNumbers");
                    char[] ch = numbers.ToCharArray();
                    if ((int)char.GetNumericValue(ch[fishId]) < difficulty)
                        ch[fishId] = difficulty.ToString()[0];
                    EncryptedPlayerPrefs.SetString("FishNumbers", new string(ch));
                }
                #endregion
                #region Leaderboard and Achievements
                // Reports the running TotalCapture to the leaderboard; the callback only logs the
                // outcome.
                NPBinding.GameServices.ReportScoreWithGlobalID("Captured Fishes", EncryptedPlayerPrefs.GetInt("TotalCapture"), (bool _success, string _error) => {
                    if (_success) {
                        Debug.Log("Success");
                        Debug.Log(string.Format("New score= {0}.", EncryptedPlayerPrefs.GetInt("TotalCapture")));
                    }
                    else {
                        Debug.Log("Error");
                        Debug.Log(string.Format("Request to report score to leaderboard with GID= {0} failed.", EncryptedPlayerPrefs.GetInt("TotalCapture")));
                    }
                });
                // Progress is a percentage of the achievement's step count; 45 captures against
                // 300 steps reports 15.
                double progress1 = (double)EncryptedPlayerPrefs.GetInt("TotalCapture") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("That’s a lot of fish you’ve got there!") * 100d;
                NPBinding.GameServices.ReportProgressWithGlobalID("That’s a lot of fish you’ve got there!", progress1, (bool _success, string _error) => {
                    if (_success)
                        Debug.Log("Achievement finished successfully.");
                    else
                        Debug.Log("Fail to report progress");
                });
                double progress2 = (double)EncryptedPlayerPrefs.GetInt("TotalCapture") / (double)NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("900 fish already? Gosh! you’re amazing!") * 100d;
                NPBinding.GameServices.ReportProgressWithGlobalID("900 fish already? Gosh! you’re amazing!", progress2, (bool _success, string _error) => {
                    if (_success)
                        Debug.Log("Achievement finished successfully.");
                    else
                        Debug.Log("Fail to report progress");
                });
                #endregion
                // Once the catch is made, the hearts and the pause button fade out, and the button
                // stops taking input.
                for (int k = 0; k < heartsMiniGame.transform.childCount; k++) {
                    heartsMiniGame.transform.GetChild(k).GetComponent<Animator>().SetBool("Fade", false);
                }
                pauseButton.GetComponent<Animator>().SetBool("Fade", false);
                pauseButton.GetComponent<CircleCollider2D>().enabled = false;
            }

            // Pulls the fish only after the count-in and while the saved line life is above 0. At
            // difficulty 1, a regular fish at x 3.0 moves to about 2.855.
            if (start) {
                if (fish.localPosition.x > 1.316f && EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot)) > 0) //Did get a chance
                {
                    fish.localPosition -= tapValue;   //Recieve a click
                    // When Tutorial is not 9, each pull restarts the hint, so it reappears 0.5 s
                    // after the last tap.
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9) {
                        tapTutorial.transform.localPosition = Vector3.zero;
                        tapTutorial.GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Tap");
                        tapTutorial.SetBool("Enter", false);
                        StopCoroutine(showTap);
                        showTap = ShowTap();
                        StartCoroutine(showTap);
                    }
                }
            }
            StopCoroutine(setIdle);
            setIdle = SetIdle();
            StartCoroutine(setIdle);
            // The cat's pull level is the band plus 1, with band 0 shown as 2, the same as band 1.
            if (level == 0)
                cat.SetInteger("Level", 2);
            else
                cat.SetInteger("Level", level + 1);
            fish.GetComponent<Animator>().SetBool("Pulling", true);
        }
    }

    /// <summary>
    /// Loss sequence. It clears this slot's saved line life and selected line, tints the remaining
    /// hearts over 0.3 s, and waits. Then it shows the pause panel's child 2 and runs ExitMiniGame1
    /// on YesQuit. Realtime waits keep the timing fixed whatever timeScale was left at.
    /// </summary>
    IEnumerator HeartsOff() {
        tapTutorial.SetBool("Enter", false);
        pauseButton.GetComponent<CircleCollider2D>().enabled = false;
        EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot),0);
        EncryptedPlayerPrefs.SetInt("SlotSelectedLine" + catSlot,0);
        EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
        // Ids above the fish count hear sound 7 here; regular and special fish hear it after the
        // 3.5 s wait below.
        if (GameLogic.Instance.fishes.Count < fishId)
        {
            yield return new WaitForSecondsRealtime(0.5f);
            GetComponent<AudioFromAnim>().PlayAudioSFX(7);
        }
        if (lineHealth > 0) {
            // Tints from the top heart down, spreading 0.3 s over the hearts that remain.
            for (int i = lineHealth - 1; i >= 0; i--) {
                yield return new WaitForSecondsRealtime(.3f / lineHealth);
                heartsMiniGame.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.78039217f, 1);
            }
        }
        else {
            yield return new WaitForSecondsRealtime(0.3f); //Just in case
        }
        if (GameLogic.Instance.fishes.Count > fishId)
        {
            yield return new WaitForSecondsRealtime(3.5f);
            GetComponent<AudioFromAnim>().PlayAudioSFX(7);
        }
        else
        {
            yield return new WaitForSecondsRealtime(1f);
        }

        tapTutorial.gameObject.SetActive(false);
        pauseButton.transform.parent.GetChild(2).gameObject.SetActive(true);
        // The coroutine is started on the YesQuit component, so the exit keeps running on that
        // object.
        yesQuitMiniGame.GetComponent<YesQuit>().StartCoroutine(yesQuitMiniGame.GetComponent<YesQuit>().ExitMiniGame1());
    }

    /// <summary>
    /// Per-tick driver on a 0.02 s repeat. It shows the idle hint, eases the camera and mountains
    /// toward a framing set by the fish's distance, and updates Level, which can start a jump. It
    /// then drifts the fish, checks for a loss and raises accFactor. Distances below are measured
    /// as d = x - 1.316.
    /// </summary>
    void MoveFish() {
        #region Tutorial Stuff
        // With Tutorial at 9, the tap hint returns after 2 s without a tap, unless the cat is
        // already in DraggedFail.
        if(Time.time - timetoclick >= 2 && EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
            AnimatorStateInfo dragged = cat.GetCurrentAnimatorStateInfo(0);
            if (!dragged.IsName("DraggedFail"))
            {
                tapTutorial.gameObject.SetActive(true);
                tapTutorial.SetBool("Enter", true);
            }
        }
        #endregion

        #region Repositioning according the fish position
        Vector3 desiredSize;
        if (GameLogic.Instance.fishes.Count > fishId)
        {
            // Regular fish: camera x goes from -1.75 at d 0 to 0 at d 5.224 or more. Size aims at
            // 3.72 + (orthoSize - 3.72) × d / 5.224, so orthoSize 5 with x 3.928 aims at 4.36 and
            // x -0.875.
            desiredSize = new Vector3(Mathf.Clamp(-1.75f * (1 - (fish.localPosition.x - 1.316f) / 5.224f), -1.75f, 0), Mathf.Clamp(-0.57f * (1 - (fish.localPosition.x - 1.316f) / 5.224f), -0.57f, 0), 0);
            bgCamera.orthographicSize = Mathf.Clamp(Mathf.Lerp(bgCamera.orthographicSize, 3.72f + (orthoSize - 3.72f) * (fish.localPosition.x - 1.316f) / 5.224f, Time.deltaTime), 3.72f, orthoSize);
        }
        else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f)) {
            desiredSize = new Vector3(Mathf.Clamp(-3.5f * (1 - (fish.localPosition.x - 1.316f) / 6.904f), -3.5f, 0), Mathf.Clamp(-0.49f * (1 - (fish.localPosition.x - 1.316f) / 6.904f), -0.4935355f, 0), 0);
            bgCamera.orthographicSize = Mathf.Clamp(Mathf.Lerp(bgCamera.orthographicSize, 4.5f + (orthoSize - 4.5f) * (fish.localPosition.x - 1.316f) / 6.904f, Time.deltaTime), 4.5f, orthoSize);
        }
        else {
            desiredSize = new Vector3(Mathf.Clamp(-3.34f * (1 - (fish.localPosition.x - 1.316f) / 6.904f), -3.34f, 0), Mathf.Clamp(-0.4935355f * (1 - (fish.localPosition.x - 1.316f) / 6.904f), -0.4935355f, 0), 0);
            bgCamera.orthographicSize = Mathf.Clamp(Mathf.Lerp(bgCamera.orthographicSize, 3.72f + (orthoSize - 3.72f) * (fish.localPosition.x - 1.316f) / 5.224f, Time.deltaTime), 3.72f, orthoSize);
        }
        // Lerping by deltaTime covers only part of the gap per tick, which smooths out each tap's
        // jump in position.
        bgCamera.transform.localPosition = Vector3.Lerp(bgCamera.transform.localPosition, desiredSize, Time.deltaTime);

        // Mountains spread as the fish nears. mountains1 moves left by up to aspect × 0.4 /
        // 1.778667 and mountains2 right by up to aspect × 0.38 / 1.778667. At aspect 1.778667,
        // that is 0.4 and 0.38 at d 0, and nothing at d 5.224 or more.
        Vector3 desiredSizeMountains1 = new Vector3(Mathf.Clamp(mountains1Position.x - Camera.main.aspect * 0.4f/1.778667f * (1 - (fish.localPosition.x - 1.316f) / 5.224f),
            mountains1Position.x - Camera.main.aspect * 0.4f / 1.778667f, mountains1Position.x), mountains1Position.y, 0);
        mountains1.localPosition = Vector3.MoveTowards(mountains1.localPosition, desiredSizeMountains1, Time.deltaTime);

        Vector3 desiredSizeMountains2 = new Vector3(Mathf.Clamp(mountains2Position.x + Camera.main.aspect * 0.38f/1.778667f * (1 - (fish.localPosition.x - 1.316f) / 5.224f)
            ,mountains2Position.x, mountains2Position.x + Camera.main.aspect * 0.38f / 1.778667f), mountains2Position.y, 0);
        mountains2.localPosition = Vector3.MoveTowards(mountains2.localPosition, desiredSizeMountains2, Time.deltaTime);
        #endregion


        #region Assign the next fish action according to the distance between the cat and the fish
        if (GameLogic.Instance.fishes.Count > fishId) {
            // Regular band index is 4 - ceil(d / 1.306), floored at 0. At x 5.0, d / 1.306 ≈ 2.82
            // rounds up to 3, giving Level 1. At x 2.0, 0.52 gives Level 3. At or below 1.316 it
            // reaches 4, where no jump starts.
            if ((4 - (int)Mathf.Ceil((fish.localPosition.x - 1.316f) / 5.224f / 0.25f)) < 0)
                Level = 0;
            else
                Level = 4 - (int)Mathf.Ceil((fish.localPosition.x - 1.316f) / 5.224f / 0.25f);
        }
        else {
            // Other fish use randomJumps bands of 6.904 / randomJumps each. With randomJumps 5 and
            // x 4.0, d / 1.3808 ≈ 1.94 rounds up to 2, giving Level 3.
            if((randomJumps - (int)Mathf.Ceil((fish.localPosition.x - 1.316f) / 6.904f / (1f / randomJumps))) < 0)
                Level = 0;
            else
                Level = randomJumps - (int)Mathf.Ceil((fish.localPosition.x - 1.316f) / 6.904f / (1f / randomJumps));
        }
        #endregion

        #region Tutorial stuff and Win Fail behavior

        
        //To prevent loose
        if(EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
            // The fish drifts only when Tutorial is 9, so in other states it never moves away.
            // Speed is fishSpeed + accFactor; accFactor climbs 0.01 per tick, adding about 0.5
            // after one second without a tap.
            if(GameLogic.Instance.fishes.Count > fishId) {
                fish.localPosition = Vector3.MoveTowards(fish.localPosition, new Vector3(9.52f, fish.localPosition.y, fish.localPosition.z), (fishSpeed + accFactor) * Time.deltaTime);
            }
            else {
                fish.localPosition = Vector3.MoveTowards(fish.localPosition, new Vector3(12f, fish.localPosition.y, fish.localPosition.z), (fishSpeed + accFactor) * Time.deltaTime);
            }
        }
        #endregion

        // Regular fish escape at x 9.52 or beyond. With health left, the full loss runs. With none
        // left, this only unhooks input and stops the tick.
        if (GameLogic.Instance.fishes.Count > fishId) 
        {
            if (fish.localPosition.x >= 9.52f && lineHealth > 0) {
                StartCoroutine(HeartsOff());
                cat.SetInteger("miniGame", 0);
                cat.SetBool("Damage", false);
                cat.SetTrigger("Lose");
                StartCoroutine(CrashGameOver());

                NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("notif" + catSlot));
                EncryptedPlayerPrefs.DeleteKey("notif" + catSlot);
                CancelInvoke("MoveFish");
                #region Delete Badge
                if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
                    bool thereIsFish = false;
                    for(int i = 1; i < 4; i++) {
                        if(EncryptedPlayerPrefs.HasKey("PossibleCaptureFish" + i)) {
                            thereIsFish = true;
                            break;
                        }
                    }
                    if(!thereIsFish)
                        NPBinding.Utility.SetApplicationIconBadgeNumber(0);
                }
                #endregion
                CancelInvoke("MoveFish");
            }
            else if (fish.localPosition.x >= 9.52f && lineHealth <= 0) {
                EasyTouch.On_TouchStart -= On_TouchStart;
                EasyTouch.On_SwipeEnd -= On_SwipeEnd;
                CancelInvoke("MoveFish");
            }
        }
        else
        {
            // Other fish escape at x 12 or beyond, handled the same way, and any running hint
            // coroutine is also stopped.
            if (fish.localPosition.x >= 12f && lineHealth > 0) {
                StartCoroutine(HeartsOff());
                if (GameLogic.Instance.fishes.Count > fishId) {
                    cat.SetInteger("miniGame", 0);
                }
                cat.SetBool("Damage", false);
                cat.SetTrigger("Lose");
                StartCoroutine(CrashGameOver());

                if (showTap != null)
                    StopCoroutine(showTap);
                NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("notif" + catSlot));
                EncryptedPlayerPrefs.DeleteKey("notif" + catSlot);
                CancelInvoke("MoveFish");
                #region Delete Badge
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
                    bool thereIsFish = false;
                    for (int i = 1; i < 4; i++) {
                        if (EncryptedPlayerPrefs.HasKey("PossibleCaptureFish" + i)) {
                            thereIsFish = true;
                            break;
                        }
                    }
                    if (!thereIsFish)
                        NPBinding.Utility.SetApplicationIconBadgeNumber(0);
                }
                #endregion
                CancelInvoke("MoveFish");
            }
            else if (fish.localPosition.x >= 12f && lineHealth <= 0) {
                EasyTouch.On_TouchStart -= On_TouchStart;
                EasyTouch.On_SwipeEnd -= On_SwipeEnd;
                CancelInvoke("MoveFish");
            }
        }
        // Pulling is cleared every tick and set again by each tap, so it stays on only while taps
        // keep coming.
        fish.GetComponent<Animator>().SetBool("Pulling", false);
        // accFactor grows every tick and taps reset it. Being non-zero after this line is what
        // lets the Level setter tell drift from a tap.
        accFactor += 0.01f;
    }
    #endregion
    #region Jump Behaviour
    //========================
    //Appear Stuff
    public void JumpStarted() {
        // Opens a swipe window with a random arrow. Clearing didSwipe lets On_SwipeEnd judge one
        // swipe for it, and setting swipe pauses tap handling.
        arrowMiniGame.color = Color.white;

        didSwipe = false;
        randomSide = Random.Range(0, 4);
        arrowMiniGame.transform.localPosition = arrowPositions[randomSide];  //Random side of the swipe
        arrowMiniGame.transform.localEulerAngles = arrowRotations[randomSide];
        arrowMiniGame.transform.parent.GetComponent<Animator>().SetBool("Enter", true);
        swipe = true;
        if(EncryptedPlayerPrefs.GetInt("Tutorial") != 9) {
            StopCoroutine(showTap);
            showTap = ShowTap();

            // Side 2 places the hint higher, at 2.75 instead of 2.4.
            if(randomSide == 2)
                tapTutorial.transform.localPosition = new Vector3(0,2.75f, 0);
            else
                tapTutorial.transform.localPosition = new Vector3(0, 2.4f, 0);

            tapTutorial.SetBool("Enter", true);
            tapTutorial.GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Swipe");
            tapTutorial.Play("TapEnter", 0, 0f);
        }

        // Slows time while the arrow is open: 0.25 at difficulty 1, 0.5 at 2 and 0.75 at 3.
        // On_SwipeEnd, JumpEnded and CatCrash set it back to 1.
        Time.timeScale = 0.25f * difficulty;
    }

    /// <summary>
    /// Starts the cat's jump only when jumpNumber is above 0. Animation speed follows the jumps
    /// left (3 → 0.7, 2 → 1.0, 1 → 1.5), and other values keep the previous multiplier. Clearing
    /// swipe first closes any open window before WaitForNextAction opens the next.
    /// </summary>
    public void CatJump() {
        swipe = false;
        if (jumpNumber > 0) {
            splashCat.SetTrigger("Splash");
            cat.GetComponent<Animator>().SetBool("Jump", true);
            cat.transform.parent.GetComponent<Animator>().SetBool("Jump", true);
            switch (jumpNumber) {
                case 3:
                    cat.transform.parent.GetComponent<Animator>().SetFloat("SpeedMultiplier", 0.7f);
                    splashCat.SetFloat("SpeedMultiplier", 0.7f);
                    break;
                case 2:
                    cat.transform.parent.GetComponent<Animator>().SetFloat("SpeedMultiplier", 1.0f);
                    splashCat.SetFloat("SpeedMultiplier", 1f);
                    break;
                case 1:
                    cat.transform.parent.GetComponent<Animator>().SetFloat("SpeedMultiplier", 1.5f);
                    splashCat.SetFloat("SpeedMultiplier", 1.5f);
                    break;
            }
            StartCoroutine(WaitForNextAction());
            tearsEmission.rateOverTime = 0;
            // Captures where the camera starts, so CameraZoomOut can return to it exactly.
            orthographicStart = bgCamera.orthographicSize;
            bgCameraStart = bgCamera.transform.localPosition.y;
            InvokeRepeating("CameraZoomOut", 0f, 0.02f);
        }
    }

    public void JumpAnimation() {
        // For other fish with jumps left, triggers the parent's Boing animation.
        if(GameLogic.Instance.fishes.Count <= fishId) {
            if(jumpNumber > 0)
                cat.transform.parent.GetComponent<Animator>().SetTrigger("Boing");
        }
    }

    /// <summary>
    /// While the parent is in its Jump state, ties the camera to the jump's normalized time t. In
    /// the first half the size goes from orthographicStart to the final size and y goes to 0; in
    /// the second half both return. So t 0.25 and 0.75 match; start 4 with final 6.4 gives 5.2 at
    /// both.
    /// </summary>
    void CameraZoomOut() {
        if (cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Jump"))
        {
            if ((Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f) || SystemInfo.deviceModel.Contains("iPad")) {
                if (cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.5f) {
                    float finalOrthoSize = 7.4f;
                    float finalImageY = 0f;
                    bgCamera.orthographicSize = orthographicStart + (finalOrthoSize - orthographicStart) * (cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime / 0.5f);
                    bgCamera.transform.localPosition = new Vector3(bgCamera.transform.localPosition.x, bgCameraStart + (finalImageY - bgCameraStart) * (cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime / 0.5f));
                }
                else {
                    float finalOrthoSize = 7.4f;
                    float finalImageY = 0f;
                    bgCamera.orthographicSize = orthographicStart + (finalOrthoSize - orthographicStart) * ((1 - cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime) / 0.5f);
                    bgCamera.transform.localPosition = new Vector3(bgCamera.transform.localPosition.x, bgCameraStart + (finalImageY - bgCameraStart) * ((1 - cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime) / 0.5f), 0);
                }
            }
            else {
                if (cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime <= 0.5f) {
                    float finalOrthoSize = 6.4f;
                    float finalImageY = 0f;
                    bgCamera.orthographicSize = orthographicStart + (finalOrthoSize - orthographicStart) * (cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime / 0.5f);
                    bgCamera.transform.localPosition = new Vector3(bgCamera.transform.localPosition.x, bgCameraStart + (finalImageY - bgCameraStart) * (cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime / 0.5f));
                }
                else {
                    float finalOrthoSize = 6.4f;
                    float finalImageY = 0f;
                    bgCamera.orthographicSize = orthographicStart + (finalOrthoSize - orthographicStart) * ((1 - cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime) / 0.5f);
                    bgCamera.transform.localPosition = new Vector3(bgCamera.transform.localPosition.x, bgCameraStart + (finalImageY - bgCameraStart) * ((1 - cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime) / 0.5f), 0);
                }
            }
        }
    }
    //The cat already hurt, it die, dont waste time on random arrows.
    public void CatArrow() {
        // Opens a fixed arrow on side 2, stops MoveFish, and runs time at 0.6 until a swipe or
        // jump end resets it.
        arrowMiniGame.color = Color.white;

        didSwipe = false;
        randomSide = 2;
        arrowMiniGame.transform.localPosition = arrowPositions[randomSide];
        arrowMiniGame.transform.localEulerAngles = arrowRotations[randomSide];
        arrowMiniGame.transform.parent.GetComponent<Animator>().SetBool("Enter", true);
        swipe = true;
        CancelInvoke("MoveFish");

        Time.timeScale = 0.6f;
    }

    public void DissappearArrow() {
        arrowMiniGame.transform.parent.GetComponent<Animator>().SetBool("Enter", false);
    }

    /// <summary>
    /// Whitens the top heart after 0.5 s. It is used when Tutorial is not 9, where a mistake tints
    /// a heart without spending it; this needs lineHealth to be at least 1.
    /// </summary>
    IEnumerator ReturnHeartColor() {
        yield return new WaitForSeconds(0.5f);
        heartsMiniGame.transform.GetChild(lineHealth - 1).GetComponent<SpriteRenderer>().color = Color.white;
    }

        /// <summary>
        /// Runs at the end of each jump. Regular fish count jumpNumber down, then chain another
        /// fish jump or close the sequence. A close with didSwipe false means the last arrow was
        /// missed: a heart is lost and the fish is pushed back. A wrong swipe already set
        /// jumpNumber to 0 and didSwipe to true, so it is never punished twice.
        /// </summary>
        public void JumpEnded()
    {
        if (GameLogic.Instance.fishes.Count > fishId)
        {
            jumpNumber -= 1;
            if (jumpNumber <= 0) {
                if (!didSwipe) {
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                    {
                        lineHealth -= 1;
                        EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot),
                           EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot)) - 1);
                    }
                    GetComponent<AudioFromAnim>().PlayAudioSFX2(2, 0.3f);
                    if (GameLogic.Instance.fishes.Count > fishId)
                    {
                        losePosition = new Vector3(fish.localPosition.x + 1.306f, fish.localPosition.y, fish.localPosition.z);
                    }
                    else
                    {
                        losePosition = new Vector3(fish.localPosition.x + 6.904f / randomJumps, fish.localPosition.y, fish.localPosition.z);
                    }
                    cat.SetBool("Damage", true);
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                        heartsMiniGame.transform.GetChild(lineHealth).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.78039217f, 1);
                    else
                        heartsMiniGame.transform.GetChild(lineHealth - 1).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.78039217f, 1);
                    accFactor += 0.01f;
                    InvokeRepeating("Fail", 0f, 0.002f);
                }
                if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9)
                {
                    tapTutorial.SetBool("Enter", false);
                    StopCoroutine(showTap);
                    showTap = ShowTap();
                    StartCoroutine(showTap);
                }
                // Restarts the tick that the Level setter cancelled.
                InvokeRepeating("MoveFish", 0f, 0.02f);
            } else {
                // Another fish jump with a fresh random variant; MoveFish stays stopped until the
                // chain ends.
                fish.GetComponent<Animator>().SetInteger("difficulty", Random.Range(1, difficulty + 1));
                fish.GetComponent<Animator>().SetTrigger("Jump");
                GetComponent<AudioFromAnim>().StopAudioLoop();
            }
            swipe = false;
            Time.timeScale = 1f;
        }
        else
        {
            // Other fish: ends the cat's jump, stops the camera follow, resets the poses, and
            // punishes a missed arrow whatever the Tutorial value.
            CancelInvoke("CameraZoomOut");
            InvokeRepeating("MoveFish", 0f, 0.02f);
            cat.GetComponent<Animator>().SetInteger("Pose", 0);
            // A fresh list restores all three poses for the next sequence.
            poses = new List<int> { 1, 2, 3 };
            swipe = false;
            cat.GetComponent<Animator>().SetBool("Jump", false);
            cat.transform.parent.GetComponent<Animator>().SetBool("Jump", false);
            cat.transform.parent.GetComponent<Animator>().SetTrigger("Boing");
            cat.SetFloat("speedMultiplier", 1);
            splashCat.SetFloat("SpeedMultiplier", 1f);
            if (EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) != 7)
            {
                tearsEmission.rateOverTime = 4;
            }
            if (!didSwipe)
            {
                lineHealth -= 1;
                EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot),
                   EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot)) - 1);

                GetComponent<AudioFromAnim>().PlayAudioSFX2(2, 0.3f);
                losePosition = new Vector3(fish.localPosition.x + 6.904f / randomJumps, fish.localPosition.y, fish.localPosition.z);
                cat.SetBool("Damage", true);

                DissappearArrow();
                heartsMiniGame.transform.GetChild(lineHealth).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.78039217f, 1);
                accFactor += 0.01f;
                InvokeRepeating("Fail", 0f, 0.002f);
            }
            Time.timeScale = 1f;
            // When health is used up: unhook input, clear this slot's idle and catch keys, play
            // the loss and raise fishSpeed. Cancelling Fail stops its drag.
            if (lineHealth <= 0)
            {
                EasyTouch.On_TouchStart -= On_TouchStart;
                EasyTouch.On_SwipeEnd -= On_SwipeEnd;
                EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
                EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);
                cat.SetBool("Damage", false);
                cat.SetTrigger("Lose");
                StartCoroutine(CrashGameOver());
                fishSpeed = 5f;
                StartCoroutine(HeartsOff());

                CancelInvoke("Fail");
            }
        }
    }

    /// <summary>
    /// Punishes a jump sequence that never got its first correct swipe, shown by jumpNumber still
    /// being 0. A heart is lost when Tutorial is 9, the fish is pushed back one band of 6.904 /
    /// randomJumps, and the cat and buoy play crash animations. Then Fail and MoveFish restart.
    /// Otherwise it does nothing.
    /// </summary>
    public void CatCrash()
    {

        if (jumpNumber == 0)
        {
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
            {
                lineHealth -= 1;
                EncryptedPlayerPrefs.SetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot),
                   EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot)) - 1);
            }

            swipe = false;
            GetComponent<AudioFromAnim>().PlayAudioSFX2(2, 0.3f);
            losePosition = new Vector3(fish.localPosition.x + 6.904f / randomJumps, fish.localPosition.y, fish.localPosition.z);
            cat.SetBool("Damage", true);
            cat.transform.parent.GetComponent<Animator>().SetTrigger("Crash");
            buoy.GetComponent<Animator>().SetBool("Crash", true);
            accFactor += 0.01f;
            heartsMiniGame.transform.GetChild(lineHealth).GetComponent<SpriteRenderer>().color = new Color(0, 0.6156863f, 0.78039217f, 1);
            Time.timeScale = 1f;
            InvokeRepeating("Fail", 0f, 0.002f);
            InvokeRepeating("MoveFish", 0f, 0.02f);
        }
    }

    /// <summary>
    /// Runs on a 0.002 s repeat after a mistake. Until the fish is within 0.00005 of losePosition,
    /// it shakes the camera parent by up to ±0.3 and moves the fish toward it at 1 unit per second.
    /// MoveTowards lands exactly, so the else branch is reached; that branch runs once and cancels
    /// Fail.
    /// </summary>
    void Fail() {
        if (!Approximately(fish.localPosition.x, losePosition.x, 0.00005f)) {
            bgCamera.transform.parent.localPosition = new Vector3(0, 0, -10);
            bgCamera.transform.parent.localPosition = new Vector3(bgCamera.transform.parent.localPosition.x + Random.Range(-0.3f, 0.3f),
                bgCamera.transform.parent.localPosition.y + Random.Range(-0.3f, 0.3f), -10);

            fish.localPosition = Vector3.MoveTowards(fish.localPosition, losePosition, 1f * Time.deltaTime);
        }
        else {
            if (lineHealth <= 0) {
                if (GameLogic.Instance.fishes.Count > fishId) {
                    EasyTouch.On_TouchStart -= On_TouchStart;
                    EasyTouch.On_SwipeEnd -= On_SwipeEnd;
                    EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
                    EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);
                    cat.SetBool("Damage", false);
                    cat.SetInteger("miniGame", 0);
                    cat.SetTrigger("Lose");
                    // A drift speed of 5 makes MoveFish carry the fish out quickly wherever drift
                    // is active.
                    fishSpeed = 5f;
                    StartCoroutine(HeartsOff());
                    CancelInvoke("Fail");
                }
                else {
                    EasyTouch.On_TouchStart -= On_TouchStart;
                    EasyTouch.On_SwipeEnd -= On_SwipeEnd;
                    EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
                    EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);
                    if (showTap != null) {
                        StopCoroutine(showTap);
                    }
                    // If the cat is still mid-jump, the loss steps are skipped here. JumpEnded's
                    // branch for these fish runs them once health is at or below 0.
                    if (!cat.transform.parent.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Jump")) {
                        cat.SetBool("Damage", false);
                        cat.SetTrigger("Lose");
                        StartCoroutine(CrashGameOver());
                        fishSpeed = 5f;
                        StartCoroutine(HeartsOff());
                        CancelInvoke("Fail");
                    }
                }
            }

            //Stops the random vibration
            bgCamera.transform.parent.localPosition = new Vector3(0, 0, -10);

            //One Time Action/s
            cat.transform.parent.GetComponent<Animator>().SetFloat("SpeedMultiplier", 1f);

            // When Tutorial is not 9, the heart tinted for the mistake was not spent, so it is
            // whitened again.
            if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9)
                StartCoroutine(ReturnHeartColor());
            
            CancelInvoke("Fail");
        }
    }
    /// <summary>
    /// Waits until the cat's animator reaches DraggedFail, then stops the tears and plays the
    /// splash's loss animation.
    /// </summary>
    IEnumerator CrashGameOver() {
        yield return new WaitUntil(() => cat.GetCurrentAnimatorStateInfo(0).IsName("DraggedFail") == true);
        tearsEmission.rateOverTime = 0;
        splashCat.SetTrigger("Lose");
    }
    /// <summary>
    /// Undoes the round's setup so the next OnEnable starts clean. It clears the part sprites in
    /// all three copies, restores scale 1 (undoing the 1.204 enlargement), unflips Right parts,
    /// whitens the hearts and unhooks input. level is written directly so the setter's jump logic
    /// stays quiet.
    /// </summary>
    void OnDisable() {
        level = 0;
        for (int i = 0; i < fish.GetChild(3).GetChild(0).childCount; i++) {
            fish.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sprite = null;
            catFish.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sprite = null;
            if (fishBanner != null)
            {
                fishBanner.GetChild(i).GetComponent<SpriteRenderer>().sprite = null;
                fishBanner.GetChild(i).localScale = Vector3.one;
            }
            fish.GetChild(3).GetChild(0).GetChild(i).localScale = Vector3.one;
            catFish.GetChild(2).GetChild(0).GetChild(i).localScale = Vector3.one;

            if (fish != null && fish.transform.GetChild(3).GetChild(0).GetChild(i).name.Contains("Right"))
            {
                fish.transform.GetChild(3).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
                if (fishBanner != null)
                {
                    fishBanner.transform.GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
                }
                    
                catFish.transform.GetChild(2).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
            }
        }
        if (heartsMiniGame != null)
        {
            for (int i = 0; i < heartsMiniGame.transform.childCount; i++)
            {
                heartsMiniGame.transform.GetChild(i).GetComponent<SpriteRenderer>().color = Color.white;
            }
        }
        
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;

        fish.transform.GetChild(3).GetChild(0).GetComponent<Animator>().enabled = false;
        fish.transform.GetChild(3).GetChild(0).GetComponent<Animator>().enabled = true;
    }

    /// <summary>
    /// The events are static, so a handler left on them would keep referencing this destroyed
    /// component. Removing a handler that is not subscribed has no effect.
    /// </summary>
    void OnDestroy() {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    /// <summary>
    /// Absolute-difference test with an inclusive threshold: 1.0 and 1.004 with 0.005 is true,
    /// while 1.0 and 1.006 is false.
    /// </summary>
    public static bool Approximately(float a, float b, float threshold) 
    {
        return (((a < b) ? (b - a) : (a - b)) <= threshold);
    }
    #endregion
}
