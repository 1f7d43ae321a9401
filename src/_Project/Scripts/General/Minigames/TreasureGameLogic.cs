/*
 * Runs a timed minigame for one cat slot, in which a pooled set of barriers is laid out and the
 * player must get through it. OnEnable reads the slot's stored prize to choose the carried sprite,
 * its collider and the difficulty level. It then lays out either a fixed tutorial course or level
 * + 5 randomly chosen barriers stacked downward, and stretches the aquarium background so it
 * reaches below the last barrier. MiniGameComponents then shows Ready and Go and enables the
 * player; outside the tutorial it also starts a once-per-second CountDown that starts LoseGame at
 * zero. LoseGame and WinGame both clear the slot's EncryptedPlayerPrefs keys and notification and
 * call ResetBarrierComponents to undo the layout. LoseGame then returns to the main menu, while
 * WinGame records the prize, fills the capture banner, places menu items for the screen aspect and
 * ends on minigame1Interface.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TreasureGameLogic : MonoBehaviour {
	[HideInInspector]
	public bool win;
    /// <summary>
    /// Difficulty tier for this run: the treasure's rareness, or the stored PossibleLevelFish value
    /// for money and jewel jars. It sets the obstacle count (level + 5), the animation speed range,
    /// the timer start and how many banner stars light up on a win.
    /// </summary>
    public int level;
    /// <summary>
    /// 1-based slot number. It is appended to every per-slot EncryptedPlayerPrefs key, and it is
    /// reduced by one to index cats, fishes and the cat children under bgMainMenu child 15.
    /// </summary>
    public int catSlot;
    /// <summary>
    /// Number of line-life indicators under child 4; the stored life of the selected line is
    /// subtracted from it to decide how many indicators turn grey.
    /// </summary>
    public int maxLineLife;
    private int speed = 10;
    private int rand;
    private float[] position;
    /// <summary>
    /// Its parent is shaken by CameraVibrate; WinGame zeroes the camera's local position and sets
    /// its orthographic size per screen aspect.
    /// </summary>
    public Camera bgCamera;
    public GameObject minigame3Components;
    public GameObject pauseButton;
    public GameObject redBarriers;
    public GameObject crossBarrier;
    public GameObject purpleBarrier;
    public GameObject mainMenu;
    public GameObject aquarium;
    public GameObject minigame1Interface;
    public GameObject treasureCaptureBanner;
    /// <summary>
    /// Carries the prize sprite at child 0/0 and the line at child 1; its camBotLimit is set to
    /// follow the stretched background.
    /// </summary>
    public TreasurePlayer player;
    public OkSellButton okButtonBanner;
    public EasyFontTextMesh adviceText;
    public Transform bgMainMenu;
    public Transform bgAquarium;
    /// <summary>
    /// Setting Fade to true covers the screen; both end paths set it back to false after the scene
    /// objects have been swapped.
    /// </summary>
    public Animator fadeBlack;
    public Sprite treasureImage;
    private float rotation;
    public Sprite moneyJar;
    public Sprite jewelJar;
    private float scaleAdd;
    private float startPosition;
    /// <summary>
    /// Local y of the most recent obstacle. It restarts at -11 on each enable and only decreases,
    /// because every obstacle after the first is placed below the previous one.
    /// </summary>
    private float lastObstaclePosition;
    /// <summary>
    /// Holds 1 right after a cross barrier is placed and 0 otherwise; it multiplies spaceCross, so
    /// only the obstacle that follows a cross gets the extra gap.
    /// </summary>
    private int cross;
    /// <summary>
    /// Base gap added between consecutive obstacles in the random layout.
    /// </summary>
    public float spaceBetween;
    public float spaceCross;
    /// <summary>
    /// Margin below the last obstacle, used both in the test for stretching the floor and in how
    /// far it stretches.
    /// </summary>
    public float bottomSpace;
    /// <summary>
    /// Height subtracted from lastObstaclePosition to find the bottom of the course. Only cross and
    /// purple placements set it, so a red row keeps whatever value was there before.
    /// </summary>
    private float lastObstacleHeight;
    /// <summary>
    /// Indexed by catSlot - 1; LoseGame hides the slot's cat child and fish.
    /// </summary>
    public GameObject[] cats;
    public GameObject[] fishes;
    /// <summary>
    /// Seconds left, shown on child 6: 60 at level 0 and 50 otherwise.
    /// </summary>
    private int timer;

    /// <summary>
    /// Runs on every activation, so each field it sets is recomputed for every run. The order
    /// matters: the prize and level are chosen first because level drives the timer and the
    /// obstacle generation. The obstacle pass must then finish before the background step reads
    /// lastObstaclePosition and lastObstacleHeight.
    /// </summary>
    void OnEnable() {
        win = false;
        startPosition = bgAquarium.GetChild(4).localPosition.y;
		// Restarts the course at -11 so positions from an earlier run do not carry over; the first
		// random obstacle is placed exactly here, with no gap.
		lastObstaclePosition = -11;
		scaleAdd = 0;
        // Puts the first clip of this object's AudioFromAnim on the main camera's first-child
        // AudioSource; it is not played here.
        Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[0];
        // PossibleTreasure for this slot picks the prize. Any value other than -1 and -2 is used
        // as an index into GameLogic.Instance.treasures, -1 means a money jar, and the final else
        // is reached only for -2, a jewel jar.
        if(EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catSlot) != -1 && EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catSlot) != -2) { //TREASURE
            // The sprite, its local pose and the capsule collider shape all come from the same
            // treasure entry, so the hit area matches the drawn item; level comes from that
            // entry's rareness.
            treasureImage = GameLogic.Instance.treasures[EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catSlot)].img;
            player.transform.GetChild(0).GetChild(0).localPosition = GameLogic.Instance.treasures[EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catSlot)].imgPos;
            player.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0, 0, GameLogic.Instance.treasures[EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catSlot)].rotation);
            player.transform.GetChild(0).GetComponent<CapsuleCollider2D>().offset = GameLogic.Instance.treasures[EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catSlot)].offset;
            player.transform.GetChild(0).GetComponent<CapsuleCollider2D>().size = GameLogic.Instance.treasures[EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catSlot)].size;
            player.transform.GetChild(0).GetComponent<CapsuleCollider2D>().direction = GameLogic.Instance.treasures[EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catSlot)].direction;
            level = GameLogic.Instance.treasures[EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catSlot)].rareness;
        }
        else if(EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catSlot) == -1) { //MONEY
            treasureImage = moneyJar;
            // Both jars share one fixed pose: the sprite is lowered by 0.45, and the collider is a
            // 1 x 1 vertical capsule offset by the same 0.45, so it stays centred on the sprite.
            player.transform.GetChild(0).GetChild(0).localPosition = new Vector3(0, -0.45f, 0);
            player.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
            player.transform.GetChild(0).GetComponent<CapsuleCollider2D>().offset = new Vector2(0, -0.45f);
            player.transform.GetChild(0).GetComponent<CapsuleCollider2D>().size = new Vector2(1, 1);
            player.transform.GetChild(0).GetComponent<CapsuleCollider2D>().direction = CapsuleDirection2D.Vertical;
            // Jar difficulty is not tied to an item entry, so it is read from the slot's
            // PossibleLevelFish value.
            level = EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catSlot);
        }
        else { //JEWELS
            treasureImage = jewelJar;
            player.transform.GetChild(0).GetChild(0).localPosition = new Vector3(0, -0.45f, 0);
            player.transform.GetChild(0).GetChild(0).localRotation = Quaternion.Euler(0, 0, 0);
            player.transform.GetChild(0).GetComponent<CapsuleCollider2D>().offset = new Vector2(0, -0.45f);
            player.transform.GetChild(0).GetComponent<CapsuleCollider2D>().size = new Vector2(1, 1);
            player.transform.GetChild(0).GetComponent<CapsuleCollider2D>().direction = CapsuleDirection2D.Vertical;
            level = EncryptedPlayerPrefs.GetInt("PossibleLevelFish" + catSlot);
        }
        // Level 0 gets 60 seconds; every other level, level 1 included, gets 50.
        if (level == 0) {
            timer = 60;
        }
        else if (level == 1) {
            timer = 50;
        }
        else {
            timer = 50;
        }
        // Child 6 is the timer label; it shows the starting value before CountDown first runs.
        transform.GetChild(6).GetComponent<EasyFontTextMesh>().Text = timer.ToString();
		player.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = treasureImage;
		// Turns off every CircleCollider2D under the minigame components; MiniGameComponents turns
		// the pause button's collider back on when the countdown starts.
		foreach (CircleCollider2D component in minigame3Components.transform.GetComponentsInChildren<CircleCollider2D>()) {
			component.enabled = false;
		}
		// Hides the first four members of each barrier pool so the placement loops below, which
		// look for the first inactive member, start from an empty pool. Each pool must have at
		// least four children.
		for(int i=0; i<4; i++) {
			redBarriers.transform.GetChild(i).gameObject.SetActive(false);
			crossBarrier.transform.GetChild(i).gameObject.SetActive(false);
			purpleBarrier.transform.GetChild(i).gameObject.SetActive(false);
		}
		// A MagnetTutorial value of 2 or less means a tutorial run: a fixed, slower course of
		// three obstacles with no random placement. WinGame raises the value to 3.
		if(EncryptedPlayerPrefs.GetInt("MagnetTutorial") <= 2) {
			// The loop runs each of its three branches once, in order, so it acts as three
			// consecutive blocks: a purple barrier at -32.03, then red rows at -20.24 and -9.78.
			for(int i=0; i<3; i++) {
				if(i==0) {
                    // The factor 0.7 slows this barrier's movement controller and every animator
                    // on it, including the nested ones under its first two children.
                    purpleBarrier.transform.GetChild(0).GetComponent<Barrier3Controller>().speed = 0.7f;
                    purpleBarrier.transform.GetChild(0).GetComponent<Animator>().speed = 0.7f;
                    for(int j=0; j<purpleBarrier.transform.GetChild(0).GetChild(0).childCount; j++) {
                        purpleBarrier.transform.GetChild(0).GetChild(0).GetChild(j).GetChild(0).GetComponent<Animator>().speed = 0.7f;
                    }
                    for(int j=0; j<purpleBarrier.transform.GetChild(0).GetChild(1).childCount; j++) {
                        purpleBarrier.transform.GetChild(0).GetChild(1).GetChild(j).GetChild(0).GetComponent<Animator>().speed = 0.7f;
                    }
                    // Positioned only if it is inactive, which the reset loop above guarantees for
                    // child 0.
                    if(!purpleBarrier.transform.GetChild(0).gameObject.activeSelf) {
                        purpleBarrier.transform.GetChild(0).gameObject.SetActive(true);
                        purpleBarrier.transform.GetChild(0).localPosition = new Vector3(0, -32.03f, 0);
                    } 
                }
                else if(i==1) {
                    for(int j=0; j<redBarriers.transform.GetChild(0).childCount; j++) {
                        redBarriers.transform.GetChild(0).GetChild(j).GetComponent<Animator>().speed = 0.7f;
                    }
                    redBarriers.transform.GetChild(0).gameObject.SetActive(true);
                    redBarriers.transform.GetChild(0).localPosition = new Vector3(0, -20.24f, 0);
                    for(int j=0; j<redBarriers.transform.GetChild(0).childCount; j++) {
                        redBarriers.transform.GetChild(0).GetChild(j).GetComponent<Barrier1Controller>().typeBarrier = 0.1f;
                        // Only children 0, 2, 4, 6 and 8 of the row stay visible, and every child
                        // receives typeBarrier 0.1. This is the same pattern as the third random
                        // red layout.
                        if(j!=0 && j!=2 && j!=4 && j!=6 && j!=8) {
                            redBarriers.transform.GetChild(0).GetChild(j).gameObject.SetActive(false);
                        }
                    }
                }
                else if(i==2) {
                    for(int j=0; j<redBarriers.transform.GetChild(1).childCount; j++) {
                        redBarriers.transform.GetChild(1).GetChild(j).GetComponent<Animator>().speed = 0.7f;
                    }
                    redBarriers.transform.GetChild(1).gameObject.SetActive(true);
                    redBarriers.transform.GetChild(1).localPosition = new Vector3(0, -9.78f, 0);
                    for(int j=0; j<redBarriers.transform.GetChild(1).childCount; j++) {
                        redBarriers.transform.GetChild(1).GetChild(j).GetComponent<Barrier1Controller>().typeBarrier = 0.1f;
                        if(j!=0 && j!=2 && j!=4 && j!=6 && j!=8) {
                            redBarriers.transform.GetChild(1).GetChild(j).gameObject.SetActive(false);
                        }
                    }
                }
            }
            // Shows the sand (child 22); the background step below may also turn it on when the
            // course reaches deep enough.
            bgAquarium.GetChild(22).gameObject.SetActive(true);
        }
        else {
            // Obstacle kinds that can still be chosen. A kind is removed after its fourth use, so
            // no kind appears more than four times in one run.
            List<int> randomObstacle = new List<int>();
            randomObstacle.Add(0); //RED (CIRCLES)
            randomObstacle.Add(1); //CROSS
            randomObstacle.Add(2); //PURPLE

            int freq0 = 0;
            int freq1 = 0;
            int freq2 = 0;
            // Places level + 5 obstacles, each below the previous one: for example five at level 0
            // and seven at level 2.
            for(int j=0; j<level+5; j++) {
                // Picks uniformly among the kinds still left in randomObstacle.
                rand = randomObstacle[Random.Range(0, randomObstacle.Count)];
                // Animation speed factor for this obstacle: exactly 1 at level 0, and between 1
                // and 1.32 (1 + 2 × 0.16) at level 2.
                float velRand = Random.Range(1f, 1f + (level * 0.16f));
                if (rand == 0) { //RED (CIRCLES)
                    // A red row moves the position before a free row is looked up. The step is
                    // spaceBetween, plus spaceCross if the previous obstacle was a cross, plus
                    // 1.287. For example, with spaceBetween 3 and spaceCross 2 after a cross, -11
                    // becomes -11 - (3 + 2 + 1.287) = -17.287.
                    if(j != 0) {
                        lastObstaclePosition -= spaceBetween + (spaceCross*cross) + 1.287f;
                    }
                    // With int arguments Random.Range excludes the maximum, so this picks layout
                    // 1, 2 or 3.
                    rand = Random.Range(1, 4);
                    if(rand == 1) {
                        // Uses the first inactive red row. If every row is active, nothing is
                        // placed for this step, although the position has already moved.
                        for(int i=0; i<redBarriers.transform.childCount; i++) {
                            if(!redBarriers.transform.GetChild(i).gameObject.activeSelf) {
                                for(int k=0; k<redBarriers.transform.GetChild(i).childCount; k++) {
                                    redBarriers.transform.GetChild(i).GetChild(k).GetComponent<Animator>().speed = velRand;
                                }
                                redBarriers.transform.GetChild(i).gameObject.SetActive(true);
                                redBarriers.transform.GetChild(i).localPosition = new Vector3(0, lastObstaclePosition, 0);
                                for(int k=0; k<redBarriers.transform.GetChild(i).childCount; k++) {
                                    // Layout 1 keeps children 3, 7, 8 and 9 visible; every child,
                                    // hidden or not, gets typeBarrier 0.125.
                                    redBarriers.transform.GetChild(i).GetChild(k).GetComponent<Barrier1Controller>().typeBarrier = 0.125f;
                                    if(k!=3 && k!=7 && k!=8 && k!=9) {
                                        redBarriers.transform.GetChild(i).GetChild(k).gameObject.SetActive(false);
                                    }
                                }
                                break;
                            }
                        }
                    }
                    else if(rand == 2) {
                        for(int i=0; i<redBarriers.transform.childCount; i++) {
                            if(!redBarriers.transform.GetChild(i).gameObject.activeSelf) {
                                for(int k=0; k<redBarriers.transform.GetChild(i).childCount; k++) {
                                    redBarriers.transform.GetChild(i).GetChild(k).GetComponent<Animator>().speed = velRand;
                                }
                                redBarriers.transform.GetChild(i).gameObject.SetActive(true);
                                redBarriers.transform.GetChild(i).localPosition = new Vector3(0, lastObstaclePosition, 0);
                                for(int k=0; k<redBarriers.transform.GetChild(i).childCount; k++) {
                                    // Layout 2 keeps children 2, 5, 8 and 9 visible and uses
                                    // typeBarrier 0.11111111.
                                    redBarriers.transform.GetChild(i).GetChild(k).GetComponent<Barrier1Controller>().typeBarrier = 0.11111111f;
                                    if(k!=2 && k!=5 && k!=8 && k!=9) {
                                        redBarriers.transform.GetChild(i).GetChild(k).gameObject.SetActive(false);
                                    }
                                }
                                break;
                            }
                        }
                    }
                    else {
                        for(int i=0; i<redBarriers.transform.childCount; i++) {
                            if(!redBarriers.transform.GetChild(i).gameObject.activeSelf) {
                                for(int k=0; k<redBarriers.transform.GetChild(i).childCount; k++) {
                                    redBarriers.transform.GetChild(i).GetChild(k).GetComponent<Animator>().speed = velRand;
                                }
                                redBarriers.transform.GetChild(i).gameObject.SetActive(true);
                                redBarriers.transform.GetChild(i).localPosition = new Vector3(0, lastObstaclePosition, 0);
                                for(int k=0; k<redBarriers.transform.GetChild(i).childCount; k++) {
                                    // Layout 3 keeps the even children 0 to 8 visible and uses
                                    // typeBarrier 0.1.
                                    redBarriers.transform.GetChild(i).GetChild(k).GetComponent<Barrier1Controller>().typeBarrier = 0.1f;
                                    if(k!=0 && k!=2 && k!=4 && k!=6 && k!=8) {
                                        redBarriers.transform.GetChild(i).GetChild(k).gameObject.SetActive(false);
                                    }
                                }
                                break;
                            }
                        }
                    }

                    // After its fourth use, red is dropped from the list of kinds that can be
                    // chosen.
                    freq0++;
                    if(freq0 >= 4) {
                        randomObstacle.Remove(0);
                    }
                    // A red row clears the extra-gap flag for the next obstacle.
                    cross = 0;
                }
                else if (rand == 1) { //CROSS
                    // A cross takes the first inactive pool member, and the position moves only
                    // when such a member is found.
                    for(int i=0; i<crossBarrier.transform.childCount; i++) {
                        if(!crossBarrier.transform.GetChild(i).gameObject.activeSelf) {
                            for(int k=0; k<crossBarrier.transform.GetChild(i).childCount; k++) {
                                crossBarrier.transform.GetChild(i).GetChild(k).GetComponent<Animator>().speed = velRand;
                            }
                            crossBarrier.transform.GetChild(i).gameObject.SetActive(true);
                            if(j != 0) {
                                // The fixed part of the step, 7 + 2.574 = 9.574, matches the
                                // height stored on the next line.
                                lastObstaclePosition -= spaceBetween + (spaceCross*cross) + 7f + 2.574f;
                            }
                            lastObstacleHeight = 9.573999f;
                            crossBarrier.transform.GetChild(i).localPosition = new Vector3(0, lastObstaclePosition, 0);
                            break;
                        }
                    }
                    freq1++;
                    if(freq1 >= 4) {
                        randomObstacle.Remove(1);
                    }
                    // Flags the next obstacle to get spaceCross as extra gap.
                    cross = 1;
                }
                else if (rand == 2) { //PURPLE
                    // Every purple member up to and including the first inactive one gets this
                    // obstacle's speed. So purple barriers already placed are re-timed to the
                    // latest value.
                    for(int i=0; i<purpleBarrier.transform.childCount; i++) { 
                        purpleBarrier.transform.GetChild(i).GetComponent<Barrier3Controller>().speed = velRand;
                        purpleBarrier.transform.GetChild(i).GetComponent<Animator>().speed = velRand;
                        for(int k=0; k<purpleBarrier.transform.GetChild(i).GetChild(0).childCount; k++) {
                            purpleBarrier.transform.GetChild(i).GetChild(0).GetChild(k).GetChild(0).GetComponent<Animator>().speed = velRand;
                        }
                        for(int k=0; k<purpleBarrier.transform.GetChild(i).GetChild(1).childCount; k++) {
                            purpleBarrier.transform.GetChild(i).GetChild(1).GetChild(k).GetChild(0).GetComponent<Animator>().speed = velRand;
                        }
                        if(!purpleBarrier.transform.GetChild(i).gameObject.activeSelf) {
                            purpleBarrier.transform.GetChild(i).gameObject.SetActive(true);
                            if(j != 0) {
                                // The fixed step, 2.578 + 2.574 = 5.152, equals the height stored
                                // next.
                                lastObstaclePosition -= spaceBetween + (spaceCross*cross) + 2.578f + 2.574f;
                            }
                            lastObstacleHeight = 5.152f;
                            purpleBarrier.transform.GetChild(i).localPosition = new Vector3(0, lastObstaclePosition, 0);
                            break;
                        } 
                    }
                    freq2++;
                    if(freq2 >= 4) {
                        randomObstacle.Remove(2);
                    }
                     // A purple barrier also clears the extra-gap flag.
                     cross = 0;
                }
            }
        }

        // Edit the background to look fine
        if(lastObstaclePosition - lastObstacleHeight - bottomSpace < -43.241f + bottomSpace) {
            // The course bottom is lastObstaclePosition - lastObstacleHeight - bottomSpace. When
            // it falls below -43.241 + bottomSpace, the arena height grows by d = -43.241 -
            // bottom. For example, a last obstacle at -40 with height 5.152 and bottomSpace 2
            // gives a bottom of -47.152, which is below -41.241. That makes d = 3.911, so the
            // reset arena height of 11 becomes 14.911.
            bgAquarium.GetChild(4).localScale = new Vector3(bgAquarium.GetChild(4).localScale.x, bgAquarium.GetChild(4).localScale.y + ((-43.241f) - (lastObstaclePosition - lastObstacleHeight - bottomSpace)), bgAquarium.GetChild(4).localScale.z); //Arena
			// Moves the arena's centre down by half the distance between its current y and the
			// course bottom; from -43.241 with bottom -47.152 it moves to about -45.197.
			bgAquarium.GetChild(4).localPosition = new Vector3(bgAquarium.GetChild(4).localPosition.x, bgAquarium.GetChild (4).localPosition.y - ((bgAquarium.GetChild(4).localPosition.y) - (lastObstaclePosition - lastObstacleHeight - bottomSpace))/2, bgAquarium.GetChild(4).localPosition.z);
            // The corners, the bottom strip and the sand all move down by the same d so they stay
            // at the stretched floor; the corner x values are forced to ±7.67.
            bgAquarium.GetChild(9).localPosition = new Vector3(-7.67f, bgAquarium.GetChild(9).localPosition.y - ((-43.241f) - (lastObstaclePosition - lastObstacleHeight - bottomSpace)), bgAquarium.GetChild(9).localPosition.z); //L-corner
			bgAquarium.GetChild(10).localPosition = new Vector3(7.67f, bgAquarium.GetChild(10).localPosition.y - ((-43.241f) - (lastObstaclePosition - lastObstacleHeight - bottomSpace)), bgAquarium.GetChild(10).localPosition.z); //R-corner
			
			bgAquarium.GetChild(22).gameObject.SetActive(true); //Enable Sand
			bgAquarium.GetChild(21).localPosition = new Vector3 (bgAquarium.GetChild(21).localPosition.x, bgAquarium.GetChild(21).localPosition.y - ((-43.241f) - (lastObstaclePosition - lastObstacleHeight - bottomSpace)), bgAquarium.GetChild(21).localPosition.z); //Bottom
			bgAquarium.GetChild(22).localPosition = new Vector3 (bgAquarium.GetChild(22).localPosition.x, bgAquarium.GetChild(22).localPosition.y - ((-43.241f) - (lastObstaclePosition - lastObstacleHeight - bottomSpace)), bgAquarium.GetChild(22).localPosition.z); //Sand
			
			// The whole background and the player's lowest camera limit are both set to 41.8 + d,
			// for example 45.711 when d is 3.911.
			bgAquarium.transform.localPosition = new Vector3(bgAquarium.transform.localPosition.x, 41.8f + ((-43.241f) - (lastObstaclePosition - lastObstacleHeight - bottomSpace)), bgAquarium.transform.localPosition.z); //Move whole background
            player.camBotLimit = 41.8f + ((-43.241f) - (lastObstaclePosition - lastObstacleHeight - bottomSpace));
			// While the stretched arena is under a scale of 30, the child-23 decorations from
			// index 12 on stay hidden. Otherwise items 19, 20 and those decorations are spread
			// down the extension at steps of one third of d.
			if(bgAquarium.GetChild(4).localScale.y < 30) {
				for(int j=12; j<bgAquarium.GetChild(23).childCount; j++) {
					bgAquarium.GetChild(23).GetChild(j).gameObject.SetActive(false);
				}
			}
			else {
				bgAquarium.GetChild(19).gameObject.SetActive(true);
				bgAquarium.GetChild(20).gameObject.SetActive(true);
                // The arena top is its y plus half its scale. Child 19 sits one third of d below
                // that top, and child 20 sits two thirds of d below it.
                bgAquarium.GetChild(19).localPosition = new Vector3(bgAquarium.GetChild(19).localPosition.x, bgAquarium.GetChild(4).localPosition.y + (bgAquarium.GetChild(4).localScale.y/2) - ((-43.241f) - (lastObstaclePosition - lastObstacleHeight - bottomSpace)) / 3 * 1, bgAquarium.GetChild(19).localPosition.z);
				bgAquarium.GetChild(20).localPosition = new Vector3(bgAquarium.GetChild(20).localPosition.x, bgAquarium.GetChild(4).localPosition.y + (bgAquarium.GetChild(4).localScale.y/2) - ((-43.241f) - (lastObstaclePosition - lastObstacleHeight - bottomSpace)) / 3 * 2, bgAquarium.GetChild(20).localPosition.z);
				bgAquarium.GetChild(23).GetChild(10).localPosition = new Vector3(6.86f, -34.61f, 0);
				bgAquarium.GetChild(23).GetChild(11).localPosition = new Vector3(4.14f, -38.28f, 0);
				for(int j=12; j<bgAquarium.GetChild(23).childCount; j++) {
					bgAquarium.GetChild(23).GetChild(j).gameObject.SetActive(true);
					// Child j is placed (j - 11)/3 of d below the arena top, so child 12 is at one
					// third and child 13 at two thirds.
					bgAquarium.GetChild(23).GetChild(j).localPosition = new Vector3(bgAquarium.GetChild(23).GetChild(j).localPosition.x, bgAquarium.GetChild(4).localPosition.y + (bgAquarium.GetChild(4).localScale.y/2) - ((-43.241f) - (lastObstaclePosition - lastObstacleHeight - bottomSpace)) / 3 * (j-11), bgAquarium.GetChild(23).GetChild(j).localPosition.z);
				}
			}
        }
		else {
			// The course fits on the default floor, so the background and the camera limit use the
			// base 41.8 and nothing is scaled.
			bgAquarium.transform.localPosition = new Vector3(bgAquarium.transform.localPosition.x, 41.8f, bgAquarium.transform.localPosition.z);
            player.camBotLimit = 41.8f;
        }
        // Started last so the intro runs on the finished layout.
        StartCoroutine(MiniGameComponents());
	}



    /// <summary>
    /// Called once a second by InvokeRepeating from MiniGameComponents, with the first call
    /// immediate. So 60 drops to 59 at once, and the lose branch runs on the tick after the label
    /// reads 0, which is 60 seconds after the start.
    /// </summary>
    void CountDown() {
        if(timer > 0) {
            timer--;
            transform.GetChild(6).GetComponent<EasyFontTextMesh>().Text = timer.ToString();
            // From 9 down, the label's animator keeps its Timer flag set and gets a Boing trigger
            // on every tick.
            if(timer < 10) {
                transform.GetChild(6).GetComponent<Animator>().SetBool("Timer", true);
                transform.GetChild(6).GetComponent<Animator>().SetTrigger("Boing");
            }
        }
        else {
            // CancelInvoke without a name stops every pending Invoke on this behaviour, this
            // CountDown included.
            CancelInvoke();
            player.GetComponent<AudioFromAnim>().PlayAudioSFX2(3);
            // Starts BreakLine on the line every 0.02 s; LoseGame later sets the line's
            // breakingLine flag back to false.
            player.transform.GetChild(1).GetComponent<LineBehaviour>().InvokeRepeating("BreakLine", 0, 0.02f);
            player.GetComponent<AudioFromAnim>().PlayAudioSFX(2, 0.3f);
            player.transform.GetChild(0).GetComponent<Animator>().SetBool("Lose", true);
            StartCoroutine(LoseGame());
        }
    } 

    /// <summary>
    /// Intro coroutine started by OnEnable. It shows or hides the timer UI, paints the line-life
    /// indicators and shows Ready then Go. Only after that does it enable the player, and outside
    /// the tutorial it also starts the countdown and the pause button.
    /// </summary>
    IEnumerator MiniGameComponents() {
        int reduce = 0;
        // Children 0, 5 and 6 (6 is the timer label) are hidden during tutorial runs.
        if(EncryptedPlayerPrefs.GetInt("MagnetTutorial")<=2) {
            transform.GetChild(0).gameObject.SetActive(false);
            transform.GetChild(5).gameObject.SetActive(false);
            transform.GetChild(6).gameObject.SetActive(false);
        }
        else {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(5).gameObject.SetActive(true);
            transform.GetChild(6).gameObject.SetActive(true);
            // reduce is the number of lost life points: maxLineLife minus the stored life of the
            // line currently selected for this slot.
            reduce = maxLineLife - EncryptedPlayerPrefs.GetInt("Slot" + catSlot + "LineLife" + EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catSlot));
        }
        // Every indicator is first reset to the full colour, so grey marks from an earlier run do
        // not remain.
        for(int j=0; j<transform.GetChild(4).childCount; j++) {
            transform.GetChild(4).GetChild(j).GetComponent<SpriteRenderer>().color = new Color(214f/255f, 29f/255f, 107f/255f);
        }
        // Greys out reduce indicators, starting from the last one. For example, with maxLineLife 5
        // and a stored life of 3, reduce is 2, so indicators 4 and 3 turn grey. This runs only
        // when MagnetTutorial is exactly 3.
        if(EncryptedPlayerPrefs.GetInt("MagnetTutorial") == 3 && reduce != 0) {
            for(int j=maxLineLife-1; j>=0; j--) {
                if(reduce == 0) {
                    break;
                }
                transform.GetChild(4).GetChild(j).GetComponent<SpriteRenderer>().color = new Color(58f/255f, 58f/255f, 58f/255f);
                reduce--;
            }
        }
		adviceText.Text = LocalizationText.GetText ("Ready2");
		// These are scaled waits, so about 1.75 s of game time pass from Ready to the player being
		// enabled.
		yield return new WaitForSeconds(0.833f);
		adviceText.Text = LocalizationText.GetText ("Go");
		yield return new WaitForSeconds(0.9163f);
        if(EncryptedPlayerPrefs.GetInt("MagnetTutorial") == 3) {
            pauseButton.GetComponent<Animator>().SetBool("Fade", true);
            // The timer and the pause button run only after the tutorial, so tutorial runs have no
            // time limit.
            InvokeRepeating("CountDown", 0, 1);
            pauseButton.GetComponent<CircleCollider2D>().enabled = true;
		}
		// The player behaviour is enabled here, only after the Go text has been shown.
		player.enabled = true;
	}

	/// <summary>
	/// Shakes the background camera's parent sideways in steps of 0.05 s each, so 6 steps take
	/// about 0.3 s. Each step first re-centres the parent at (0, 0, -10) and then adds an x offset
	/// in [-0.5, 0.5], so the offsets never add up; the parent always ends centred.
	/// </summary>
	public IEnumerator CameraVibrate (int times){
		for (int i = 0; i < times; i++) {
			bgCamera.transform.parent.localPosition = new Vector3 (0, 0, -10);
			bgCamera.transform.parent.localPosition = new Vector3 (bgCamera.transform.parent.localPosition.x + Random.Range(-0.5f, 0.5f), bgCamera.transform.parent.localPosition.y, -10);
			yield return new WaitForSeconds(0.05f);
		}
		bgCamera.transform.parent.localPosition = new Vector3 (0, 0, -10);
	}

	/// <summary>
	/// Returns the pools, the player and the aquarium background to their baseline. This must run
	/// between runs: OnEnable stretches the floor from the arena's current scale and moves the
	/// corners, bottom and sand from their current positions, so without it the changes would build
	/// up.
	/// </summary>
	public void ResetBarrierComponents() {
		for(int i=0; i<redBarriers.transform.childCount; i++) {
			redBarriers.transform.GetChild(i).gameObject.SetActive(false);
			redBarriers.transform.GetChild(i).localPosition = Vector3.zero;
			// Each red row needs at least ten children. All ten are shown again and their
			// typeBarrier cleared, which undoes the visibility pattern chosen in OnEnable.
			for(int j=0; j<10; j++) {
				redBarriers.transform.GetChild(i).GetChild(j).gameObject.SetActive(true);
				redBarriers.transform.GetChild(i).GetChild(j).GetComponent<Barrier1Controller>().typeBarrier = 0;
			}
		}
		for(int i=0; i<crossBarrier.transform.childCount; i++) {
			crossBarrier.transform.GetChild(i).gameObject.SetActive(false);
			crossBarrier.transform.GetChild(i).localPosition = Vector3.zero;
		}
		for(int i=0; i<purpleBarrier.transform.childCount; i++) {
			purpleBarrier.transform.GetChild(i).gameObject.SetActive(false);
			purpleBarrier.transform.GetChild(i).localPosition = Vector3.zero;
		}
		player.transform.localPosition = new Vector3(0, 0.75f, 0);
		// LoseGame disables the carried item's collider; it is enabled again here.
		player.transform.GetChild(0).GetComponent<CapsuleCollider2D>().enabled = true;
		bgAquarium.transform.localPosition = new Vector3(0, 0, 0);
		// Corner positions come from PlatformSpecifics for the current platform rather than fixed
		// values.
		bgAquarium.GetChild(9).GetComponent<PlatformSpecifics>().ApplySpecifics(Platforms.platform);
        bgAquarium.GetChild(10).GetComponent<PlatformSpecifics>().ApplySpecifics(Platforms.platform);
        // Baseline arena: scale 28 x 11 centred at y -43.241, the reference that the stretch step
        // in OnEnable measures from.
        bgAquarium.GetChild(4).localScale = new Vector3(28, 11, 1);
		bgAquarium.GetChild(4).localPosition = new Vector3(0, -43.241f, 0);
		bgAquarium.GetChild(21).localPosition = new Vector3(0, -45.489f, 0);
		bgAquarium.GetChild(22).gameObject.SetActive(false);
		bgAquarium.GetChild(22).localPosition = new Vector3(0, -45.554f, 0);
		bgAquarium.GetChild(22).localScale = new Vector3(1.41f, 1.41f, 1);
		bgAquarium.GetChild(19).gameObject.SetActive(false);
		bgAquarium.GetChild(19).localPosition = new Vector3(-13.3f, -25, 0);
		bgAquarium.GetChild(20).gameObject.SetActive(false);
		bgAquarium.GetChild(20).localPosition = new Vector3(13.3f, -35, 0);
		// Decorations 10 and 11 go back to positions 4.02 higher than the ones OnEnable gives them
		// for a tall floor, and decorations 12 and 13 are hidden again.
		bgAquarium.GetChild(23).GetChild(10).localPosition = new Vector3(6.86f, -30.59f, 0);
		bgAquarium.GetChild(23).GetChild(11).localPosition = new Vector3(4.14f, -34.26f, 0);
		bgAquarium.GetChild(23).GetChild(12).gameObject.SetActive(false);
		bgAquarium.GetChild(23).GetChild(12).localPosition = new Vector3(-7.28f, -45.45f, 0);
		bgAquarium.GetChild(23).GetChild(13).gameObject.SetActive(false);
		bgAquarium.GetChild(23).GetChild(13).localPosition = new Vector3(6.82f, -53.62f, 0);
        // Stops the countdown in case it is still running, then hides the minigame components.
        CancelInvoke("CountDown");
        minigame3Components.gameObject.SetActive(false);
    }

	/// <summary>
	/// Lose path, started by CountDown when time runs out. It clears this slot's pending capture
	/// and notification, plays the lose state, fades to black, restores the menu audio and returns
	/// to the main menu.
	/// </summary>
	public IEnumerator LoseGame() {
        CancelInvoke("CountDown");
        pauseButton.GetComponent<CircleCollider2D>().enabled = false;
        // Disabling the item's collider stops further hits during the lose animation;
        // ResetBarrierComponents enables it again.
        player.transform.GetChild(0).GetComponent<CapsuleCollider2D>().enabled = false;
        // Only IdleTime and PossibleCaptureFish are removed for this slot; PossibleTreasure stays
        // stored.
        EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
        EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);
        // On Android and iOS the app icon badge is cleared only when none of slots 1 to 3 still
        // has a PossibleCaptureFish key.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            bool doClear = true;
            for (int i = 1; i < 4; i++)
            {
                if (EncryptedPlayerPrefs.HasKey("PossibleCaptureFish" + i))
                {
                    doClear = false;
                    break;
                }
            }
            if (doClear)
                NPBinding.Utility.SetApplicationIconBadgeNumber(0);
        }
        // Cancels the local notification whose id is stored under notif plus the slot number, then
        // deletes that stored id.
        NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("notif" + catSlot));
        EncryptedPlayerPrefs.DeleteKey("notif" + catSlot);
        player.GetComponent<Animator>().SetBool("Lose", true);
        player.CancelInvoke();
        player.CancelTouch();
        player.enabled = false;
        // Realtime waits ignore Time.timeScale, so the fade timing holds even when time is scaled.
        yield return new WaitForSecondsRealtime(1);
        fadeBlack.SetBool("Fade", true);
        yield return new WaitForSecondsRealtime(1);
        player.transform.GetChild(1).GetComponent<LineBehaviour>().breakingLine = false;
        // The music setting is read from plain PlayerPrefs, unlike the other keys. When it is on,
        // GameLogic's music loop coroutine is restarted and the third clip of this object's
        // AudioFromAnim is played on the camera audio source.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            GameLogic.Instance.StopCoroutine(GameLogic.Instance.musicLoop);
            GameLogic.Instance.musicLoop = GameLogic.Instance.MusicLoop();
            GameLogic.Instance.StartCoroutine(GameLogic.Instance.musicLoop);
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Stop();
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[2];
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Play();
        }
        // The reverb and low-pass filters on the camera audio are turned off regardless of the
        // music setting.
        Camera.main.transform.GetChild(0).GetComponent<AudioReverbFilter>().enabled = false;
        Camera.main.transform.GetChild(0).GetComponent<AudioLowPassFilter>().enabled = false;
        // Deactivating this object ends its coroutines at their next yield; none follows, so the
        // rest of this method still runs in this frame.
        gameObject.SetActive(false);
        ResetBarrierComponents();
        bgMainMenu.gameObject.SetActive(true);
        mainMenu.gameObject.SetActive(true);
        // catSlot is 1-based, so slot 1 uses index 0 of cats and fishes.
        cats[catSlot - 1].transform.GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        fishes[catSlot - 1].gameObject.SetActive(false);
        // GetComponentsInChildren skips inactive objects, so the first three children are
        // activated, and their colliders enabled, separately below.
        foreach (Collider2D component in mainMenu.GetComponentsInChildren<Collider2D>())
        {
            component.enabled = true;
        }
        for (int i = 0; i < 3; i++)
        {
            mainMenu.transform.GetChild(i).gameObject.SetActive(true);
            mainMenu.transform.GetChild(i).GetChild(0).GetComponent<Collider2D>().enabled = true;
        }
        minigame3Components.gameObject.SetActive(false);
        // The parent of the minigame components is hidden too, and the fade is lifted only after
        // everything has been swapped.
        minigame3Components.transform.parent.gameObject.SetActive(false);
        fadeBlack.SetBool("Fade", false);
    }

    /// <summary>
    /// Win path. It records the result, advances tutorial and level progress and fades out. It then
    /// marks a treasure as owned, clears the slot's keys and notification, fills the capture banner
    /// and lays out the main menu for the screen aspect. Finally it hands over to
    /// minigame1Interface and deactivates itself.
    /// </summary>
    public IEnumerator WinGame() {
		win = true;
        CancelInvoke("CountDown");
		LevelButton.minigame3 = true;
		player.GetComponent<Animator>().SetBool("Up", true);
		player.StopCoroutine(player.upTreasure);
        pauseButton.GetComponent<CircleCollider2D>().enabled = false;
        // Finishing the tutorial sets MagnetTutorial to 3, so later runs get random obstacles, the
        // timer and the line-life display.
        if(EncryptedPlayerPrefs.GetInt("MagnetTutorial") <= 2) {
            EncryptedPlayerPrefs.SetInt("MagnetTutorial", 3);
        }
        // FishestoLevel grows by 1, doubled when the slot's CatSelected is 2 and doubled again
        // when PowerUp2 is 1, giving 1, 2, 2 or 4.
        if(EncryptedPlayerPrefs.GetInt("PowerUp2") == 1) {
            if(EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) == 2) {
                EncryptedPlayerPrefs.SetInt("FishestoLevel", EncryptedPlayerPrefs.GetInt("FishestoLevel") + 2*2);
            }
            else {
                EncryptedPlayerPrefs.SetInt("FishestoLevel", EncryptedPlayerPrefs.GetInt("FishestoLevel") + 2*1);
            }
        }
        else {
            if(EncryptedPlayerPrefs.GetInt("CatSelected" + catSlot) == 2) {
                EncryptedPlayerPrefs.SetInt("FishestoLevel", EncryptedPlayerPrefs.GetInt("FishestoLevel") + 2);
            }
            else {
                EncryptedPlayerPrefs.SetInt("FishestoLevel", EncryptedPlayerPrefs.GetInt("FishestoLevel") + 1);
            }
        }
        // Waits 1.5 s of real time for the win animation, then fades; after another 0.5 s the
        // pools are reset behind the black screen.
        yield return new WaitForSecondsRealtime(1.5f);
        fadeBlack.SetBool("Fade", true);
        yield return new WaitForSecondsRealtime(0.5f);
        ResetBarrierComponents();
        // Treasures holds one character per treasure index, and the won index is set to '1'. For
        // jars the string is left unchanged, but it is still written back below.
        char[] treasures = EncryptedPlayerPrefs.GetString("Treasures").ToCharArray();
        if (EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catSlot) != -1 && EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catSlot) != -2) { //TREASURE
            EncryptedPlayerPrefs.SetInt("NewTreasure", 1);
            treasures[EncryptedPlayerPrefs.GetInt("PossibleTreasure" + catSlot)] = '1';
            // The banner's last icon under child 3 is scaled to 2 for a treasure and to 1.5 for a
            // jar.
            treasureCaptureBanner.transform.GetChild(3).GetChild(treasureCaptureBanner.transform.GetChild(3).childCount - 1).localScale = new Vector3(2, 2, 1);
        }
        else { //MONEY JAR //JEWEL JAR
            treasureCaptureBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ok");
            treasureCaptureBanner.transform.GetChild(3).GetChild(treasureCaptureBanner.transform.GetChild(3).childCount - 1).localScale = new Vector3(1.5f, 1.5f, 1);
        }
        treasureCaptureBanner.transform.GetChild(4).gameObject.SetActive(false);
        
        EncryptedPlayerPrefs.SetString("Treasures", new string(treasures));

        // PossibleTreasure is read above and deleted only here, after the banner and the Treasures
        // string have used it.
        EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
        EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);
        EncryptedPlayerPrefs.DeleteKey("PossibleTreasure" + catSlot);

		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            bool doClear = true;
            for (int i = 1; i < 4; i++)
            {
                if (EncryptedPlayerPrefs.HasKey("PossibleCaptureFish" + i))
                {
                    doClear = false;
                    break;
                }
            }
            if (doClear)
                NPBinding.Utility.SetApplicationIconBadgeNumber(0);
        }
        NPBinding.NotificationService.CancelLocalNotification(EncryptedPlayerPrefs.GetString("notif" + catSlot));
        EncryptedPlayerPrefs.DeleteKey("notif" + catSlot);
        // During task 17 or 18, a win lowers Steps by one, but never below zero.
        if (EncryptedPlayerPrefs.GetInt("ActualTask") == 17 || EncryptedPlayerPrefs.GetInt("ActualTask") == 18) {
			if(EncryptedPlayerPrefs.GetInt("Steps") > 0) {
				EncryptedPlayerPrefs.SetInt("Steps", EncryptedPlayerPrefs.GetInt("Steps") - 1);
			}
		}
        mainMenu.gameObject.SetActive (true);
		bgMainMenu.gameObject.SetActive(true);
		treasureCaptureBanner.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Treasure");
		treasureCaptureBanner.transform.GetChild(3).GetChild(treasureCaptureBanner.transform.GetChild(3).childCount - 1).gameObject.SetActive(true);
		// Hides banner icons 1 to 7 under child 3, so only the last one, which carries
		// treasureImage, is shown.
		for (int i = 1; i < 8; i++) {
			treasureCaptureBanner.transform.GetChild(3).GetChild(i).gameObject.SetActive(false);
		}
		treasureCaptureBanner.transform.GetChild(3).GetChild(treasureCaptureBanner.transform.GetChild(3).childCount - 1).GetComponent<SpriteRenderer>().sprite = treasureImage;
		treasureCaptureBanner.transform.GetChild(4).gameObject.SetActive(false);
		treasureCaptureBanner.transform.GetChild(6).gameObject.SetActive(false);
		treasureCaptureBanner.transform.GetChild(7).gameObject.SetActive(false);
		// Rarity stars: all three are dimmed to 30% alpha, then indices 0 to level are made
		// opaque. For example, level 0 lights one star and level 2 lights all three.
		for (int i = 0; i < 3; i++) {
			treasureCaptureBanner.transform.GetChild(10).GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.3f);
		}
		for (int i = 0; i <= level; i++) {
			treasureCaptureBanner.transform.GetChild(10).GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 1);
		}
		// Moves cat catSlot - 1 and the item at catSlot + 2 under bgMainMenu child 15 to fixed
		// spots; for slot 1 these are children 0 and 3. The cat's animated child is stopped and
		// set back to zero, and its MissedTapCat is marked as treasure.
		bgMainMenu.GetChild(15).GetChild(catSlot - 1).transform.localPosition = new Vector3(-4.84f, -1.47f,0);
		bgMainMenu.GetChild(15).GetChild(catSlot - 1).transform.GetChild(2).GetComponent<Animator>().enabled = false;
		bgMainMenu.GetChild(15).GetChild(catSlot - 1).transform.GetChild(2).localPosition = Vector3.zero;
		bgMainMenu.GetChild(15).GetChild(catSlot - 1).transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat> ().treasure = true;
		bgMainMenu.GetChild(15).GetChild(catSlot + 2).transform.localPosition = new Vector3 (0.8f, -3.9f, 0);
		// Menu layout depends on screen shape, and the first branch that matches wins. This branch
		// takes iPhone models whose name lacks iPhone10, or any screen with an aspect from 1.7 to
		// 1.8. If no branch matches, the menu keeps its current positions and camera size.
		if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f)) {
			// ActualClimate 7 moves child 1 to the left and shows child 5/3 with its Enter
			// animation jumped to the end (normalized time 1), so it appears already entered.
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3 (2.717f, 0.51f, 0);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3 (2.717f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y, 0);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive (true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().SetBool ("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3 (6.197f, 0.76f, 0);
			}
			// Orthographic size is set per branch; the 2.0 to 2.01 and 1.401 to 1.43 branches
			// leave it unchanged.
			bgCamera.orthographicSize = 5.0f;
			bgMainMenu.GetChild (2).localPosition = new Vector3 (0, 0.073f, 0);
			bgMainMenu.GetChild (3).localPosition = new Vector3 (0, 0.073f, 0);
			bgMainMenu.GetChild (4).localPosition = new Vector3 (-9.66f, -0.04f, 0);
			bgMainMenu.GetChild (5).localPosition = new Vector3 (0, -4.13f, 0);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0, -3.6f, 0);
			bgMainMenu.GetChild (7).localPosition = new Vector3 (-5.347f, -2.47f, 0);
			bgMainMenu.GetChild (8).localPosition = new Vector3 (-6.247f, -3.72f, 0);
			bgMainMenu.GetChild (14).localPosition = new Vector3 (7.59f, -0.94f, 0);

			// Aquarium corners are set per aspect here, replacing the platform values that
			// ResetBarrierComponents applied.
			bgAquarium.transform.GetChild (9).localPosition = new Vector3 (-6.19f, -42.36f, 0);
			bgAquarium.transform.GetChild (10).localPosition = new Vector3 (6.19f, -42.36f, 0);
		} else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f) {
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3 (2.717f, 0.51f, 0);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3 (2.717f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y, 0);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive (true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().SetBool ("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3 (6.197f, 0.76f, 0);
			}
			bgCamera.orthographicSize = 5.5f;
			bgMainMenu.GetChild (2).localPosition = new Vector3 (0, 0.073f, 0);
			bgMainMenu.GetChild (3).localPosition = new Vector3 (0, 0.073f, 0);
			bgMainMenu.GetChild (4).localPosition = new Vector3 (-9.66f, -0.04f, 0);
			bgMainMenu.GetChild (5).localPosition = new Vector3 (0, -4.13f, 0);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0, -3.6f, 0);
			bgMainMenu.GetChild (7).localPosition = new Vector3 (-5.347f, -2.47f, 0);
			bgMainMenu.GetChild (8).localPosition = new Vector3 (-6.247f, -4.06f, 0);
			bgMainMenu.GetChild (14).localPosition = new Vector3 (7.59f, -0.94f, 0);

			bgAquarium.transform.GetChild (9).localPosition = new Vector3 (-6.1f, -42.93f, 0);
			bgAquarium.transform.GetChild (10).localPosition = new Vector3 (6.1f, -42.93f, 0);
		} else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f) {
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3 (2.717f, 0.51f, 0);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3 (2.717f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y, 0);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive (true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().SetBool ("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3 (6.197f, 0.76f, 0);
			}
			bgCamera.orthographicSize = 5.5f;
			bgMainMenu.GetChild (2).localPosition = new Vector3 (0, 0.073f, 0);
			bgMainMenu.GetChild (3).localPosition = new Vector3 (0, 0.073f, 0);
			bgMainMenu.GetChild (4).localPosition = new Vector3 (-9.66f, -0.04f, 0);
			bgMainMenu.GetChild (5).localPosition = new Vector3 (0, -4.13f, 0);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0, -3.6f, 0);
			bgMainMenu.GetChild (7).localPosition = new Vector3 (-5.347f, -2.47f, 0);
			bgMainMenu.GetChild (8).localPosition = new Vector3 (-6.247f, -4.06f, 0);
			bgMainMenu.GetChild (14).localPosition = new Vector3 (7.59f, -0.94f, 0);

			bgAquarium.transform.GetChild (9).localPosition = new Vector3 (-6.47f, -42.93f, 0);
			bgAquarium.transform.GetChild (10).localPosition = new Vector3 (6.47f, -42.93f, 0);
		} else if (Camera.main.aspect >= 2f && Camera.main.aspect <= 2.01) {
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3 (2.55f, 0.7f, 0);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3 (2.55f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y, 0);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive (true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().SetBool ("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3 (6.03f, -0.65f, 0);
			}
			bgMainMenu.GetChild (2).localPosition = new Vector3 (0, 0.073f, 0);
			bgMainMenu.GetChild (3).localPosition = new Vector3 (0, 0.83f, 0);
			bgMainMenu.GetChild (4).localPosition = new Vector3 (-8.63f, -0.77f, 0);
			bgMainMenu.GetChild (5).localPosition = new Vector3 (0, -4.07f, 0);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0, -3.56f, 0);
			bgMainMenu.GetChild (7).localPosition = new Vector3 (-5.46f, -2.5f, 0);
			bgMainMenu.GetChild (8).localPosition = new Vector3 (-1.34f, -4.01f, 0);
			bgMainMenu.GetChild (14).localPosition = new Vector3 (8.37f, -0.94f, 0);

			bgAquarium.transform.GetChild (9).localPosition = new Vector3 (-7.3f, -42.38f, 0);
			bgAquarium.transform.GetChild (10).localPosition = new Vector3 (7.3f, -42.38f, 0);
		} else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f) {
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3 (2.63f, 0.6f, 0);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3 (2.63f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y, 0);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive (true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().SetBool ("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3 (6.11f, -0.84f, 0);
			}

			bgCamera.orthographicSize = 4.5f;

			bgMainMenu.GetChild (2).localPosition = new Vector3 (0, 0.073f, 0);
			bgMainMenu.GetChild (3).localPosition = new Vector3 (0, -0.49f, 0);
			bgMainMenu.GetChild (4).localPosition = new Vector3 (-10.22f, -0.04f, 0);
			bgMainMenu.GetChild (5).localPosition = new Vector3 (0, -4.19f, 0);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0, -3.6f, 0);
			bgMainMenu.GetChild (7).localPosition = new Vector3 (-5.347f, -2.47f, 0);
			bgMainMenu.GetChild (8).localPosition = new Vector3 (-6.247f, -3.63f, 0);
			bgMainMenu.GetChild (14).localPosition = new Vector3 (8.35f, -0.94f, 0);

			bgAquarium.transform.GetChild (9).localPosition = new Vector3 (-6.52f, -42.38f, 0);
			bgAquarium.transform.GetChild (10).localPosition = new Vector3 (6.52f, -42.38f, 0);
		} else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17)) {
			if(EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
				bgMainMenu.GetChild(1).localPosition = new Vector3(4.43f, 0.56f, 0);
				bgMainMenu.GetChild(5).GetChild(3).localPosition = new Vector3(4.43f, bgMainMenu.GetChild(5).GetChild(3).localPosition.y, 0);
				bgMainMenu.GetChild(5).GetChild(3).gameObject.SetActive(true);
				bgMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().SetBool("Enter", true);
				bgMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().Play("Enter", 0, 1);
			}
			else {
				bgMainMenu.GetChild(1).localPosition = new Vector3(7.91f, -0.65f, 0);
			}
			bgCamera.orthographicSize = 4.35f;
            bgMainMenu.GetChild(2).localPosition = new Vector3(0, 0.073f, 0);
			bgMainMenu.GetChild(3).localPosition = new Vector3(0, 0.79f, 0);
			bgMainMenu.GetChild(4).localPosition = new Vector3(-11.21f, -0.04f, 0);
			bgMainMenu.GetChild(5).localPosition = new Vector3(0, -4.22f, 0);
			bgMainMenu.GetChild(6).localPosition = new Vector3(0, -3.66f, 0);
			bgMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0);
			bgMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -3.84f, 0);
			bgMainMenu.GetChild(14).localPosition = new Vector3(10, -0.94f, 0);

			bgAquarium.transform.GetChild(9).localPosition = new Vector3(-8.3f, -42.38f, 0);
			bgAquarium.transform.GetChild(10).localPosition = new Vector3(8.3f, -42.38f, 0);
		}
		else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f)) {
			if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7) {
				bgMainMenu.GetChild(1).localPosition = new Vector3(2.18f, 0.56f, 0);
				bgMainMenu.GetChild(5).GetChild(3).localPosition = new Vector3(2.18f, bgMainMenu.GetChild(5).GetChild(3).localPosition.y, 0);
				bgMainMenu.GetChild(5).GetChild(3).gameObject.SetActive(true);
				bgMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().SetBool("Enter", true);
				bgMainMenu.GetChild(5).GetChild(3).GetComponent<Animator>().Play("Enter", 0, 1);
			}
			else {
				bgMainMenu.GetChild(1).localPosition = new Vector3(5.66f, -0.07f, 0);
			}
			bgCamera.orthographicSize = 6.0f;
			bgMainMenu.GetChild(2).localPosition = new Vector3(0, 0.073f, 0);
			bgMainMenu.GetChild(3).localPosition = new Vector3(0, 1.2f, 0);
			bgMainMenu.GetChild(4).localPosition = new Vector3(-8.61f, -0.04f, 0);
			bgMainMenu.GetChild(5).localPosition = new Vector3(0, -4.22f, 0);
			bgMainMenu.GetChild(6).localPosition = new Vector3(0, -3.75f, 0);
			bgMainMenu.GetChild(7).localPosition = new Vector3(-5.347f, -2.47f, 0);
			bgMainMenu.GetChild(8).localPosition = new Vector3(-6.247f, -4.48f, 0);
			bgMainMenu.GetChild(14).localPosition = new Vector3(6.81f, -0.94f, 0);

			bgAquarium.transform.GetChild(9).localPosition = new Vector3(-6f, -44.43f, 0);
			bgAquarium.transform.GetChild(10).localPosition = new Vector3(6.0f, -44.43f, 0);
		} else if (Camera.main.aspect >= 1.401f && Camera.main.aspect <= 1.43f) {
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3 (2.18f, 0.56f, 0);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3 (2.18f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y, 0);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive (true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().SetBool ("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3 (5.66f, -0.07f, 0);
			}
			bgMainMenu.GetChild (2).localPosition = new Vector3 (0, 0.073f, 0);
			bgMainMenu.GetChild (3).localPosition = new Vector3 (0, 1.2f, 0);
			bgMainMenu.GetChild (4).localPosition = new Vector3 (-8.61f, -0.04f, 0);
			bgMainMenu.GetChild (5).localPosition = new Vector3 (0, -4.22f, 0);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0, -3.75f, 0);
			bgMainMenu.GetChild (7).localPosition = new Vector3 (-5.347f, -2.47f, 0);
			bgMainMenu.GetChild (8).localPosition = new Vector3 (-6.247f, -4.48f, 0);
			bgMainMenu.GetChild (14).localPosition = new Vector3 (6.81f, -0.94f, 0);

			bgAquarium.transform.GetChild (9).localPosition = new Vector3 (-6f, -44.43f, 0);
			bgAquarium.transform.GetChild (10).localPosition = new Vector3 (6f, -44.43f, 0);
		}
		// The arena is put back to its baseline size and position whichever branch ran, including
		// when none did.
		bgAquarium.transform.GetChild (4).localScale = new Vector3 (28, 11, 1);
		bgAquarium.transform.GetChild (4).localPosition = new Vector3 (0, -43.241f, 0);
		// Tells the banner's OK button which slot the prize belongs to.
		okButtonBanner.catSlot = catSlot;
		bgCamera.transform.localPosition = Vector3.zero;
        // This wait is scaled, so unlike the realtime waits above it depends on Time.timeScale.
        yield return new WaitForSeconds(1);
		// Takes the slot cat's animator out of the minigame state and fires its Win trigger before
		// the fade lifts.
		bgMainMenu.GetChild(15).GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 0);
		bgMainMenu.GetChild(15).GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", false);
		bgMainMenu.GetChild(15).GetChild(catSlot - 1).GetChild(2).GetChild(0).GetComponent<Animator>().SetTrigger("Win");
		fadeBlack.SetBool("Fade", false);
        player.CancelInvoke();
        player.StopAllCoroutines();
		player.enabled = false;
		// Hands over to minigame1Interface and deactivates this object last; mainMenu, which was
		// shown earlier in this method, is hidden again here.
		aquarium.gameObject.SetActive(false);
		bgAquarium.gameObject.SetActive (false);
		mainMenu.gameObject.SetActive(false);
		minigame1Interface.gameObject.SetActive (true);
		gameObject.SetActive (false);
	}
}
