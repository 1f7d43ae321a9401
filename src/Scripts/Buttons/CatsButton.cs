/*
 * Runs one of three cat fishing slots on the main menu through a cycle of phases: locked slot,
 * gear selection, timed idle fishing, and a caught result that the player taps to collect.
 * EasyTouch touch events are routed by phase to coroutines that open the spot banner, the gear
 * banner or the garbage banner, or start the fish or treasure minigame; each of these first
 * disables the main-menu colliders. The idle end time is saved per slot in EncryptedPlayerPrefs as
 * an invariant-culture string, so OnEnable, ActivateIdle and OnApplicationPause can rebuild the
 * countdown after a restart or a resume. While the cat is idle, CountDown ticks through
 * InvokeRepeating, updates the timer balloon and the gem cost tag, and calls Finish at zero. The
 * pending local notification is replaced with one set to the remaining seconds whenever the slot
 * is disabled, paused or quit during idle.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using System;
using System.Collections;
using UnityEngine.UI;
using System.Globalization;
using UnityEngine.Advertisements;

/// <summary>
/// One instance sits on each slot's tap target. Sibling slots are reached as the first child of
/// each of the first three children of transform.parent.parent, and several methods act on all
/// three slots through that path. Many scene objects are found by fixed child indices, so
/// reordering children in the hierarchy changes which objects these methods touch.
/// </summary>
public class CatsButton : MonoBehaviour {
    /// <summary>
    /// Local scale captured in Awake. On_TouchUp restores the tapped visuals to it: this transform
    /// in phase 1, and children 1 and 2 of the parent in phase 0.
    /// </summary>
    private Vector3 originalSize;
    /// <summary>
    /// Expected to be 1, 2 or 3. It is appended to every per-slot preference key (IdleTime, notif,
    /// SlotSelectedRod, PossibleCaptureFish and others), and OnEnable only sets up those three
    /// values.
    /// </summary>
    public int catNumber;//Cual slot del gato es

    /// <summary>
    /// The touch handlers read this to choose what a tap does. OnDisable, OnApplicationPause and
    /// OnApplicationQuit reschedule the notification only while it is 2.
    /// </summary>
    [HideInInspector] public int phase; // 0 Agua, 1 Gear, 2 Idle, 3 Caught
    public TutorialButton tutorialButton;
    /// <summary>
    /// Root whose colliders are all switched off when a banner or minigame opens. The fish minigame
    /// paths also deactivate it before showing the minigame interface.
    /// </summary>
    public GameObject mainMenu;
    public GameObject bGMainMenu;
    public GameObject bGAquarium;
    public GameObject aquariumFishesParent;
    /// <summary>
    /// Parent that the cat puppet is moved under when the gear banner opens; the puppet is then
    /// placed at its local origin at scale 0.9.
    /// </summary>
    public GameObject puppetParent;
    public GameObject catPuppet;
    /// <summary>
    /// Object shown on the line. Its child 2 and child 4 are swapped between the idle and caught
    /// states, and its transform is handed to the minigame logic.
    /// </summary>
    public GameObject fish;
    public GameObject fishReel;
    public GameObject catSlot;
    public GameObject gearBanner;
    public GameObject cancelGear;
    public GameObject spotBanner;
    public GameObject catComponents;
    public GameObject storeButton;
    public GameObject readyButton;
    /// <summary>
    /// Balloon over the slot whose Grow bool opens and closes it. Its first grandchild holds the
    /// countdown text, and its first child holds the particle system that CountDown and
    /// ForceASecond emit from.
    /// </summary>
    public GameObject timerBallon;
    /// <summary>
    /// Gem cost tag shown during idle. It carries a PayCountDown whose jewelCost CountDown keeps in
    /// step with the text on its first child.
    /// </summary>
    public GameObject paymentTag;
    /// <summary>
    /// Bobber sprites indexed by the slot's SlotSelectedLine minus 1.
    /// </summary>
    public Sprite[] buoySprites;
    public Sprite arrowSprite;
    public Sprite warningSprite;
    public GameObject arrowPuppet;
    public GameObject taskButton;
    /// <summary>
    /// Minigame controller. ChooseMiniGame fills in its slot, fish, cat animator, line and line
    /// health before enabling it.
    /// </summary>
    public MiniGame1 miniGame1Logic;
    public GameObject miniGame3Logic;
    public Animator fadeGear;
    public Animator fadeSpot;
    public Animator fadeGarbage;
    public Animator fadeBlack;
    public GameObject treasurePlayer;
    public GameObject garbageBanner;
    public GameObject miniGame3Components;
    public GameObject miniGameInterface;
    public GameObject yesQuitMiniGame;
    public GameObject okSellMiniGame;
    
    /// <summary>
    /// Shared catnip state. While its effect flag is set, CountDown runs at 0.5 s instead of 1 s
    /// and emits a particle on each tick.
    /// </summary>
    public CatnipEffect catnipEffect;
    /// <summary>
    /// Colliders re-enabled 0.3 s into ActivateGearBanner in the tutorial 9 branches, after all
    /// main-menu colliders were switched off.
    /// </summary>
    public Collider2D[] collidersOn;
    /// <summary>
    /// Together with the four arrays below, receives this slot's catNumber as gearCat each time the
    /// gear banner opens, so their choices apply to this cat.
    /// </summary>
    public GearOption[] gearButtons;
    public CatCharacterButton[] catSelectButtons;
    public RodButton[] rodSelectedButton;
    public LineButton[] lineSelectedButton;
    public BaitButton[] baitSelectedButton;
    public GameObject sellGarbageButton;
    public Sprite[] garbageImage;
    /// <summary>
    /// Background transform whose numbered children ChooseMiniGame repositions for each screen
    /// shape. The bGMainMenu object is a separate reference, which the treasure game deactivates.
    /// </summary>
    public Transform BGMainMenu;
    /// <summary>
    /// At least two animators, triggered in turn by IdleSignal while the slot is locked.
    /// </summary>
    public Animator[] idleSignals;
    public TreasureGameLogic treasureLogic;
    /// <summary>
    /// Minutes taken off a 60-minute base in SelectTime once RodLaunches reaches 20. It is indexed
    /// by the slot's SlotSelectedRod minus 1, so rod 1 reads entry 0.
    /// </summary>
    public int[] lessCostTime;
    /// <summary>
    /// Value of DateTime.Now taken when the countdown starts or resumes. CountDown and ForceASecond
    /// compare it with endTime but never refresh it, so a running countdown ends when timeLeft
    /// reaches 0.
    /// </summary>
    private DateTime actualTime;
    /// <summary>
    /// Moment idle fishing ends. It is written to IdleTime+catNumber as an invariant-culture string
    /// and parsed back with the same culture, so it survives restarts regardless of the device
    /// locale.
    /// </summary>
    public DateTime endTime;
    /// <summary>
    /// Whole seconds remaining. It is recomputed from endTime on each start or resume, then lowered
    /// on each CountDown tick and clamped to 0..10000. It is also the delay given to rescheduled
    /// notifications.
    /// </summary>
    private int timeLeft;
    private string timeString;

    /// <summary>
    /// Price text on the spot banner, set by ActivateSpotBanner from the ExtraSlot count.
    /// </summary>
    public EasyFontTextMesh priceGemSlot;
    /// <summary>
    /// Background camera. ChooseMiniGame changes its orthographic size for some screen shapes.
    /// </summary>
    public Camera bgCamera;
    /// <summary>
    /// Emission module of the puppet's last child particle system. Unity modules are struct views
    /// onto the live system, so setting rateOverTime on this copy changes the system itself.
    /// </summary>
    private ParticleSystem.EmissionModule emi;
    /// <summary>
    /// Init runs here because Awake comes before OnEnable, and OnEnable reads EncryptedPlayerPrefs
    /// straight away. Alert, badge and sound are requested because CreateNotification sets a badge
    /// count and a sound.
    /// </summary>
    void Awake() {
        EncryptedPlayerPrefs.Init();
        originalSize = transform.localScale;
        NPBinding.NotificationService.RegisterNotificationTypes(NotificationType.Alert | NotificationType.Badge | NotificationType.Sound );
    }

    /// <summary>
    /// Subscribes the touch handlers, then sets each slot's starting phase from how many extra
    /// slots were bought. ExtraSlot 0 opens only slot 1, 1 opens slots 1 and 2, and 2 opens all
    /// three. A locked slot gets phase 0, an animated parent and the IdleSignal loop. An open slot
    /// either resumes idle through ActivateIdle, when an IdleTime key exists, or waits in phase 1
    /// for gear. Tutorial value 9 adds a pointing arrow over an open cat that has not started
    /// fishing.
    /// </summary>
    void OnEnable() {
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchUp += On_TouchUp;
        if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 0) {
            if (catNumber == 1) {
                catSlot.SetActive(true);
                catSlot.transform.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                // A stored IdleTime means a cast was already made. ActivateIdle then takes its
                // resume path and decides between phase 2 and phase 3 by comparing the clock with
                // the stored end.
                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber))
                    ActivateIdle();
                else {
                    // Before any Tutorial key exists the slot is only opened for gear. The idle
                    // animation and the arrow are added only once the tutorial value is 9.
                    if (!EncryptedPlayerPrefs.HasKey("Tutorial"))
                        phase = 1;
                    else {
                        phase = 1;
                        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
                            // A random normalized start time between 0 and 1 keeps open slots from
                            // animating in step.
                            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo",0,UnityEngine.Random.Range(0f, 1f));
                            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
                                // Arrow mode: the outer animator runs, the inner one is stopped,
                                // and the inner child is reset to unit scale with the arrow
                                // sprite. ActivateIdle, Finish and OnApplicationPause use the
                                // opposite setup with the warning sprite once a catch is ready.
                                arrowPuppet.SetActive(true);
                                arrowPuppet.GetComponent<Animator>().enabled = true;
                                arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                                arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
                                arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
                            }
                        }
                    }    
                }
            } else if (catNumber == 2) {
                // Locked slot. Phase 0 makes a tap open the spot banner, and the parent animator
                // plus IdleSignal draw attention to it.
                phase = 0;
                transform.parent.GetComponent<Animator>().enabled = true;
                this.StartCoroutine(IdleSignal());
            } else if (catNumber == 3) {
                phase = 0;
                transform.parent.GetComponent<Animator>().enabled = true;
                this.StartCoroutine(IdleSignal());
            }
        } else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 1) {
            if (catNumber == 1) {
                catSlot.SetActive(true);
                catSlot.transform.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber))
                    ActivateIdle();
                else {
                    phase = 1;
                    catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, UnityEngine.Random.Range(0f, 1f));
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
                        arrowPuppet.SetActive(true);
                        arrowPuppet.GetComponent<Animator>().enabled = true;
                        arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                        arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
                        arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
                    }
                }
            } else if (catNumber == 2) {
                catSlot.SetActive(true);
                // An unlocked slot gets a fixed collider box. Children 1 and 2 of the parent,
                // which the phase 0 press feedback scales, are hidden because that locked-slot
                // visual no longer applies.
                GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
                GetComponent<BoxCollider2D>().size = new Vector2(2.6f, 3.4f);
                catSlot.transform.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                phase = 1;
                transform.parent.GetChild(1).gameObject.SetActive(false);
                transform.parent.GetChild(2).gameObject.SetActive(false);
                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber))
                    ActivateIdle();
                else {
                    catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, UnityEngine.Random.Range(0f, 1f));
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
                        arrowPuppet.SetActive(true);
                        arrowPuppet.GetComponent<Animator>().enabled = true;
                        arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                        arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
                        arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
                    }
                }
            } else if (catNumber == 3) {
                phase = 0;
                transform.parent.GetComponent<Animator>().enabled = true;
                this.StartCoroutine(IdleSignal());
            }
        } else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 2) {
            if (catNumber == 1) {
                catSlot.SetActive(true);
                catSlot.transform.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber))
                    ActivateIdle();
                else {
                    phase = 1;
                    catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, UnityEngine.Random.Range(0f, 1f));
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
                        arrowPuppet.SetActive(true);
                        arrowPuppet.GetComponent<Animator>().enabled = true;
                        arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                        arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
                        arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
                    }
                }
            } else if (catNumber == 2) {
                catSlot.SetActive(true);
                GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
                GetComponent<BoxCollider2D>().size = new Vector2(2.6f, 3.4f);
                catSlot.transform.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                phase = 1;
                transform.parent.GetChild(1).gameObject.SetActive(false);
                transform.parent.GetChild(2).gameObject.SetActive(false);
                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber))
                    ActivateIdle();
                else {
                    catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, UnityEngine.Random.Range(0f, 1f));
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
                        arrowPuppet.SetActive(true);
                        arrowPuppet.GetComponent<Animator>().enabled = true;
                        arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                        arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
                        arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
                    }
                }
            } else if (catNumber == 3) {
                catSlot.SetActive(true);
                GetComponent<BoxCollider2D>().offset = new Vector2(0f, 0f);
                GetComponent<BoxCollider2D>().size = new Vector2(2.6f, 3.4f);
                catSlot.transform.GetChild(0).GetComponent<Animator>().SetBool("Fade", true);
                phase = 1;
                transform.parent.GetChild(1).gameObject.SetActive(false);
                transform.parent.GetChild(2).gameObject.SetActive(false);
                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber))
                    ActivateIdle();
                else {
                    catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, UnityEngine.Random.Range(0f, 1f));
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
                        arrowPuppet.SetActive(true);
                        arrowPuppet.GetComponent<Animator>().enabled = true;
                        arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
                        arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
                        arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Sets endTime from the global RodLaunches count, so casts last longer as more launches are
    /// made. The PowerUp3 flag halves each duration using integer division. For example,
    /// RodLaunches 3 gives 60 s, or 60/2 = 30 s with the power-up, and RodLaunches 1 with the
    /// power-up gives 15/2 = 7 s. Launch 0 always gives 7 s. A negative count matches no branch and
    /// leaves endTime unchanged.
    /// </summary>
    private void SelectTime() {
        var PowerUp3 = 1;
        if (EncryptedPlayerPrefs.GetInt("PowerUp3") == 1)
            PowerUp3 = 2;
        if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 0) {
            endTime = DateTime.Now.AddSeconds(7);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 1) {
            endTime = DateTime.Now.AddSeconds(15/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 2) {
            endTime = DateTime.Now.AddSeconds(35/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 3) {
            endTime = DateTime.Now.AddSeconds(60/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 4) {
            endTime = DateTime.Now.AddSeconds(80/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 5) {
            endTime = DateTime.Now.AddSeconds(120/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 6) {
            endTime = DateTime.Now.AddSeconds(180/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 7) {
            endTime = DateTime.Now.AddSeconds(240/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 8) {
            endTime = DateTime.Now.AddSeconds(300/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 9) {
            endTime = DateTime.Now.AddSeconds(360/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 10) {
            endTime = DateTime.Now.AddSeconds(420/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 11) {
            endTime = DateTime.Now.AddSeconds(500/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 12) {
            endTime = DateTime.Now.AddSeconds(600/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 13) {
            endTime = DateTime.Now.AddSeconds(750/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 14) {
            endTime = DateTime.Now.AddSeconds(900/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 15) {
            endTime = DateTime.Now.AddSeconds(1200/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 16) {
            endTime = DateTime.Now.AddSeconds(1400/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 17) {
            endTime = DateTime.Now.AddSeconds(1800/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 18) {
            endTime = DateTime.Now.AddSeconds(2200/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 19) {
            endTime = DateTime.Now.AddSeconds(2700/PowerUp3);
        } else if (EncryptedPlayerPrefs.GetInt("RodLaunches") >= 20) {
            // From 20 launches on, the base is 60 minutes minus the selected rod's lessCostTime
            // entry, still divided by PowerUp3 in whole minutes. An entry of 10 would give 50
            // minutes, or 25 with the power-up, and 45 with the power-up would give 22.
            endTime = DateTime.Now.AddMinutes((60 - lessCostTime[EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + catNumber) - 1]) / PowerUp3);
        }
    }

    /// <summary>
    /// Starts or resumes idle fishing. With no IdleTime key it computes a new endTime, saves it,
    /// schedules a notification unless one is already stored, and starts CountDown after 4 s. With
    /// a key it parses the stored end, restores the bobber and starts CountDown at once. Both paths
    /// then compare actualTime with endTime and show either the caught state (phase 3) or the
    /// equipped idle state (phase 2).
    /// </summary>
    public void ActivateIdle() {
        // Speed is reset to 1 so that a doubling left by an earlier catnip effect does not carry
        // into the new cast.
        catPuppet.transform.GetChild(0).GetComponent<Animator>().speed = 1f;
        catSlot.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
        if (!EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber)) {        
            // The magnet tutorial gives a fixed 15 s cast only while MagnetTutorial is 1 and this
            // slot's bait is 7. It then moves MagnetTutorial to 2, so later casts go through
            // SelectTime.
            if (!EncryptedPlayerPrefs.HasKey("MagnetTutorial")) {
                SelectTime();
            } else if (EncryptedPlayerPrefs.HasKey("MagnetTutorial")) {
                if (EncryptedPlayerPrefs.GetInt("MagnetTutorial") == 1 && EncryptedPlayerPrefs.GetInt("SelectedBait" + catNumber) == 7) {
                    endTime = DateTime.Now.AddSeconds(15f);
                    EncryptedPlayerPrefs.SetInt("MagnetTutorial", 2);
                } else {
                    SelectTime();
                }
            }
            actualTime = DateTime.Now;
            // Saved before anything else depends on it, so a restart, ForceASecond or Finish can
            // read back the same end.
            EncryptedPlayerPrefs.SetString("IdleTime" + catNumber, endTime.ToString(CultureInfo.InvariantCulture));
            phase = 2;
            arrowPuppet.SetActive(false);
            // Truncated to whole seconds. endTime came from an earlier read of Now, so a 60 s cast
            // usually gives 59 here.
            timeLeft = (int)(endTime - actualTime).TotalSeconds;
            // Only one notification id per slot is kept. While one is stored under notif+catNumber
            // no second one is scheduled; CancelLocalNotification clears the key.
            if (!EncryptedPlayerPrefs.HasKey("notif" + catNumber)) {
                var cancel = CreateNotification("Notif", timeLeft);
                var eventId = NPBinding.NotificationService.ScheduleLocalNotification(cancel);
                EncryptedPlayerPrefs.SetString("notif" + catNumber, eventId);
            }
            // CancelInvoke comes first so that repeated calls never stack two CountDown schedules.
            // The 4 s delay on a new cast holds the first tick back after the cast begins.
            CancelInvoke("CountDown");
            if (catnipEffect.effect) {
                InvokeRepeating("CountDown", 4f, 0.5f);
            }
            else {
                InvokeRepeating("CountDown", 4f, 1f);
            }
        } else {
            phase = 2;
            // Parsed with the invariant culture that was used to write it, so the stored string
            // reads back the same on any device locale.
            endTime = DateTime.Parse(EncryptedPlayerPrefs.GetString("IdleTime" + catNumber), CultureInfo.InvariantCulture);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdle",0,UnityEngine.Random.Range(0f, 1f));
            // The line's bait is moved back to the bobber child of the fish object, which is shown
            // with its line sprite below.
            catSlot.transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = fish.transform.GetChild(4);
            actualTime = DateTime.Now;
            timeLeft = (int)(endTime - actualTime).TotalSeconds;
            CancelInvoke("CountDown");
            if (catnipEffect.effect) {
                // On resume the first tick runs at once, so the balloon and cost tag show up
                // without the 4 s wait used for a new cast.
                InvokeRepeating("CountDown", 0f, 0.5f);
            }
            else {
                InvokeRepeating("CountDown", 0f, 1f);
            }
            fish.gameObject.SetActive(true);
            fish.transform.GetChild(4).gameObject.SetActive(true);
            fish.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = buoySprites[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catNumber) - 1];
        }
        if (actualTime >= endTime) { // Termina Idle y le cae la recompensa
            // Caught state: the fish object and its hooked child appear, the bobber and a puppet
            // hand child are hidden with their sprites cleared, and the line's bait moves to the
            // hooked fish.
            phase = 3;
            fish.gameObject.SetActive(true);
            fish.transform.GetChild(2).gameObject.SetActive(true);
            fish.transform.GetChild(4).gameObject.SetActive(false);
            catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).gameObject.SetActive(false);
            fish.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = null;
            catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).GetComponent<SpriteRenderer>().sprite = null;
            catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = fish.transform.GetChild(2);
            fish.GetComponent<Animator>().SetBool("Pulling", true);
            fish.GetComponent<Animator>().Play("IdleFish", 0, UnityEngine.Random.Range(0f, 1f));
            GetComponent<AudioFromAnim>().PlayAudioLoop(2, 0.3f); //Increase pitch of pull the line
            // The camera's sixth AudioSource is raised to pitch 1.5 to go with the loop started
            // above. Finish and OnApplicationPause repeat the same pair of steps.
            Camera.main.GetComponents<AudioSource>()[5].pitch = 1.5f;
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Caught",true);
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
                arrowPuppet.SetActive(true);
                arrowPuppet.GetComponent<Animator>().enabled = false;
                arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = true;
                arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = warningSprite;
            }
            // One random time is shared by the body layer and the eyes layer so the two stay in
            // step.
            float randomPlace = UnityEngine.Random.Range(0f, 1f);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatCatch",0, randomPlace);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatEyesCatch",1, randomPlace);
        }
        else {
            phase = 2;
            // Still fishing: the cat is shown equipped, with RandomIdle set to 2 in its animator.
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped",true);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("RandomIdle", 2);
        }
    }

    /// <summary>
    /// Cancels the notification whose id is stored under notif+catNumber and deletes the key. That
    /// lets ActivateIdle, or the reschedule in OnDisable and the pause and quit handlers, store a
    /// fresh id.
    /// </summary>
    public void CancelLocalNotification() {
        NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("notif" + catNumber));
        EncryptedPlayerPrefs.DeleteKey("notif" + catNumber);
    }

    // Notificación del Idle
    private CrossPlatformNotification CreateNotification(string content, long _fireAfterSec, eNotificationRepeatInterval _repeatInterval = eNotificationRepeatInterval.NONE, DateTime date = default(DateTime)) {
        // configure iOS specific properties
        CrossPlatformNotification.iOSSpecificProperties _iOSProperties = new CrossPlatformNotification.iOSSpecificProperties();
        // Builds the idle notification without scheduling it; callers pass it to
        // ScheduleLocalNotification and keep the returned id under notif+catNumber. On iOS it has
        // an action and a badge count of 1.
        _iOSProperties.HasAction = true;
        _iOSProperties.AlertAction = "alert action";
        _iOSProperties.BadgeCount = 1;

        // configure android specific properties
        CrossPlatformNotification.AndroidSpecificProperties _androidProperties = new CrossPlatformNotification.AndroidSpecificProperties();
        // Android title, ticker text and large icon file name for the notification.
        _androidProperties.ContentTitle = "CatFish";
        _androidProperties.TickerText = "ticker ticks over here";
        _androidProperties.LargeIcon = "CatFish_ICON_128.jpg";

        // configure cross platform properties
        CrossPlatformNotification notification = new CrossPlatformNotification();
        // The body is the localized text for the content key, looked up when the notification is
        // built.
        notification.AlertBody = LocalizationText.GetText(content);
        // default(DateTime) marks "no date given". In that case the fire time is now plus the
        // given seconds, so 125 s left fires about two minutes later; any other date is used as it
        // is.
        if (date == default(DateTime))
            notification.FireDate = DateTime.Now.AddSeconds(_fireAfterSec);
        else
            notification.FireDate = date;
        notification.RepeatInterval = _repeatInterval;
        // Every notification built here uses the same sound file and no repeat, unless a caller
        // passes another interval.
        notification.SoundName = "CatWin.wav";
        notification.iOSProperties = _iOSProperties;
        notification.AndroidProperties = _androidProperties;

        return notification;
    }

    // Tiempo que se demora el gato de Idle pescando
    void CountDown() {
        // Runs once per InvokeRepeating tick while idle. On the first tick after the balloon was
        // closed, it grows the timer balloon and sets up the payment tag. On every tick it picks
        // the tag's variant, lowers timeLeft, shows it, updates the gem cost and calls Finish at
        // zero. Each call takes off exactly one second, so the 0.5 s catnip interval doubles the
        // speed.
        if (!timerBallon.GetComponent<Animator>().GetBool("Grow")) {
            // In tutorial step 6 the payment tag is always hidden and the rest of the tag setup is
            // skipped.
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 6) {
                paymentTag.gameObject.SetActive(false);
                timerBallon.GetComponent<Animator>().SetBool("Grow", true);
            } else {
                // Catnip that started before this cast sped the cat up; the animator is doubled
                // again here because ActivateIdle resets it to 1.
                if (catnipEffect.effect)
                    catPuppet.transform.GetChild(0).GetComponent<Animator>().speed = 2f;
                timerBallon.GetComponent<Animator>().SetBool("Grow", true);
                // With fewer than 6 rod launches in total, the payment tag is hidden.
                if (EncryptedPlayerPrefs.GetInt("RodLaunches") < 6)
                    paymentTag.gameObject.SetActive(false);
                // The tag's collider follows the task button's: it is turned on only when the task
                // button's collider is enabled, and it is never turned off here.
                if (taskButton.GetComponent<BoxCollider2D>().enabled)
                    paymentTag.GetComponent<BoxCollider2D>().enabled = true;
                // On every third launch of this cat (RodLaunchCat values 2, 5, 8 and so on), the
                // tag's second child replaces its first. This happens only while the device is
                // online and the rewardedVideo placement reports ready; in every other case the
                // first child is shown.
                if (EncryptedPlayerPrefs.GetInt("RodLaunchCat" + catNumber) % 3 == 2) {
                    if (Application.internetReachability != NetworkReachability.NotReachable) {
                        if (Advertisement.IsReady("rewardedVideo")) {
                            paymentTag.transform.GetChild(0).gameObject.SetActive(false);
                            paymentTag.transform.GetChild(1).gameObject.SetActive(true);
                        } else {
                            paymentTag.transform.GetChild(0).gameObject.SetActive(true);
                            paymentTag.transform.GetChild(1).gameObject.SetActive(false);
                        }
                    } else {
                        paymentTag.transform.GetChild(0).gameObject.SetActive(true);
                        paymentTag.transform.GetChild(1).gameObject.SetActive(false);
                    }
                } else {
                    paymentTag.transform.GetChild(0).gameObject.SetActive(true);
                    paymentTag.transform.GetChild(1).gameObject.SetActive(false);
                }
            }
        }
        // This check runs on every tick, not only when the balloon opens, so the tag switches
        // variant as connectivity or ad readiness changes. On other launches its children stay as
        // they were last set.
        if (EncryptedPlayerPrefs.GetInt("RodLaunchCat" + catNumber) % 3 == 2) {
            if (Application.internetReachability != NetworkReachability.NotReachable) {
                if (Advertisement.IsReady("rewardedVideo")) {
                    paymentTag.transform.GetChild(0).gameObject.SetActive(false);
                    paymentTag.transform.GetChild(1).gameObject.SetActive(true);
                } else {
                    paymentTag.transform.GetChild(0).gameObject.SetActive(true);
                    paymentTag.transform.GetChild(1).gameObject.SetActive(false);
                }
            } else {
                paymentTag.transform.GetChild(0).gameObject.SetActive(true);
                paymentTag.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
        // Clamping keeps the value between 0 and 10000, so extra ticks after zero do not go
        // negative.
        timeLeft = Mathf.Clamp(timeLeft - 1, 0, 10000);
        // Under a minute the text is plain seconds, so 45 shows "45". Otherwise it shows
        // zero-padded minutes and seconds: 125 shows "02:05", and 3725 shows "62:05" because
        // minutes are not rolled into hours.
        if (timeLeft <= 59) {
            timeString = timeLeft.ToString("D1");
        } else {
            timeString = ((timeLeft / 60).ToString("00") + ":" + (timeLeft % 60).ToString("00"));
        }
        timerBallon.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = timeString;
        // Gem cost by remaining seconds: 2100–3600 costs 3, 900–2099 costs 2 (the first band
        // already takes values up to 3600), and 0–899 costs 1. Above 3600 neither the text nor
        // jewelCost changes, so the previous values stay.
        if (timeLeft <= 3600 && timeLeft >= 2100) {
            paymentTag.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "3";
            paymentTag.GetComponent<PayCountDown>().jewelCost = 3;
        } else if (timeLeft <= 3599 && timeLeft >= 900) {
            paymentTag.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "2";
            paymentTag.GetComponent<PayCountDown>().jewelCost = 2;
        } else if (timeLeft <= 899 && timeLeft >= 0) {
            paymentTag.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "1";
            paymentTag.GetComponent<PayCountDown>().jewelCost = 1;
        }
        // One particle per tick under catnip, so the burst rate follows the faster ticking.
        if (catnipEffect.effect)
            timerBallon.transform.GetChild(0).GetComponent<ParticleSystem>().Emit(1);
        // actualTime is not refreshed between ticks, so in practice timeLeft reaching 0 is what
        // triggers Finish.
        if (actualTime >= endTime || timeLeft == 0)
            Finish();
    }

    /// <summary>
    /// Removes the touch handlers. If the slot is idle, it also replaces the pending notification
    /// with one set to the current timeLeft, so the alert reflects ticks, catnip and forced seconds
    /// that changed the remaining time since the cast.
    /// </summary>
    void OnDisable() {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
        if (phase == 2) {
            CancelLocalNotification();
            var cancel = CreateNotification("Notif", timeLeft);
            var eventId = NPBinding.NotificationService.ScheduleLocalNotification(cancel);
            EncryptedPlayerPrefs.SetString("notif" + catNumber, eventId);
        }
    }

    /// <summary>
    /// Takes one second off the running countdown, or two when PowerUp4 is 1, and updates the
    /// display. It also moves the saved IdleTime earlier by the same amount, so a reload agrees
    /// with the count. For example, timeLeft 900 with the power-up becomes 898, and the gem cost
    /// drops from 2 to 1.
    /// </summary>
    public void ForceASecond() {
        if (EncryptedPlayerPrefs.GetInt("PowerUp4") != 1)
            timeLeft = Mathf.Clamp(timeLeft - 1, 0, 10000);
        else
            timeLeft = Mathf.Clamp(timeLeft - 2, 0, 10000);
        if (timeLeft <= 59) {
            timeString = timeLeft.ToString("D1");
        } else {
            timeString = ((timeLeft / 60).ToString("00") + ":" + (timeLeft % 60).ToString("00"));
        }
        timerBallon.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = timeString;
        // The particle sheet row is taken from PowerUp4, so the burst frame differs when the
        // power-up is active. The module is a struct view, so setting rowIndex on this copy
        // reaches the live system.
        ParticleSystem.TextureSheetAnimationModule textureSheetAnimation = timerBallon.transform.GetChild(0).GetComponent<ParticleSystem>().textureSheetAnimation;
        textureSheetAnimation.rowIndex = EncryptedPlayerPrefs.GetInt("PowerUp4");
        timerBallon.transform.GetChild(0).GetComponent<ParticleSystem>().Emit(1);
        // Parses, shifts and rewrites the saved end time in the invariant culture. The endTime
        // field itself is not changed here.
        if (EncryptedPlayerPrefs.GetInt("PowerUp4") != 1)
            EncryptedPlayerPrefs.SetString("IdleTime" + catNumber, DateTime.Parse(EncryptedPlayerPrefs.GetString("IdleTime" + catNumber), CultureInfo.InvariantCulture).AddSeconds(-1.0).ToString(CultureInfo.InvariantCulture));
        else
            EncryptedPlayerPrefs.SetString("IdleTime" + catNumber, DateTime.Parse(EncryptedPlayerPrefs.GetString("IdleTime" + catNumber), CultureInfo.InvariantCulture).AddSeconds(-2.0).ToString(CultureInfo.InvariantCulture));
        // Same cost bands as in CountDown, applied at once so the tag agrees with the reduced
        // time.
        if (timeLeft <= 3600 && timeLeft >= 2100) {
            paymentTag.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "3";
            paymentTag.GetComponent<PayCountDown>().jewelCost = 3;
        } else if (timeLeft <= 3599 && timeLeft >= 900) {
            paymentTag.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "2";
            paymentTag.GetComponent<PayCountDown>().jewelCost = 2;
        } else if (timeLeft <= 899 && timeLeft >= 0) {
            paymentTag.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = "1";
            paymentTag.GetComponent<PayCountDown>().jewelCost = 1;
        }
        if (actualTime >= endTime || timeLeft == 0)
            Finish();
    }

    /// <summary>
    /// Ends idle fishing, but only in tutorial steps 6 and 9; for any other tutorial value the call
    /// does nothing. Both paths stop all invokes, raise the reel loop's pitch, show the hooked fish
    /// on the line, clear the bobber sprites, close the timer balloon and switch the cat from
    /// equipped to caught. Step 6 keeps phase 2 and hands control to the tutorial. Step 9 enters
    /// phase 3, shows the warning arrow and saves IdleTime as now.
    /// </summary>
    public void Finish() {
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 6) {
            phase = 2;
            // CancelInvoke with no name stops every Invoke on this component, including the
            // repeating CountDown.
            CancelInvoke();
            GetComponent<AudioFromAnim>().PlayAudioLoop(2, 0.3f); // Increase pitch of pull the line
            Camera.main.GetComponents<AudioSource>()[5].pitch = 1.5f;
            fish.gameObject.SetActive(true);
            catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).GetComponent<SpriteRenderer>().sprite = null;
            catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = fish.transform.GetChild(2);
            fish.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = null;
            fish.GetComponent<Animator>().SetBool("Pulling", true);
            fish.transform.GetChild(2).gameObject.SetActive(true);
            fish.transform.GetChild(4).gameObject.SetActive(false);
            catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).gameObject.SetActive(false);
            timerBallon.GetComponent<Animator>().SetBool("Grow", false);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped", false);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Caught", true);
            tutorialButton.gameObject.SetActive(true);
            // The tutorial moves on only if its current node id is 24; otherwise the button is
            // just shown.
            if (GameLogic.Instance.tutorialTexts.TutorialNodeId() == 24) {
                tutorialButton.StartCoroutine(tutorialButton.NextNode());
            }
        } else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
            phase = 3;
            CancelInvoke();
            GetComponent<AudioFromAnim>().PlayAudioLoop(2, 0.3f); // Increase pitch of pull the line
            Camera.main.GetComponents<AudioSource>()[5].pitch = 1.5f;
            fish.gameObject.SetActive(true);
            catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).GetComponent<SpriteRenderer>().sprite = null;
            catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = fish.transform.GetChild(2);
            fish.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = null;
            fish.GetComponent<Animator>().SetBool("Pulling", true);
            fish.transform.GetChild(2).gameObject.SetActive(true);
            fish.transform.GetChild(4).gameObject.SetActive(false);
            catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).gameObject.SetActive(false);
            timerBallon.GetComponent<Animator>().SetBool("Grow", false);
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
                arrowPuppet.SetActive(true);
                arrowPuppet.GetComponent<Animator>().enabled = false;
                arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = true;
                arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = warningSprite;
            }
            // Saving the current time as IdleTime means ActivateIdle and OnApplicationPause treat
            // the cast as already finished on the next load or resume, and show the caught state.
            EncryptedPlayerPrefs.SetString("IdleTime" + catNumber,DateTime.Now.ToString(CultureInfo.InvariantCulture));
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped", false);
            catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Caught", true);
        }
    }

    /// <summary>
    /// Attention loop for a locked slot. It waits 8 s, triggers the first signal, triggers the
    /// second 5 s later, and after 8 s more starts a fresh copy of itself, giving a 21 s cycle.
    /// Each copy ends right after starting the next, so one chain runs per start from OnEnable.
    /// Unity stops it when the GameObject is deactivated.
    /// </summary>
    IEnumerator IdleSignal() {
        yield return new WaitForSeconds(8f);
        idleSignals[0].SetTrigger("Toing");
        yield return new WaitForSeconds(5f);
        idleSignals[1].SetTrigger("Toing");
        yield return new WaitForSeconds(8f);
        this.StartCoroutine(IdleSignal());
    }

    /// <summary>
    /// Opens the gear banner for this slot. It points every gear, cat, rod, line and bait button,
    /// plus the cancel and ready buttons, at catNumber. It moves the cat puppet under puppetParent,
    /// raises it in draw order, and sets which banner entries are enlarged and tappable for the
    /// current tutorial step. After 0.3 s the tutorial 9 branches re-enable the store button and
    /// collidersOn.
    /// </summary>
    public IEnumerator ActivateGearBanner() {
        // Gathered now, before the banner and its parent are switched on. GetComponentsInChildren
        // skips inactive objects by default, so colliders activated later in this method are not
        // in the list that gets disabled below.
        Collider2D[] colloff = mainMenu.GetComponentsInChildren<Collider2D>();
        catPuppet.transform.parent = puppetParent.transform;
        cancelGear.GetComponent<CancelGear>().SlotCat = catNumber;
        readyButton.GetComponent<ReadyButton>().gearCat = catNumber;
        for (int i = 0; i < gearButtons.Length; i++) {
            gearButtons[i].gearCat = catNumber;
        }
        for (int i = 0; i < catSelectButtons.Length; i++) {
            catSelectButtons[i].gearCat = catNumber;
        }
        for (int i = 0; i < rodSelectedButton.Length; i++) {
            rodSelectedButton[i].gearCat = catNumber;
        }
        for (int i = 0; i < lineSelectedButton.Length; i++) {
            lineSelectedButton[i].gearCat = catNumber;
        }
        for (int i = 0; i < baitSelectedButton.Length; i++) {
            baitSelectedButton[i].gearCat = catNumber;
        }
        // Magnet tutorial setup, for tutorial 9 at level 5 or higher with no MagnetTutorial key
        // yet. The Treasures string holds one digit per treasure. When it is empty, it is filled
        // with one zero per entry in GameLogic.Instance.treasures, so three treasures give "000".
        // Any nonzero digit counts as an owned treasure.
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && EncryptedPlayerPrefs.GetInt("Level") >= 5 && !EncryptedPlayerPrefs.HasKey("MagnetTutorial")) {
            var string1 = EncryptedPlayerPrefs.GetString("Treasures");
            var countTreasure = 0;
            if (string1.Length == 0) {
                for (int i = 0; i < GameLogic.Instance.treasures.Count; i++) {
                    string1 += "0";
                }
                EncryptedPlayerPrefs.SetString("Treasures", string1);
            }
            for (int i = 0; i < string1.Length; i++) {
                if (Char.GetNumericValue(string1[i]) != 0) {
                    countTreasure++;
                }
            }
            if (countTreasure == 0) {
                EncryptedPlayerPrefs.SetInt("Slot" + catNumber + "LineLife1", 3);
                EncryptedPlayerPrefs.SetInt("SlotSelectedLine" + catNumber, 1);
                if (EncryptedPlayerPrefs.GetInt("BaitQuantity7") == 0)
                    EncryptedPlayerPrefs.SetInt("BaitQuantity7", 10);
                EncryptedPlayerPrefs.SetInt("SelectedBait" + catNumber, -1);
                gearBanner.transform.GetChild(1).localScale = new Vector3(1.1f, 1.1f, 1);
                gearBanner.transform.GetChild(2).localScale = new Vector3(1.1f, 1.1f, 1);
                gearBanner.transform.GetChild(3).localScale = new Vector3(1.1f, 1.1f, 1);
                gearBanner.transform.GetChild(4).localScale = new Vector3(1.32f, 1.32f, 1);
                gearBanner.transform.GetChild(8).gameObject.SetActive(false);
                gearBanner.transform.GetChild(11).gameObject.SetActive(true);
                gearBanner.transform.GetChild(11).GetChild(7).GetChild(11).gameObject.SetActive(true);
            }
        }
        
        gearBanner.gameObject.SetActive(true);
        // Tutorial step 0 hides puppet children 4 and 5 and moves the tutorial to its next node as
        // the banner opens.
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 0) {
            catPuppet.transform.GetChild(4).gameObject.SetActive(false);
            catPuppet.transform.GetChild(5).gameObject.SetActive(false);
            tutorialButton.StartCoroutine(tutorialButton.NextNode());
        }                
        // Every main-menu collider from the earlier snapshot is switched off, so only the banner's
        // own colliders can respond.
        foreach (Collider2D c in colloff) {
            c.enabled = false;
        }
        catPuppet.transform.localPosition = Vector3.zero;
        catPuppet.transform.localScale = new Vector3(0.9f, 0.9f, 1f);
        // Every child, including inactive ones, is moved to the Default layer, and each sprite's
        // sortingOrder is raised by 4. The line's LineRenderer is not a SpriteRenderer, so its
        // layer and order are raised separately below.
        foreach (Transform t in catPuppet.GetComponentsInChildren<Transform>(true)) {
            t.gameObject.layer = LayerMask.NameToLayer("Default");
        }
        foreach (SpriteRenderer t in catPuppet.GetComponentsInChildren<SpriteRenderer>(true)) {
            t.sortingOrder = t.sortingOrder + 4;
        }
        catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = LayerMask.NameToLayer("Default");
        LineRenderer line = catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineRenderer>();
        line.sortingOrder = line.sortingOrder + 4;
        // The description text is the localized entry for this slot's CatSelected value, for
        // example CatDescription2 for cat 2.
        catComponents.transform.GetChild(2).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("CatDescription" + EncryptedPlayerPrefs.GetInt("CatSelected" + catNumber));
        gearBanner.transform.parent.gameObject.SetActive(true);
        fadeGear.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0); // Audio para abrir la caja de equipo
        gearBanner.GetComponent<Animator>().SetBool("Grow", true);
        // While the banner is open, the line's bait is attached to a child of the puppet itself
        // instead of the fish object.
        catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = catPuppet.transform.GetChild(0).GetChild(9).GetChild(3);
        // The puppet is shown equipped only if this slot already has a rod selected
        // (SlotSelectedRod not 0).
        if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + catNumber) != 0)
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetBool("Equipped", true);
        // Banner setup for each tutorial step. The child enlarged to 1.32 marks the current step,
        // colliders are enabled only on the entry that step expects, and child 8 is hidden while
        // child 9, 10 or 11 is shown. With no Tutorial key at all, the four main entries are made
        // untappable.
        if (!EncryptedPlayerPrefs.HasKey("Tutorial")) {
            gearBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(2).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(3).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(4).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
        } else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 1) { // Archivo Rod
            gearBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(1).localScale = new Vector3(1.1f, 1.1f, 1);
            gearBanner.transform.GetChild(2).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(2).localScale = new Vector3(1.32f, 1.32f, 1);
            gearBanner.transform.GetChild(3).GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            gearBanner.transform.GetChild(3).localScale = new Vector3(1.1f, 1.1f, 1);
            gearBanner.transform.GetChild(3).GetChild(0).GetChild(0).gameObject.SetActive(true);
            gearBanner.transform.GetChild(3).GetChild(0).GetChild(1).gameObject.SetActive(true);
            gearBanner.transform.GetChild(4).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(8).gameObject.SetActive(false);
            gearBanner.transform.GetChild(9).gameObject.SetActive(true);
        } else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 2) { // Línea 1
            gearBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(1).localScale = new Vector3(1.1f, 1.1f, 1);
            gearBanner.transform.GetChild(2).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(2).localScale = new Vector3(1.1f, 1.1f, 1);
            gearBanner.transform.GetChild(3).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(3).localScale = new Vector3(1.32f, 1.32f, 1);
            gearBanner.transform.GetChild(4).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(8).gameObject.SetActive(false);
            gearBanner.transform.GetChild(10).gameObject.SetActive(true);
            // In step 2 only the first line button is made tappable and its seventh child is
            // shown.
            lineSelectedButton[0].GetComponent<BoxCollider2D>().enabled = true;
            lineSelectedButton[0].transform.GetChild(7).gameObject.SetActive(true);
        } else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 3) { // Carnada 3
            gearBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(1).localScale = new Vector3(1.1f, 1.1f, 1);
            gearBanner.transform.GetChild(2).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(2).localScale = new Vector3(1.1f, 1.1f, 1);
            gearBanner.transform.GetChild(3).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(3).localScale = new Vector3(1.32f, 1.32f, 1);
            gearBanner.transform.GetChild(4).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(8).gameObject.SetActive(false);
            gearBanner.transform.GetChild(10).gameObject.SetActive(true);
            gearBanner.transform.GetChild(10).GetChild(0).GetChild(7).gameObject.SetActive(true);
            gearBanner.transform.GetChild(10).GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
        } else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 4) {
            gearBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(1).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(2).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(2).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(3).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(3).localScale = new Vector3(1.1f, 1.1f, 1f);
            gearBanner.transform.GetChild(4).GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            gearBanner.transform.GetChild(4).localScale = new Vector3(1.32f, 1.32f, 1f);
            gearBanner.transform.GetChild(4).GetChild(0).GetChild(0).gameObject.SetActive(true);
            gearBanner.transform.GetChild(4).GetChild(0).GetChild(1).gameObject.SetActive(true);
            gearBanner.transform.GetChild(8).gameObject.SetActive(false);
            gearBanner.transform.GetChild(10).gameObject.SetActive(true);
        } else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 5) {
            gearBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(1).localScale = new Vector3(1.1f, 1.1f, 1);
            gearBanner.transform.GetChild(2).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(2).localScale = new Vector3(1.1f, 1.1f, 1);
            gearBanner.transform.GetChild(3).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(3).localScale = new Vector3(1.1f, 1.1f, 1);
            gearBanner.transform.GetChild(4).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
            gearBanner.transform.GetChild(4).localScale = new Vector3(1.32f, 1.32f, 1);
            gearBanner.transform.GetChild(8).gameObject.SetActive(false);
            gearBanner.transform.GetChild(11).gameObject.SetActive(true);
        } else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && EncryptedPlayerPrefs.GetInt("Level") >= 5 && !EncryptedPlayerPrefs.HasKey("MagnetTutorial")) { // Activar funcionalidad de magneto
            var string1 = EncryptedPlayerPrefs.GetString("Treasures");
            var countTreasure = 0;
            if (string1.Length == 0) {
                for (int i = 0; i < GameLogic.Instance.treasures.Count; i++) {
                    string1 += "0";
                }
                EncryptedPlayerPrefs.SetString("Treasures", string1);
            }
            for (int i = 0; i < string1.Length; i++) {
                if (Char.GetNumericValue(string1[i]) != 0) {
                    countTreasure++;
                }
            }
            if (countTreasure == 0) {
                gearBanner.transform.GetChild(1).localScale = new Vector3(1.1f, 1.1f, 1);
                gearBanner.transform.GetChild(2).localScale = new Vector3(1.1f, 1.1f, 1);
                gearBanner.transform.GetChild(3).localScale = new Vector3(1.1f, 1.1f, 1);
                gearBanner.transform.GetChild(4).localScale = new Vector3(1.32f, 1.32f, 1);
                gearBanner.transform.GetChild(8).gameObject.SetActive(false);
                gearBanner.transform.GetChild(11).gameObject.SetActive(true);
                gearBanner.transform.GetChild(11).GetChild(7).GetChild(11).gameObject.SetActive(true);
            }
        }
        // The delay gives the banner's Grow animation time to start before any collider is turned
        // back on.
        yield return new WaitForSeconds(0.3f);
        if (EncryptedPlayerPrefs.HasKey("Tutorial")) {
            // MagnetTutorial is set to 1 here, which makes the next cast with bait 7 in
            // ActivateIdle last 15 s. With no treasure owned, the store button and nearly all
            // banner colliders stay off, leaving collidersOn as the only tappable set. If any
            // treasure is owned, the tutorial is skipped by setting 3 directly.
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && EncryptedPlayerPrefs.GetInt("Level") >= 5 && !EncryptedPlayerPrefs.HasKey("MagnetTutorial")) {
                EncryptedPlayerPrefs.SetInt("MagnetTutorial", 1);
                var string1 = EncryptedPlayerPrefs.GetString("Treasures");
                var countTreasure = 0;
                if (string1.Length == 0) {
                    for (int i = 0; i < GameLogic.Instance.treasures.Count; i++) {
                        string1 += "0";
                    }
                    EncryptedPlayerPrefs.SetString("Treasures", string1);
                }
                for (int i = 0; i < string1.Length; i++) {
                    if (Char.GetNumericValue(string1[i]) != 0) {
                        countTreasure++;
                    }
                }
                if (countTreasure == 0) {
                    storeButton.GetComponent<BoxCollider2D>().enabled = false;
                    for (int i = 0; i < collidersOn.Length; i++) {
                        collidersOn[i].enabled = true;
                    }
                    gearBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = false;
                    gearBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
                    gearBanner.transform.GetChild(2).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
                    gearBanner.transform.GetChild(3).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
                    gearBanner.transform.GetChild(4).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
                    gearBanner.transform.GetChild(5).GetComponent<BoxCollider2D>().enabled = false;
                    gearBanner.transform.GetChild(11).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
                    gearBanner.transform.GetChild(11).GetChild(1).GetComponent<BoxCollider2D>().enabled = false;
                    gearBanner.transform.GetChild(11).GetChild(2).GetComponent<BoxCollider2D>().enabled = false;
                    gearBanner.transform.GetChild(11).GetChild(3).GetComponent<BoxCollider2D>().enabled = false;
                    gearBanner.transform.GetChild(11).GetChild(4).GetComponent<BoxCollider2D>().enabled = false;
                    gearBanner.transform.GetChild(11).GetChild(5).GetComponent<BoxCollider2D>().enabled = false;
                    gearBanner.transform.GetChild(11).GetChild(6).GetComponent<BoxCollider2D>().enabled = false;
                }
                else {
                    EncryptedPlayerPrefs.SetInt("MagnetTutorial", 3);
                    storeButton.GetComponent<BoxCollider2D>().enabled = true;
                    for (int i = 0; i < collidersOn.Length; i++) {
                        collidersOn[i].enabled = true;
                    }
                }
            }
            else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && EncryptedPlayerPrefs.GetInt("Level") >= 5 && EncryptedPlayerPrefs.HasKey("MagnetTutorial")) {
                storeButton.GetComponent<BoxCollider2D>().enabled = true;
                for (int i = 0; i < collidersOn.Length; i++) {
                    collidersOn[i].enabled = true;
                }
            } else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && EncryptedPlayerPrefs.GetInt("Level") <= 5) {
                storeButton.GetComponent<BoxCollider2D>().enabled = true;
                for (int i = 0; i < collidersOn.Length; i++) {
                    collidersOn[i].enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Opens the banner for unlocking a locked slot. The price shows 50 when no extra slot is owned
    /// and 100 when one is; with two, the text is left as it was. All main-menu colliders go off
    /// first, and only the store button and the banner's first two children's colliders are enabled
    /// after 0.3 s.
    /// </summary>
    IEnumerator ActivateSpotBanner() {
        Collider2D[] colloff = mainMenu.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D c in colloff) {
            c.enabled = false;
        }
        if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 0) {
            priceGemSlot.Text = "50";
        } else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 1) {
            priceGemSlot.Text = "100";
        }
        spotBanner.transform.parent.gameObject.SetActive(true);
        fadeSpot.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0);
        spotBanner.GetComponent<Animator>().SetBool("Grow",true);
        yield return new WaitForSeconds(0.3f);
        storeButton.GetComponent<BoxCollider2D>().enabled = true;
        spotBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
        spotBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
    }

    /// <summary>
    /// Starts the catnip effect for this slot. It doubles the puppet animator speed unless the cat
    /// is in phase 3, activates the puppet's last child particle system at 7 particles per second,
    /// and enlarges two puppet parts to 1.2. If the slot is idle, it also restarts CountDown at a
    /// 0.5 s interval, so 60 s left then ends after about 30 real seconds, since each tick still
    /// removes one second.
    /// </summary>
    public void ActivateCatnip() {
        catnipEffect.StartEffect();
        if (phase != 3) {
            catPuppet.transform.GetChild(0).GetComponent<Animator>().speed = 2f;
        }
        catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).gameObject.SetActive(true);
        emi = catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).GetComponent<ParticleSystem>().emission;
        emi.rateOverTime = 7;
        catPuppet.transform.GetChild(0).GetChild(5).GetChild(2).GetChild(0).localScale = new Vector3(1.2f, 1.2f, 1f);
        catPuppet.transform.GetChild(0).GetChild(5).GetChild(4).GetChild(0).localScale = new Vector3(1.2f, 1.2f, 1f);
        // CancelInvoke before InvokeRepeating keeps a single CountDown schedule, now starting at
        // once on the faster interval.
        if (phase == 2) {
            CancelInvoke("CountDown");
            InvokeRepeating("CountDown", 0f, 0.5f);
        }
    }

    /// <summary>
    /// Lets the last particles finish: it waits until the puppet's last particle system reports no
    /// live particles, then deactivates it. If particles are still being emitted, the wait goes on.
    /// </summary>
    public IEnumerator DeactivateCatNip() {
        yield return new WaitUntil(() => catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).GetComponent<ParticleSystem>().particleCount == 0);
        catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts the catch minigame after a caught tap. A PossibleCaptureFish index below the fish
    /// list count runs the regular setup. Any other value runs the big-catch sequence, with a
    /// longer staged animation, a faster background and a fixed difficulty of 3. Both paths stop
    /// every slot's invokes, disable main-menu colliders, fill in miniGame1Logic, set up the sell
    /// and quit buttons, hide the other two slots, lay out the life pips and show the minigame
    /// interface.
    /// </summary>
    IEnumerator ChooseMiniGame() {
        if (EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber) < GameLogic.Instance.fishes.Count) {
            // Stops CountDown and any other invokes on all three slots, so no other timer reaches
            // Finish while the minigame runs.
            for (int i = 0; i < 3; i++) {
                base.transform.parent.parent.GetChild(i).GetChild(0).GetComponent<CatsButton>().CancelInvoke();
            }
            foreach (Collider2D c in mainMenu.GetComponentsInChildren<Collider2D>()) {
                c.enabled = false;
            }
            fadeBlack.SetBool("Fade", true);
            GetComponent<AudioFromAnim>().PlayAudioSFX(1);
            miniGame1Logic.catSlot = catNumber;
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 1);
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", false);
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetBool("Caught", false);
            // The 1.2 s wait gives the black fade time to cover the screen before the scene is
            // rearranged.
            yield return new WaitForSeconds(1.2f);
            catPuppet.transform.GetChild(0).GetChild(5).GetChild(2).GetChild(0).localScale = Vector3.one;
            catPuppet.transform.GetChild(0).GetChild(5).GetChild(4).GetChild(0).localScale = Vector3.one;
            ParticleSystem.EmissionModule emi = catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).GetComponent<ParticleSystem>().emission;
            catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).gameObject.SetActive(false);
            emi.rateOverTime = 0;
            arrowPuppet.SetActive(false);
            mainMenu.SetActive(false);
            Camera.main.GetComponents<AudioSource>()[5].Stop();
            miniGame1Logic.fish = fish.transform;
            // A missing or zero level is saved as 1, so the size check and the sell check below
            // always see at least level 1.
            if (EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catNumber) == 0)
                EncryptedPlayerPrefs.SetInt("PossibleLevelFish" + catNumber, 1);
            // Fish size follows its level: 1 gives 0.7, 2 gives 0.81 and 3 gives 1.0, for both the
            // reel and the fish sprite. Other levels keep their current scale.
            if (EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catNumber) == 1) {
                fishReel.transform.localScale = new Vector3(.7f, .7f, 1f);
                fish.transform.GetChild(3).GetChild(0).localScale = new Vector3(.7f, .7f, 1f);
            } else if (EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catNumber) == 2) {
                fishReel.transform.localScale = new Vector3(.81f, .81f, 1f);
                fish.transform.GetChild(3).GetChild(0).localScale = new Vector3(.81f, .81f, 1f);
            } else if (EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catNumber) == 3) {
                fishReel.transform.localScale = new Vector3(1f, 1f, 1f);
                fish.transform.GetChild(3).GetChild(0).localScale = new Vector3(1f, 1f, 1f);
            }
            GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].GetComponent<Animator>().SetBool("Grow", false);
            miniGame1Logic.cat = catPuppet.transform.GetChild(0).GetComponent<Animator>();
            miniGame1Logic.fishId = EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber);
            // Line health is the selected line's maxLifeLine, indexed by SlotSelectedLine minus 1;
            // it sets how many life pips are laid out below.
            miniGame1Logic.lineHealth = lineSelectedButton[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catNumber) - 1].maxLifeLine;
            miniGame1Logic.line = catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>();
            // Background layout for the screen shape. The chain tests device model strings and
            // camera aspect ranges in order, and the first match wins; an aspect outside every
            // range leaves the background as it was. ActualClimate 7 moves child 1 left and shows
            // child 3 of child 5 at the same x.
            if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f)) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(2.717f, 0.51f, 0f);
                    BGMainMenu.GetChild(5).GetChild(3).localPosition = new Vector3(2.717f, BGMainMenu.GetChild(5).GetChild(3).localPosition.y);
                    BGMainMenu.GetChild(5).GetChild(3).gameObject.SetActive(true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().SetBool("Enter", true);
                    // Playing Enter at normalized time 1 jumps straight to the end of that
                    // animation, so the object appears already in place.
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().Play("Enter", 0, 1f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-9.66f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -3.72f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(7.59f, -0.94f, 0f);
            } else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(2.717f, 0.51f, 0f);
                    BGMainMenu.GetChild(5).GetChild(3).localPosition = new Vector3(2.717f, BGMainMenu.GetChild(5).GetChild(3).localPosition.y); 
                    BGMainMenu.GetChild(5).GetChild(3).gameObject.SetActive(true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().SetBool("Enter", true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().Play("Enter", 0, 1f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-9.66f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.06f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(7.59f, -0.94f, 0f);
            } else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(2.717f, 0.51f, 0f);
                    BGMainMenu.GetChild(5).GetChild(3).localPosition = new Vector3(2.717f, BGMainMenu.GetChild(5).GetChild(3).localPosition.y);
                    BGMainMenu.GetChild(5).GetChild(3).gameObject.SetActive(true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().SetBool("Enter", true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().Play("Enter", 0, 1f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-9.66f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.06f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(7.59f, -0.94f, 0f);
            } else if (Camera.main.aspect >= 2f && Camera.main.aspect <= 2.01) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(2.55f, 0.7f, 0f);
                    BGMainMenu.GetChild(5).GetChild(3).localPosition = new Vector3(2.55f, (BGMainMenu.GetChild(5).GetChild(3).localPosition.y));
                    BGMainMenu.GetChild(5).GetChild(3).gameObject.SetActive(true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().SetBool("Enter", true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().Play("Enter", 0, 1f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.03f, -0.65f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.83f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-8.63f, -0.77f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.07f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.56f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.46f, -2.5f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-1.34f, -4.01f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(8.37f, -0.94f, 0f);
            } else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(2.63f, 0.6f, 0f);
                    BGMainMenu.GetChild(5).GetChild(3).localPosition = new Vector3(2.63f, BGMainMenu.GetChild(5).GetChild(3).localPosition.y);
                    BGMainMenu.GetChild(5).GetChild(3).gameObject.SetActive(true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().SetBool("Enter", true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().Play("Enter", 0, 1f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.11f, -0.84f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, -0.49f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-10.22f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.19f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -3.63f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(8.35f, -0.94f, 0f);
            } else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17)) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(4.43f, 0.56f, 0f);
                    BGMainMenu.GetChild(5).GetChild(3).localPosition = new Vector3(4.43f, BGMainMenu.GetChild(5).GetChild(3).localPosition.y);
                    BGMainMenu.GetChild(5).GetChild(3).gameObject.SetActive(true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().SetBool("Enter", true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().Play("Enter", 0, 1f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(7.91f, -0.65f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.79f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-11.21f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.66f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -3.84f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(10f, -0.94f, 0f);
            } else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.39f)) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(2.18f, 0.56f, 0f);
                    BGMainMenu.GetChild(5).GetChild(3).localPosition = new Vector3(2.18f, BGMainMenu.GetChild(5).GetChild(3).localPosition.y);
                    BGMainMenu.GetChild(5).GetChild(3).gameObject.SetActive(true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().SetBool("Enter", true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().Play("Enter", 0, 1f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(5.66f, -0.07f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 1.2f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-8.61f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.75f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.48f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(6.81f, -0.94f, 0f);
            } else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.44f) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(2.18f, 0.56f, 0f);
                    BGMainMenu.GetChild(5).GetChild(3).localPosition = new Vector3(2.18f, BGMainMenu.GetChild(5).GetChild(3).localPosition.y);
                    BGMainMenu.GetChild(5).GetChild(3).gameObject.SetActive(true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().SetBool("Enter", true);
                    BGMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().Play("Enter", 0, 1f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(5.66f, -0.07f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 1.2f, 0f);
                BGMainMenu.GetChild(4).localPosition = new Vector3(-8.61f, -0.04f, 0f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.75f, 0f);
                BGMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.48f, 0f);
                BGMainMenu.GetChild(14).localPosition = new Vector3(6.81f, -0.94f, 0f);
                // Only this range also changes the background camera's size, to 5.8.
                bgCamera.orthographicSize = 5.8f;
            }
            miniGame1Logic.enabled = true;
            BGMainMenu.GetChild(14).gameObject.SetActive(true);
            fish.transform.localPosition = new Vector3(6.54f, -3.093f, 0f);
            yesQuitMiniGame.GetComponent<YesQuit>().catSlot = catNumber;
            okSellMiniGame.GetComponent<OkSellButton>().catSlot = catNumber;
            okSellMiniGame.GetComponent<OkSellButton>().fishId = EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber);
            okSellMiniGame.GetComponent<OkSellButton>().difficulty = EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catNumber);
            // FishNumbers holds one digit per fish id, and a '0' digit never allows selling. The
            // array is indexed by the fish id read from PossibleCaptureFish.
            var fishCapture = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
            // sell is set when this fish's digit is nonzero and at least the offered level. For
            // example, digit '2' with level 2 or 1 sets it, but digit '1' with level 2 does not. A
            // negative fish id skips the lookup and always sets sell. This code only ever sets the
            // flag to true and never clears it.
            if (okSellMiniGame.GetComponent<OkSellButton>().fishId >= 0f) {
                if (EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catNumber) <= Char.GetNumericValue(fishCapture[EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber)]) && 
                    fishCapture[EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber)] != '0') {
                    okSellMiniGame.GetComponent<OkSellButton>().sell = true;
                }
            } else {
                okSellMiniGame.GetComponent<OkSellButton>().sell = true;
            }
            // In tutorial step 6, puppet children 4 and 5 are hidden during the minigame.
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 6) {
                catPuppet.transform.GetChild(4).gameObject.SetActive(false);
                catPuppet.transform.GetChild(5).gameObject.SetActive(false);
            }
            // The other two slots' visuals under background child 15 (indices i and i+3) are
            // hidden. The playing slot's visual is moved to a fixed spot with its first child
            // offset.
            for (int i = 0; i < 3; i++) {
                if (i + 1 != catNumber) {
                    BGMainMenu.GetChild(15).GetChild(i).gameObject.SetActive(false);
                    BGMainMenu.GetChild(15).GetChild(i + 3).gameObject.SetActive(false);
                } else {
                    BGMainMenu.GetChild(15).GetChild(i).transform.localPosition = new Vector3(-4.99f, -1.505f, 0f);
                    BGMainMenu.GetChild(15).GetChild(i).GetChild(0).localPosition = new Vector3(.02f, -.25f, 0f);
                }
            }                     
            // Lays out the first lineHealth life pips in a row centered on x = 0, spaced 0.79
            // apart, and hides the rest. Even counts straddle the center: 4 pips land at -1.185,
            // -0.395, 0.395 and 1.185. Odd counts put one pip at 0: for 3, -3/2 is -1 in integer
            // division, giving -0.79, 0 and 0.79.
            for (int i = 0; i < miniGameInterface.transform.GetChild(1).childCount; i++) {
                if (i < miniGame1Logic.lineHealth) {
                    if (miniGame1Logic.lineHealth % 2 == 0) {
                        if (i < miniGame1Logic.lineHealth / 2) {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(-.395f - (miniGame1Logic.lineHealth / 2 - 1) * .79f + .79f * i, -4.459f, 0f);
                        } else {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(.395f + (i - miniGame1Logic.lineHealth / 2) * .79f, -4.459f, 0f);
                        }
                    } else {
                        if (i < miniGame1Logic.lineHealth / 2) {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(-miniGame1Logic.lineHealth / 2 * .79f + .79f * i, -4.459f, 0f);
                        } else {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(.79f*(i - miniGame1Logic.lineHealth / 2), -4.459f, 0f);
                        }
                    }
                    miniGameInterface.transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
                } else {
                    miniGameInterface.transform.GetChild(1).GetChild(i).gameObject.SetActive(false);
                }
            }
            // With music on, the GameLogic music coroutine is stopped and a new one is started, so
            // the loop begins again for the minigame.
            if (PlayerPrefs.GetInt("music") == 1) {
                GameLogic.Instance.StopCoroutine(GameLogic.Instance.musicLoop);
                GameLogic.Instance.musicLoop = GameLogic.Instance.MusicLoop();
                GameLogic.Instance.StartCoroutine(GameLogic.Instance.musicLoop);
            }
            catPuppet.transform.GetChild(0).GetChild(5).GetComponent<ParticleSystemRenderer>().enabled = true;
            miniGameInterface.SetActive(true);
            fadeBlack.SetBool("Fade", false);
        } else {
            // Big-catch path, for fish ids at or above the count of the fish list.
            for (int i = 0; i < 3; i++) {
                base.transform.parent.parent.GetChild(i).GetChild(0).GetComponent<CatsButton>().CancelInvoke();
            }
            foreach (Collider2D c in mainMenu.GetComponentsInChildren<Collider2D>()) {
                c.enabled = false;
            }
            okSellMiniGame.GetComponent<OkSellButton>().fishId = EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber);
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 3);
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetBool("Caught", false);
            // Waits with no timeout until the puppet animator's base layer is in the BigCatchPull
            // state.
            yield return new WaitUntil(() => catPuppet.transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("BigCatchPull"));
            catPuppet.transform.GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", false);
            fish.GetComponent<Animator>().SetBool("Legendary", true);
            yield return new WaitForSeconds(2.0f);
            // A squashed 1.08 by 0.92 scale is held for a moment and set back to one after the
            // fade.
            catPuppet.transform.localScale = new Vector3(1.08f, .92f, 1f);
            catPuppet.transform.parent.GetChild(0).gameObject.SetActive(false);
            catPuppet.transform.parent.GetChild(1).gameObject.SetActive(false);
            catPuppet.transform.GetChild(0).GetChild(10).gameObject.SetActive(true);
            GetComponent<AudioFromAnim>().PlayAudioSFX(3);
            fish.GetComponent<Animator>().SetBool("Legendary",false);
            yield return new WaitForSeconds(0.3f);
            fadeBlack.SetBool("Fade", true);
            yield return new WaitForSeconds(1.2f);
            catPuppet.transform.GetChild(0).GetChild(5).GetChild(2).GetChild(0).localScale = Vector3.one;
            catPuppet.transform.GetChild(0).GetChild(5).GetChild(4).GetChild(0).localScale = Vector3.one;
            ParticleSystem.EmissionModule emi = catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).GetComponent<ParticleSystem>().emission;
            catPuppet.transform.GetChild(catPuppet.transform.childCount - 1).gameObject.SetActive(false);
            emi.rateOverTime = 0;
            arrowPuppet.SetActive(false);
            Camera.main.GetComponents<AudioSource>()[5].Stop();
            miniGame1Logic.catSlot = catNumber;
            miniGame1Logic.fish = fish.transform;
            yield return new WaitForSeconds(0.3f);
            catPuppet.transform.GetComponent<Animator>().enabled = true;
            catPuppet.transform.localScale = Vector3.one;
            BGMainMenu.GetChild(18).gameObject.SetActive(true);
            BGMainMenu.GetChild(7).transform.localPosition = new Vector3(-100f, 0f, 0f);
            // Background animator speeds are multiplied rather than assigned: children of
            // background child 8 and child 6 by 10, and the nested ones under child 3 by 2, each
            // from whatever speed it had.
            for (int i = 0; i < BGMainMenu.GetChild(8).childCount; i++) {
                BGMainMenu.GetChild(8).GetChild(i).GetComponent<Animator>().speed *= 10f;
            }
            for (int i = 0; i < BGMainMenu.GetChild(6).childCount; i++) {
                BGMainMenu.GetChild(6).GetChild(i).GetComponent<Animator>().speed *= 10f;
            }
            for (int i = 0; i < BGMainMenu.GetChild(3).GetChild(0).childCount; i++) {
                BGMainMenu.GetChild(3).GetChild(0).GetChild(i).GetChild(0).GetComponent<Animator>().speed *= 2f;
            }
            BGMainMenu.GetChild(16).gameObject.SetActive(true);
            ParticleSystem.VelocityOverLifetimeModule velOverLifeTime = BGMainMenu.GetChild(10).GetComponent<ParticleSystem>().velocityOverLifetime;
            // The x velocity curve is rebuilt from its current constant times 2, doubling the
            // horizontal drift of background child 10's particles.
            velOverLifeTime.x = new ParticleSystem.MinMaxCurve(velOverLifeTime.x.constant * 2f);
            miniGame1Logic.cat = catPuppet.transform.GetChild(0).GetComponent<Animator>();
            miniGame1Logic.fishId = EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber);
            miniGame1Logic.lineHealth = lineSelectedButton[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catNumber) - 1].maxLifeLine;
            miniGame1Logic.line = catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>();
            GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].GetComponent<Animator>().SetBool("Grow", false);
            miniGame1Logic.cat = catPuppet.transform.GetChild(0).GetComponent<Animator>();
            miniGame1Logic.fishId = EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber);
            miniGame1Logic.lineHealth = lineSelectedButton[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catNumber) - 1].maxLifeLine;
            miniGame1Logic.line = catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>();
            // Second layout table for the big catch. It uses the same screen tests, but it enables
            // the mountain animator (starting halfway through MountainsAnimation) and the child 14
            // animator, and sets the background camera size to 6, or 7 for the last two ranges.
            if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f)) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.64f, 0f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, 0.5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.74f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                bgCamera.orthographicSize = 6f;
            } else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.64f, 0f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, 0.5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.98f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                bgCamera.orthographicSize = 6f;
            } else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.64f, 0f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.76f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, 0.5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.13f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.98f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                bgCamera.orthographicSize = 6f;
            } else if (Camera.main.aspect >= 2f && Camera.main.aspect <= 2.01) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.03f, -0.77f, 0f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.03f, -0.65f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 0.83f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, .5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.07f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.56f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-1.34f, -4.83f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                bgCamera.orthographicSize = 6f;
            } else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.197f, 0.6f, 0f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(6.11f, -0.84f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, -0.49f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, .5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.19f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.6f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.55f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                bgCamera.orthographicSize = 6f;
            } else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.1f && Camera.main.aspect <= 2.2f)) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(7.91f, .53f, 0f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(7.91f, -0.65f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, .79f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, .5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.66f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.76f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                bgCamera.orthographicSize = 6f;
            } else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f)) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(5.66f, .56f, 0f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(5.66f, -0.07f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 1.2f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, .5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.75f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -5.4f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                bgCamera.orthographicSize = 7f;
            } else if (Camera.main.aspect >= 1.401f && Camera.main.aspect <= 1.43f) {
                if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(5.66f, .54f, 0f);
                } else {
                    BGMainMenu.GetChild(1).localPosition = new Vector3(5.66f, -0.07f, 0f);
                }
                BGMainMenu.GetChild(2).localPosition = new Vector3(0f, 0.073f, 0f);
                BGMainMenu.GetChild(3).localPosition = new Vector3(0f, 1.2f, 0f);
                BGMainMenu.GetChild(4).GetComponent<Animator>().enabled = true;
                BGMainMenu.GetChild(4).GetComponent<Animator>().Play("MountainsAnimation", 0, .5f);
                BGMainMenu.GetChild(5).localPosition = new Vector3(0f, -4.22f, 0f);
                BGMainMenu.GetChild(6).localPosition = new Vector3(0f, -3.75f, 0f);
                BGMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -5.4f, 0f);
                BGMainMenu.GetChild(14).GetComponent<Animator>().enabled = true;
                bgCamera.orthographicSize = 7f;
            }
            // Hides the object that the climate 7 layout in the regular path can show.
            BGMainMenu.GetChild(5).GetChild(3).gameObject.SetActive(false);
            miniGame1Logic.enabled = true;
            BGMainMenu.GetChild(14).gameObject.SetActive(true);
            fish.transform.localPosition = new Vector3(8.22f, -3.093f, 0f);
            yesQuitMiniGame.GetComponent<YesQuit>().catSlot = catNumber;
            okSellMiniGame.GetComponent<OkSellButton>().catSlot = catNumber;
            var fishCapture = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray();
            // Difficulty is fixed at 3 here. sell depends only on the fish's digit being nonzero,
            // with no level comparison.
            okSellMiniGame.GetComponent<OkSellButton>().difficulty = 3;
            if (fishCapture[EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber)] != '0') {
                okSellMiniGame.GetComponent<OkSellButton>().sell = true;
            }
            for (int i = 0; i < 3; i++) {
                if (i + 1 != catNumber) {
                    BGMainMenu.GetChild(15).GetChild(i).gameObject.SetActive(false);
                    BGMainMenu.GetChild(15).GetChild(i + 3).gameObject.SetActive(false);
                } else {
                    BGMainMenu.GetChild(15).GetChild(i).transform.localPosition = new Vector3(-4.99f, -1.505f, 0f);
                    BGMainMenu.GetChild(15).GetChild(i).GetChild(0).localPosition = new Vector3(.02f, -.25f, 0f);
                }
            }       
            for (int i = 0; i < miniGameInterface.transform.GetChild(1).childCount; i++) {
                if (i < miniGame1Logic.lineHealth) {
                    if (miniGame1Logic.lineHealth % 2 == 0) {
                        if (i < miniGame1Logic.lineHealth / 2) {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(-.395f - (miniGame1Logic.lineHealth / 2 - 1) * .79f + .79f * i, -4.459f, 0f);
                        } else {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(.395f + (i - miniGame1Logic.lineHealth / 2) * .79f, -4.459f, 0f);
                        }
                    } else {
                        if (i < miniGame1Logic.lineHealth / 2) {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(-miniGame1Logic.lineHealth / 2 * .79f + .79f * i, -4.459f, 0f);
                        } else {
                            miniGameInterface.transform.GetChild(1).GetChild(i).localPosition = new Vector3(.79f * (i - miniGame1Logic.lineHealth / 2), -4.459f, 0f);
                        }
                    }
                    miniGameInterface.transform.GetChild(1).GetChild(i).gameObject.SetActive(true);
                }
                else {
                    miniGameInterface.transform.GetChild(1).GetChild(i).gameObject.SetActive(false);
                }
            }
            // With music on, the music loop is stopped and not restarted on this path.
            if (PlayerPrefs.GetInt("music") == 1) {
                GameLogic.Instance.StopCoroutine(GameLogic.Instance.musicLoop);
            }
            mainMenu.SetActive(false);
            miniGameInterface.SetActive(true);
            fadeBlack.SetBool("Fade", false);
        }
    }

    /// <summary>
    /// Shows the garbage result after a caught tap with PossibleCaptureFish -1. One random index
    /// chooses the banner sprite, the GarbageName and GarbageDescription text keys, and the sprite
    /// placed in the puppet's hand, so all of them refer to the same item. The item appears after
    /// 0.41667 s, the banner opens 1.5833 s later (2 s in total), and 0.3 s after that the banner's
    /// first child becomes tappable.
    /// </summary>
    IEnumerator ActivateGarbageBanner() {
        foreach (Collider2D c in mainMenu.transform.GetComponentsInChildren<Collider2D>()) {
            c.enabled = false;
        }
        int random = 0;
        sellGarbageButton.GetComponent<SellGarbageButton>().catSlot = catNumber;
        random = UnityEngine.Random.Range(0, garbageImage.Length);
        // Language value 5 uses a smaller title font size (0.43 instead of 0.63).
        if (PlayerPrefs.GetInt("language") == 5) {
            garbageBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.43f;
        } else {
            garbageBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
        }
        garbageBanner.transform.GetChild(3).GetComponent<SpriteRenderer>().sprite = garbageImage[random];
        garbageBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("GarbageName" + random);
        garbageBanner.transform.GetChild(6).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("GarbageDescription" + random);
        catPuppet.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Win");
        catPuppet.transform.GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 0);
        catPuppet.transform.GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", false);
        // The fish object is hidden because the catch is garbage; the item is shown in the cat's
        // hand instead.
        fish.SetActive(false);
        fish.transform.GetChild(2).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.41667f);
        Camera.main.GetComponents<AudioSource>()[5].Stop();
        catPuppet.transform.GetChild(0).GetChild(9).GetChild(4).gameObject.SetActive(true);
        catPuppet.transform.GetChild(0).GetChild(9).GetChild(4).GetComponent<SpriteRenderer>().sprite = garbageImage[random];
        yield return new WaitForSeconds(1.5833f);
        garbageBanner.transform.parent.gameObject.SetActive(true);
        fadeGarbage.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0);
        garbageBanner.GetComponent<Animator>().SetBool("Grow", true);
        // The renderer on the store button's child 2 is hidden while the garbage banner is up.
        storeButton.transform.GetChild(2).GetComponent<SpriteRenderer>().enabled = false;
        yield return new WaitForSeconds(0.3f);
        garbageBanner.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
        // The arrow is switched back to its pointing setup, with the arrow sprite and the outer
        // animator running.
        arrowPuppet.GetComponent<Animator>().enabled = true;
        arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = false;
        arrowPuppet.transform.GetChild(0).localScale = Vector3.one;
        arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = arrowSprite;
    }

    /// <summary>
    /// Switches to the treasure minigame after a caught tap with PossibleCaptureFish -4. It stops
    /// every slot's invokes and three camera audio sources, enables reverb and low-pass filters on
    /// the camera child, and fades to black. After 1 s it swaps the main background for the
    /// aquarium, passes slot and line life to the treasure logic and player, lays out the life
    /// pips, sets up the quit and sell buttons, and deactivates all three slots and their parent.
    /// </summary>
    IEnumerator ChooseMiniGame3() {
        for (int i = 0; i < 3; i++) {
            base.transform.parent.parent.GetChild(i).GetChild(0).GetComponent<CatsButton>().CancelInvoke();
        }
        foreach (Collider2D c in mainMenu.GetComponentsInChildren<Collider2D>()) {
            c.enabled = false;
        }
        Camera.main.GetComponents<AudioSource>()[0].Stop();
        Camera.main.GetComponents<AudioSource>()[1].Stop();
        Camera.main.GetComponents<AudioSource>()[5].Stop();
        GetComponent<AudioFromAnim>().PlayAudioSFX(1);
        Camera.main.transform.GetChild(0).GetComponent<AudioReverbFilter>().enabled = true;
        Camera.main.transform.GetChild(0).GetComponent<AudioLowPassFilter>().enabled = true;
        fadeBlack.SetBool("Fade", true);
        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < 3; i++) {
            if (i + 1 != catNumber) {
                BGMainMenu.GetChild(15).GetChild(i).gameObject.SetActive(false);
                BGMainMenu.GetChild(15).GetChild(i + 3).gameObject.SetActive(false);
            }
        }
        catPuppet.transform.GetChild(0).GetComponent<MissedTapCat>().treasureGame = true;
        // Sorting order 48 puts the hand item above the aquarium scene; the line's bait is moved
        // onto a nested puppet child.
        catPuppet.transform.GetChild(0).GetChild(9).GetChild(4).GetComponent<SpriteRenderer>().sortingOrder = 48;
        fish.transform.GetChild(2).gameObject.SetActive(false);
        fish.gameObject.SetActive(false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(4);
        catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = catPuppet.transform.GetChild(0).GetChild(9).GetChild(2).GetChild(0).GetChild(5);
        bGMainMenu.gameObject.SetActive(false);
        bGAquarium.gameObject.SetActive(true);
        treasureLogic.catSlot = catNumber;
        treasureLogic.maxLineLife = lineSelectedButton[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catNumber) - 1].maxLifeLine;
        treasurePlayer.GetComponent<TreasurePlayer>().maxLineLife = lineSelectedButton[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catNumber) - 1].maxLifeLine;
        treasurePlayer.GetComponent<TreasurePlayer>().catSlot = catNumber;
        miniGame3Logic.gameObject.SetActive(true);
        aquariumFishesParent.gameObject.SetActive(false);
        miniGame3Components.gameObject.SetActive(true);
        // While MagnetTutorial is 2 or less, exactly three pips are shown at -0.79, 0 and 0.79,
        // whatever line is selected. After that, the pip count follows the selected line's
        // maxLifeLine, centered the same way as in ChooseMiniGame.
        if (EncryptedPlayerPrefs.GetInt("MagnetTutorial") <= 2) {
            for (int i = 0; i < miniGame3Logic.transform.GetChild(4).childCount; i++) {
                if (i <= 2) {
                    miniGame3Logic.transform.GetChild(4).GetChild(i).gameObject.SetActive(true);
                } else {
                    miniGame3Logic.transform.GetChild(4).GetChild(i).gameObject.SetActive(false);
                }
            }
            miniGame3Logic.transform.GetChild(4).GetChild(0).localPosition = new Vector3(-.79f, -4.459f, 0f);
            miniGame3Logic.transform.GetChild(4).GetChild(1).localPosition = new Vector3(0f, -4.459f, 0f);
            miniGame3Logic.transform.GetChild(4).GetChild(2).localPosition = new Vector3(.79f, -4.459f, 0f);
        } else {
            var lifeLine = lineSelectedButton[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catNumber) - 1].maxLifeLine;
            for (int i = 0; i < miniGame3Logic.transform.GetChild(4).childCount; i++) {
                if (i < lifeLine) {
                    if (lifeLine % 2 == 0) {
                        if (i < lifeLine / 2) {
                            miniGame3Logic.transform.GetChild(4).GetChild(i).localPosition = new Vector3(-.395f - (lifeLine / 2 - 1) * .79f + .79f * i, -4.459f, 0f);
                        } else {
                            miniGame3Logic.transform.GetChild(4).GetChild(i).localPosition = new Vector3(.395f + (i - lifeLine / 2) * .79f, -4.459f, 0f);
                        }
                    } else {
                        if (i < lifeLine / 2) {
                            miniGame3Logic.transform.GetChild(4).GetChild(i).localPosition = new Vector3(-lifeLine / 2 * .79f + .79f * i, -4.459f, 0f);
                        } else {
                            miniGame3Logic.transform.GetChild(4).GetChild(i).localPosition = new Vector3(.79f * (i - lifeLine / 2), -4.459f, 0f);
                        }
                    }
                    miniGame3Logic.transform.GetChild(4).GetChild(i).gameObject.SetActive(true);
                } else {
                    miniGame3Logic.transform.GetChild(4).GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        // Each pip's Fade bool is set, including on pips hidden above.
        for (int i = 0; i < miniGame3Logic.transform.GetChild(4).childCount; i++) {
            miniGame3Logic.transform.GetChild(4).GetChild(i).GetComponent<Animator>().SetBool("Fade", true);
        }
        miniGame3Logic.transform.GetChild(3).GetChild(3).GetComponent<YesQuit>().catSlot = catNumber;
        okSellMiniGame.GetComponent<OkSellButton>().catSlot = catNumber;
        // A treasure index of 0 or more takes its difficulty from that treasure's rareness; a
        // negative one falls back to the fish level.
        if (EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catNumber) >= 0) {
            okSellMiniGame.GetComponent<OkSellButton>().difficulty = GameLogic.Instance.treasures[EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catNumber)].rareness;
        } else {
            okSellMiniGame.GetComponent<OkSellButton>().difficulty = EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catNumber);
        }
        okSellMiniGame.GetComponent<OkSellButton>().fishId = EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber);
        // sell is always set for treasures, and the treasure index is passed along with the fish
        // id.
        okSellMiniGame.GetComponent<OkSellButton>().sell = true;
        okSellMiniGame.GetComponent<OkSellButton>().treasureId = EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catNumber);
        // Deactivating the slots runs OnDisable on each CatsButton, which removes the touch
        // handlers. The tapped slot is in phase 3, so it reschedules nothing; any other slot still
        // idle in phase 2 replaces its notification at that moment.
        base.transform.parent.parent.GetChild(0).gameObject.SetActive(false);
        base.transform.parent.parent.GetChild(1).gameObject.SetActive(false);
        base.transform.parent.parent.GetChild(2).gameObject.SetActive(false);
        base.transform.parent.parent.gameObject.SetActive(false);
        fadeBlack.SetBool("Fade", false);
    }

    /// <summary>
    /// Responds only when EasyTouch picked this GameObject with finger index 0. In phase 0 it stops
    /// the parent animator and shrinks parent children 1 and 2 by 10% as press feedback. In phases
    /// 1 and 3 it fires the cat's Touched trigger. Taps in phase 2 get no reaction.
    /// </summary>
    private void On_TouchStart(Gesture gesture) {
        if (gesture.pickObject == gameObject && gesture.fingerIndex == 0) {
            if (phase == 0) {
                transform.parent.GetComponent<Animator>().enabled = false;
                transform.parent.GetChild(1).localScale = transform.parent.GetChild(1).localScale * 0.9f;
                transform.parent.GetChild(2).localScale = transform.parent.GetChild(2).localScale * 0.9f;
            }
            if (phase == 1 || phase == 3) {
                catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetTrigger("Touched");
            }
        }
    }

    /// <summary>
    /// Acts when the first finger is released over this object, and chooses by phase. Phase 0
    /// restores the pressed visuals and opens the spot banner; phase 1 opens the gear banner with
    /// the hook on the puppet; phase 2 does nothing; phase 3 collects the catch. In phase 3,
    /// PossibleCaptureFish -1 means garbage, -4 means treasure, and any other value starts the fish
    /// minigame.
    /// </summary>
    private void On_TouchUp(Gesture gesture) {
        if (gesture.pickObject == gameObject && gesture.fingerIndex == 0) {
            if (phase == 0) {
                // The children are restored to originalSize, which is this object's scale from
                // Awake, not their own scale before the press. The parent animator is re-enabled
                // so the locked-slot animation resumes.
                transform.parent.GetChild(1).localScale = originalSize;
                transform.parent.GetChild(2).localScale = originalSize;
                transform.parent.GetComponent<Animator>().enabled = true;
                this.StartCoroutine(ActivateSpotBanner());
            } else if (phase == 1) {
                transform.localScale = originalSize;
                catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = catPuppet.transform.GetChild(0).GetChild(9).GetChild(3);
                this.StartCoroutine(ActivateGearBanner());
            } else if (phase == 2) {
            } else if (phase == 3) {
                // Animator speed goes back to 1 in case catnip doubled it, and the parent's last
                // child is hidden.
                catPuppet.transform.GetChild(0).GetComponent<Animator>().speed = 1f;
                transform.parent.GetChild(transform.parent.childCount - 1).gameObject.SetActive(false);
                if (EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber) == -1) { // Garbage
                    this.StartCoroutine(ActivateGarbageBanner());
                } else if (EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catNumber) == -4) { // Treasure 
                    // Colliders on all three slots are switched off before the treasure game
                    // starts, so a second tap cannot start another transition. The cat's
                    // MissedTapCat coroutines are stopped as well.
                    for (int i = 0; i < 3; i++) {
                        base.transform.parent.parent.GetChild(i).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
                    }
                    catPuppet.transform.GetChild(0).GetComponent<MissedTapCat>().StopAllCoroutines();
                    this.StartCoroutine(ChooseMiniGame3());
                }
                else { // Fish and Big capture
                    for (int i = 0; i < 3; i++) {
                        base.transform.parent.parent.GetChild(i).GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
                    }
                    // Outside tutorial step 9, the Grow bool on the puppet's second child is
                    // cleared before the minigame.
                    if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9) {
                        catPuppet.transform.GetChild(1).GetComponent<Animator>().SetBool("Grow", false);
                    }
                    catPuppet.transform.GetChild(0).GetComponent<MissedTapCat>().StopAllCoroutines();
                    this.StartCoroutine(ChooseMiniGame());
                }
            }
        }
    }

    /// <summary>
    /// Does nothing in the macOS editor. On resume it rebuilds the slot from the stored IdleTime: a
    /// passed end shows the caught state as in ActivateIdle, and otherwise timeLeft is recomputed
    /// from the clock and CountDown restarts at once, so time spent in the background counts. On
    /// pause during idle, the notification is replaced with one set to the current timeLeft.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus) {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            if (pauseStatus == false) {
                if (EncryptedPlayerPrefs.HasKey("IdleTime" + catNumber)) {
                    endTime = DateTime.Parse(EncryptedPlayerPrefs.GetString("IdleTime" + catNumber), CultureInfo.InvariantCulture);
                    actualTime = DateTime.Now;
                    if (actualTime >= endTime) { // Termina Idle y le cae la recompensa
                        phase = 3;
                        fish.gameObject.SetActive(true);
                        StopCoroutine("ActivateCatnip");
                        fish.transform.GetChild(2).gameObject.SetActive(true);
                        fish.transform.GetChild(4).gameObject.SetActive(false);
                        catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).gameObject.SetActive(false);
                        fish.GetComponent<Animator>().SetBool("Pulling", true);
                        catPuppet.transform.GetChild(0).GetChild(9).GetChild(5).GetComponent<SpriteRenderer>().sprite = null;
                        fish.transform.GetChild(4).GetComponent<SpriteRenderer>().sprite = null;
                        catPuppet.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().bait = fish.transform.GetChild(2);
                        fish.GetComponent<Animator>().Play("IdleFish", 0, UnityEngine.Random.Range(0f, 1f));
                        GetComponent<AudioFromAnim>().PlayAudioLoop(2, 0.3f); //Increase pitch of pull the line
                        Camera.main.GetComponents<AudioSource>()[5].pitch = 1.5f;
                        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
                            arrowPuppet.SetActive(true);
                            arrowPuppet.GetComponent<Animator>().enabled = false;
                            arrowPuppet.transform.GetChild(0).GetComponent<Animator>().enabled = true;
                            arrowPuppet.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = warningSprite;
                        }
                        catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Caught", true);
                        float randomPlace = UnityEngine.Random.Range(0f, 1f);
                        catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatCatch", 0, randomPlace);
                        catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatEyesCatch", 1, randomPlace);
                    }
                    else {
                        phase = 2;
                        // Recomputed from the real clock, so an end 90.7 s away gives timeLeft 90
                        // after truncation, whatever the countdown showed before the pause.
                        timeLeft = (int)(endTime - actualTime).TotalSeconds;
                        // The CountDown schedule is restarted from scratch, at 0.5 s under catnip
                        // or 1 s otherwise, with the first tick at once.
                        CancelInvoke("CountDown");
                        if (catnipEffect.effect) {
                            InvokeRepeating("CountDown", 0f, 0.5f);
                        }
                        else {
                            InvokeRepeating("CountDown", 0f, 1f);
                        }
                        catSlot.transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped", true);
                    }
                }
            } else {
                // The old notification was set for the time left at cast. Replacing it with one
                // set to the current timeLeft keeps the alert in line with catnip and forced
                // seconds.
                if (phase == 2) {
                    CancelLocalNotification();
                    var cancel = CreateNotification("Notif", timeLeft);
                    var eventId = NPBinding.NotificationService.ScheduleLocalNotification(cancel);
                    EncryptedPlayerPrefs.SetString("notif" + catNumber, eventId);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing in the macOS editor. On quit during idle, the notification is replaced the same
    /// way as on pause, so the alert uses the latest timeLeft.
    /// </summary>
    private void OnApplicationQuit() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            if (phase == 2) {
                CancelLocalNotification();
                var cancel = CreateNotification("Notif", timeLeft);
                var eventId = NPBinding.NotificationService.ScheduleLocalNotification(cancel);
                EncryptedPlayerPrefs.SetString("notif" + catNumber, eventId);
            }
        }
    }

    /// <summary>
    /// Removes the handlers again. OnDisable normally has done so already, and removing a handler
    /// that is not subscribed has no effect on a C# event.
    /// </summary>
    private void OnDestroy() {
        EasyTouch.On_TouchStart -= On_TouchStart;
        EasyTouch.On_TouchUp -= On_TouchUp;
    }
}
