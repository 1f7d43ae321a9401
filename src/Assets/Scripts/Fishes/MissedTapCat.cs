/*
 * Drives a cat character's face, idle behaviour and end-of-catch sequence in a fishing minigame.
 * BuildCatFace turns an "eyes,mouth" code into sprite-renderer toggles, lid sprites, lid rotations
 * and a mouth sprite, chosen per cat id read from EncryptedPlayerPrefs. OnEnable decides between a
 * happy face with the Blink coroutine and an angry face from saved bait and climate values. The
 * wrongBait flag is shared: it forces the angry face in BuildCatFace and ends the Blink loop.
 * FadeToBlack halts the MiniGame1 three levels up, resets the background layout by screen aspect
 * ratio and then calls Snapshot. Snapshot runs TakePhoto, which captures part of the screen into
 * screenShot and then starts ActivateBanner, which reads that texture and the treasure flag.
 */
using System.Collections;
using UnityEngine;

public class MissedTapCat : MonoBehaviour {

	/// <summary>
	/// Set to true when Blink starts; nothing in this class sets it back to false, so the Blink
	/// loop ends when wrongBait turns true or the coroutine is stopped.
	/// </summary>
	private bool blinking;
	/// <summary>
	/// When true, LineToMouth shows the treasure sprite and deletes the saved capture keys, and
	/// ActivateBanner uses the treasure layout and then resets this to false, so the next banner
	/// gets the normal layout.
	/// </summary>
	public bool treasure;
	/// <summary>
	/// True selects the angry neutral face in BuildCatFace whatever code is passed. Blink checks it
	/// at the top of each cycle and stops looping once it is true.
	/// </summary>
	public bool wrongBait;
	/// <summary>
	/// Suffix for every per-cat preference key and a 1-based child selector: slot 1 maps to child 3
	/// under the great-grandparent (3 + catSlot - 1) and to child 0 under bgMainMenu child 15
	/// (catSlot - 1).
	/// </summary>
	public int catSlot;
	/// <summary>
	/// Counts Blink cycles once the tutorial value is 9; a random idle fires when it passes 5.
	/// OnEnable seeds it with 0 to 4, so the first idle comes after 6 cycles from 0, or after 2
	/// cycles from 4.
	/// </summary>
	int idleCounter;
	public GameObject whiteFade;
	public GameObject fishCaptureBanner;
	public GameObject screenShotBanner;
	public GameObject shareButton;
	public GameObject okSellButton;
	public TreasureGameLogic treasureLogic;
	public Animator fadeScreenshot;
	public Animator blackFade;
	public SpriteRenderer sprite;
	/// <summary>
	/// Created only by TakePhoto, and only when one of its aspect branches matches. ActivateBanner
	/// shows the screenshot banner only when this is not null, and the same texture is handed to
	/// ShareButton.
	/// </summary>
	Texture2D screenShot;
	/// <summary>
	/// Holds the screen region that TakePhoto reads, then is reused as the full-texture rectangle
	/// passed to Sprite.Create.
	/// </summary>
	Rect rect;
	/// <summary>
	/// Indexed 0 to 10 by the mouth codes in BuildCatFace, and index 10 is also the wrong-bait
	/// mouth, so the array needs at least 11 entries.
	/// </summary>
	public Sprite[] spritesMouth;
	/// <summary>
	/// Laid out as four lid variants per cat, at index (id - 1) * 4 + variant with variant 0 to 3.
	/// Cat 3 uses 8 to 11. Cat 8 uses (8 - 2) * 4 = 24 to 27, the block that id 7 would map to.
	/// </summary>
	public Sprite[] eyeLids;
	public GameObject eyeLeft;
	public GameObject eyeRight;
	public GameObject blinkLeft;
	public GameObject blinkRight;
	public GameObject luckyEyes;
	public GameObject mouthCat;
	public GameObject gearBanner;
	//Miniegame
	public GameObject baitButton;
	public ParticleSystem tears;
	/// <summary>
	/// Copy of the tears shape module taken in OnEnable. Writes through it in RandomFaceCat move
	/// the emitter on the right eye's particle system.
	/// </summary>
	public ParticleSystem.ShapeModule tearsShape;
	public Transform bgMainMenu;
	public Camera backgroundCamera;
	/// <summary>
	/// When true, OnEnable skips its whole body: no face build, no Blink, no idle seed and no tears
	/// lookup.
	/// </summary>
	public bool treasureGame;



	/// <summary>
	/// Shows the face named by an "eyes,mouth" code for the cat stored in this slot. Cats 4, 5, 7
	/// and 9 get their own eye setups because their rigs use a different mix of eye and lid
	/// renderers. An eye or mouth code that matches no branch leaves that part of the face as it
	/// was.
	/// </summary>
	public void BuildCatFace(string faceEyes){
		// Read on every call, so a cat change saved in preferences is picked up the next time any
		// face is built.
		int actualCatId = EncryptedPlayerPrefs.GetInt ("CatSelected" + catSlot);
		// The code must contain a comma: "o,D" gives eyes "o" and mouth "D", text after a second
		// comma is ignored, and without a comma the [1] index throws IndexOutOfRangeException.
		string eyesFace = faceEyes.Split (',')[0];
		string mouthFace = faceEyes.Split (',') [1];

		// With wrongBait set, faceEyes is ignored entirely and the code in the else branch builds
		// the same face as the "Ò" eyes with mouth index 10.
		if (!wrongBait) 
		{    //ACTUALIZAR LA CARA
			// "o" shows open eyes with both lids hidden for ordinary cats. These four ifs are not
			// chained with else, but their conditions exclude each other, so only one runs.
			if (eyesFace == "o") 
			{
				
					if (actualCatId != 4 && actualCatId != 5&& actualCatId != 7 && actualCatId != 9) 
					{
						eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
						blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
						eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
						blinkRight.GetComponent<SpriteRenderer> ().enabled = false;
						// Resets the lids to the baseline of -8 and 0 degrees because other codes
						// rotate them, for example "=" to 10 and "ò" to 40 on the left lid.
						// Without the reset a later open face would keep the old tilt.
						blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
						blinkRight.transform.localEulerAngles = Vector3.zero;
					}

					if (actualCatId == 4) 
					{
						eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
						// For cat 4 the open face still shows lids, using variant 2: (4 - 1) * 4 +
						// 2 = 14, with the right lid tilted 16 degrees.
						blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];
						blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
						eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
						blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
						blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
						blinkRight.transform.localEulerAngles = new Vector3 (0,0,16);
						blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];

					}

					if (actualCatId == 5) 
					{
						// Cat 5 shows only its right eye, using lid variant 3: (5 - 1) * 4 + 3 =
						// 19, tilted 30 degrees.
						eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
						blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
						eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
						blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
						blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
						blinkRight.transform.localEulerAngles = new Vector3 (0,0,30);
						blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+3];

					}
					if (actualCatId == 7) 
					{
						eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
						blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
						eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
						blinkRight.GetComponent<SpriteRenderer> ().enabled = false;
						blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
						blinkRight.transform.localEulerAngles = Vector3.zero;
					}
					if (actualCatId == 9) 
					{
						// Cat 9 hides all four eye renderers and shows luckyEyes instead. Nothing
						// in this class deactivates luckyEyes again.
						eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
						blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
						eyeRight.GetComponent<SpriteRenderer> ().enabled = false;
						blinkRight.GetComponent<SpriteRenderer> ().enabled = false;
						blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
						blinkRight.transform.localEulerAngles = Vector3.zero;

						luckyEyes.SetActive(true);
					}
			} 
			else if (eyesFace == "-")
			{
				if (actualCatId != 5 && actualCatId != 4 && actualCatId != 7 && actualCatId != 9) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = false;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					// Cat 8 reads the block one step lower: (8 - 2) * 4 = 24. A cat 3 takes the
					// else branch and gets (3 - 1) * 4 = 8.
					if (actualCatId == 8) 
					{
						blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-2)*4];
						blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-2)*4];
					} 
					else 
					{
						blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4];
						blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4];
					}
					blinkRight.transform.localEulerAngles = Vector3.zero;
					blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
				} 
				else if (actualCatId == 4)
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4];
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4];
					// Cat 4's right lid tilts 18 degrees here, compared with 16 in every other
					// face.
					blinkRight.transform.localEulerAngles = new Vector3 (0,0,18);
					blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);

				}
				 else if (actualCatId == 5) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4];
					blinkRight.transform.localEulerAngles = Vector3.zero;
					blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
				}
				else if (actualCatId == 7) 
				{
					// For cat 7 this face hides all four renderers and sets no lid rotation or
					// sprite, so the lids keep whatever tilt they had before.
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = false;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = false;
				}
				else if (actualCatId == 9) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = false;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = false;

					luckyEyes.SetActive(true);
				}
			} 
			else if (eyesFace == "n")
			{
				// "n" shows the eyes with lid variant 1 on top. For example, cat 2 gets (2 - 1) *
				// 4 + 1 = 5 on both lids.
				if (actualCatId != 5 && actualCatId != 4 && actualCatId != 7 && actualCatId != 9) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					if (actualCatId == 8) 
					{
						blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-2)*4+1];
						blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-2)*4+1];
					} 
					else 
					{
						blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+1];
						blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+1];
					}
					blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
					blinkRight.transform.localEulerAngles = Vector3.zero;
				} 
				else if (actualCatId == 4) 
				{
					// For cat 4, this branch and its twins in "=" and "ò" set up the same face as
					// "o" but leave the left lid's rotation untouched.
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.transform.localEulerAngles = new Vector3 (0,0,16);
					blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];

				}
				else if (actualCatId == 5) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.transform.localEulerAngles = new Vector3 (0,0,30);
					blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+3];

				}
				else if (actualCatId == 7) 
				{
					// Cat 7 gets no lid sprite assignment here, so its lids show whichever sprites
					// their renderers already hold.
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
				}
				else if (actualCatId == 9) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = false;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = false;
					luckyEyes.SetActive(true);
				}
			}
			else if (eyesFace == "=") 
			{
				// "=" uses lid variant 2 and tilts the left lid to 10 degrees for ordinary cats.
				if (actualCatId != 5 && actualCatId != 4 && actualCatId != 7 && actualCatId != 9) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					if (actualCatId == 8) 
					{
						blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-2)*4+2];
						blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-2)*4+2];
					} 
					else 
					{
						blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];
						blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];
					}
					blinkLeft.transform.localEulerAngles = new Vector3 (0, 0, 10);
					blinkRight.transform.localEulerAngles = Vector3.zero;
				}
				else if (actualCatId == 4) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.transform.localEulerAngles = new Vector3 (0,0,16);
					blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];

				}
				else if (actualCatId == 5) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.transform.localEulerAngles = new Vector3 (0,0,30);
					blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+3];
				}
				else if (actualCatId == 7) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
				}
				else if (actualCatId == 9) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = false;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = false;
					luckyEyes.SetActive(true);
				}
			} 
			else if (eyesFace == "ò")
			{
				// "ò" uses lid variant 3 and tilts the left lid to 40 degrees for ordinary cats.
				if (actualCatId != 5 && actualCatId != 4 && actualCatId != 7 && actualCatId != 9) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					if (actualCatId == 8) 
					{
						blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-2)*4+3];
						blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-2)*4+3];
					} 
					else 
					{
						blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+3];
						blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+3];
					}
					blinkLeft.transform.localEulerAngles = new Vector3 (0,0,40);
					blinkRight.transform.localEulerAngles = Vector3.zero;
				}
				else if (actualCatId == 4) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.transform.localEulerAngles = new Vector3 (0,0,16);
					blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];

				}
				else if (actualCatId == 5) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.transform.localEulerAngles = new Vector3 (0,0,30);
					// This is the only face that fires the "Win" trigger, and only for cat 5.
					GetComponent<Animator> ().SetTrigger("Win");
					blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+3];

				}
				else if (actualCatId == 7) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
				}
				else if (actualCatId == 9) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = false;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = false;
					luckyEyes.SetActive(true);
				}
			}
			else if (eyesFace == "Ò") 
			{
				// "Ò" produces the same eye setup as "o" for every cat id, and the same eyes as
				// the wrongBait branch.
				if (actualCatId != 4 && actualCatId != 5 && actualCatId != 7 && actualCatId != 9) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
					blinkRight.transform.localEulerAngles = Vector3.zero;
				}
				else if (actualCatId == 4) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
					blinkRight.transform.localEulerAngles = new Vector3 (0,0,16);
					blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];

				}
				else if (actualCatId == 5) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
					blinkRight.transform.localEulerAngles = new Vector3 (0,0,30);
					blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+3];

				}
				else if (actualCatId == 7) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
					blinkRight.transform.localEulerAngles = Vector3.zero;
				}
				else if (actualCatId == 9) 
				{
					eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
					eyeRight.GetComponent<SpriteRenderer> ().enabled = false;
					blinkRight.GetComponent<SpriteRenderer> ().enabled = false;
					blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
					blinkRight.transform.localEulerAngles = Vector3.zero;

					luckyEyes.SetActive(true);
				}
			}


			// Maps the mouth code to a spritesMouth index. Cat 5 replaces the "D", "u" and "O"
			// mouths with index 1. The codes are case-sensitive: "o" selects index 7 and "O" index
			// 6.
			if (mouthFace == "D") 
			{
				if (actualCatId != 5) 
				{
					mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [2];
				} 
				else 
				{
					mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [1];
				}
			} 
			else if (mouthFace == "u") 
			{
				if (actualCatId != 5) 
				{
					mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [3];
				}
				 else 
				{
					mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [1];
				}
			}
			else if (mouthFace == "o") 
			{
				mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [7];
			}
			else if (mouthFace == "O") 
			{
				if (actualCatId != 5) 
				{
					mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [6];
				} 
				else 
				{
					mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [1];

				}
			}
			else if (mouthFace == "-") 
			{
				mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [0];
			}
			else if (mouthFace == "H") 
			{
				mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [4];
			}
			else if (mouthFace == "P") 
			{
				mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [8];
			}
			else if (mouthFace == "n") 
			{
				mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [1];
			}
			else if (mouthFace == "K") 
			{
				mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [9];
			}
			else if (mouthFace == "C") 
			{
				mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [5];
			}
			else if (mouthFace == "c")
			{
				mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [10];
			}
		} 
		else
		{
			// The angry face copies the "Ò" eye setup exactly, so an angry cat looks the same
			// whether wrongBait was set before or after this call.
			if (actualCatId != 4 && actualCatId != 5 && actualCatId != 7 && actualCatId != 9) 
			{
				eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
				blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
				eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
				blinkRight.GetComponent<SpriteRenderer> ().enabled = false;
				blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
				blinkRight.transform.localEulerAngles = Vector3.zero;
			}
			else if (actualCatId == 4) 
			{
				eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
				blinkLeft.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];
				blinkLeft.GetComponent<SpriteRenderer> ().enabled = true;
				eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
				blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
				blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
				blinkRight.transform.localEulerAngles = new Vector3 (0,0,16);
				blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+2];

			}
			else if (actualCatId == 5) 
			{
				eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
				blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
				eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
				blinkRight.GetComponent<SpriteRenderer> ().enabled = true;
				blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
				blinkRight.transform.localEulerAngles = new Vector3 (0,0,30);
				blinkRight.GetComponent<SpriteRenderer> ().sprite = eyeLids[(actualCatId-1)*4+3];

			}
			else if (actualCatId == 7) 
			{
				eyeLeft.GetComponent<SpriteRenderer> ().enabled = true;
				blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
				eyeRight.GetComponent<SpriteRenderer> ().enabled = true;
				blinkRight.GetComponent<SpriteRenderer> ().enabled = false;
				blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
				blinkRight.transform.localEulerAngles = Vector3.zero;
			}
			else if (actualCatId == 9) 
			{
				eyeLeft.GetComponent<SpriteRenderer> ().enabled = false;
				blinkLeft.GetComponent<SpriteRenderer> ().enabled = false;
				eyeRight.GetComponent<SpriteRenderer> ().enabled = false;
				blinkRight.GetComponent<SpriteRenderer> ().enabled = false;
				blinkLeft.transform.localEulerAngles = new Vector3 (0,0,-8);
				blinkRight.transform.localEulerAngles = Vector3.zero;

				luckyEyes.SetActive(true);
			}

			// Every wrong-bait face ends with mouth index 10, whatever mouth code was passed.
			mouthCat.GetComponent<SpriteRenderer> ().sprite = spritesMouth [10];
		}
	}


	/// <summary>
	/// Picks the starting face each time the object becomes active. StopAllCoroutines first ends
	/// any Blink left from the last activation, so two blink loops never stack.
	/// </summary>
	void OnEnable (){
		if(!treasureGame){
			StopAllCoroutines ();
			// Only when the grandparent's name contains "Puppet" does bait matter; any other
			// parent always gets the happy face.
			if (transform.parent.parent.name.Contains ("Puppet")) {
				// The happy face is chosen when the climate is 7 or 8, when the bait is 7 or 0,
				// when the bait equals the climate, or when the bait is -1. Any other pairing,
				// such as bait 3 with climate 2, makes the cat angry.
				if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7 || EncryptedPlayerPrefs.GetInt ("ActualClimate") == 8
				    || EncryptedPlayerPrefs.GetInt ("SelectedBait" + catSlot) == 7 || EncryptedPlayerPrefs.GetInt ("SelectedBait" + catSlot) == 0) {
					// wrongBait is cleared before BuildCatFace so that a flag left over from an
					// earlier angry state does not force the angry face.
					wrongBait = false;
					BuildCatFace ("o,D");
					// The coroutine handle is stored in blink as well as started.
					blink = Blink ();
					StartCoroutine (blink);
					GetComponent<Animator> ().SetBool ("Angry", false);
				}
				 else if (EncryptedPlayerPrefs.GetInt ("SelectedBait" + catSlot) == EncryptedPlayerPrefs.GetInt ("ActualClimate")) {
					wrongBait = false;
					BuildCatFace ("o,D");
					blink = Blink ();
					StartCoroutine (blink);
					GetComponent<Animator> ().SetBool ("Angry", false);
				} 
				else if (EncryptedPlayerPrefs.GetInt ("SelectedBait" + catSlot) == -1) {
					wrongBait = false;
					BuildCatFace ("o,D");
					blink = Blink ();
					StartCoroutine (blink);
					GetComponent<Animator> ().SetBool ("Angry", false);
				} else {
					// BuildCatFace runs here before wrongBait is set, but "Ò,c" builds the same
					// eyes and mouth 10 as the wrong-bait path, so the face is the same either
					// way. No Blink is started, so the angry cat does not blink.
					BuildCatFace ("Ò,c");
					wrongBait = true;
					GetComponent<Animator> ().SetBool ("Angry", true);
				}
			} else {
				wrongBait = false;
				BuildCatFace ("o,D");
				blink = Blink ();
				StartCoroutine (blink);
				GetComponent<Animator> ().SetBool ("Angry", false);
			}
			// The integer Random.Range excludes its upper bound, so this yields 0 to 4.
			idleCounter = Random.Range (0, 5);
			// The tears emitter lives on the right eye object. The shape module is cached here for
			// RandomFaceCat, which relies on OnEnable having run first.
			tears = eyeRight.GetComponent<ParticleSystem> ();
			tearsShape = tears.shape;
		}

	}

	/// <summary>
	/// Returns the minigame animator parameters to rest: miniGame 0, Jump off, Level 0 and Damage
	/// off.
	/// </summary>
	void MinigameLose(){
		GetComponent<Animator> ().SetInteger ("miniGame", 0);
		GetComponent<Animator> ().SetBool("Jump", false);
		GetComponent<Animator> ().SetInteger ("Level", 0);
		GetComponent<Animator> ().SetBool ("Damage", false);
	}


	/// <summary>
	/// Clears only the Damage flag and leaves the other minigame parameters as they are.
	/// </summary>
	void MissedTap(){
		GetComponent<Animator> ().SetBool ("Damage", false);
	}

	/// <summary>
	/// Shrinks both pupils from 0.7 to 0.5 in fixed steps. Child path 5/2/0 is the left pupil and
	/// 5/4/0 the right.
	/// </summary>
	IEnumerator ScalePupils(){
		float timeToScale = 0.116f;
		transform.GetChild (5).GetChild (2).GetChild (0).transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		transform.GetChild (5).GetChild (4).GetChild (0).transform.localScale = new Vector3 (0.7f, 0.7f, 1f);
		// The loop is driven by the left pupil alone: 0.7 goes to 0.584 and then to 0.468, which
		// is two steps of 0.083 s before the loop exits.
		while(transform.GetChild (5).GetChild (2).GetChild (0).transform.localScale.x > 0.5f)
		{
			transform.GetChild (5).GetChild (2).GetChild (0).transform.localScale = new Vector3 (transform.GetChild (5).GetChild (2).GetChild (0).transform.localScale.x -
				timeToScale, transform.GetChild (5).GetChild (2).GetChild (0).transform.localScale.x -	timeToScale, 1f);
			transform.GetChild (5).GetChild (4).GetChild (0).transform.localScale = new Vector3 (transform.GetChild (5).GetChild (2).GetChild (0).transform.localScale.x -
				timeToScale, transform.GetChild (5).GetChild (2).GetChild (0).transform.localScale.x - timeToScale, 1f);
			yield return new WaitForSeconds (0.083f);
		}
		// Snapping both pupils to 0.5 after the loop removes the overshoot past 0.5 left by the
		// fixed step.
		transform.GetChild (5).GetChild (2).GetChild (0).transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
		transform.GetChild (5).GetChild (4).GetChild (0).transform.localScale = new Vector3 (0.5f, 0.5f, 1f);
	}


	/// <summary>
	/// Ends a minigame round with a fade to black. It stops the minigame, hooks the line to the
	/// fish's mouth, resets the shared background and camera for the current aspect ratio, fades
	/// back in and finally calls Snapshot.
	/// </summary>
	public IEnumerator FadeToBlack(){
		// Cancelling the MiniGame1 invokes and coroutines first keeps the minigame from changing
		// the scene while it is being reset.
		transform.parent.parent.parent.GetComponent<MiniGame1> ().CancelInvoke ();
		transform.parent.parent.parent.GetComponent<MiniGame1> ().StopAllCoroutines ();
		blackFade.SetBool("Fade",true);
		// Realtime waits keep this sequence running even if Time.timeScale has been set to 0.
		yield return new WaitForSecondsRealtime (0.3f);
		GetComponent<AudioFromAnim>().PlayAudioSFX(4,1);
		// Attaches the line to the first child whose name contains "Mouth" or equals "extraPart0",
		// whichever comes first. If neither exists, the line keeps its previous target.
		for (int i = 0; i < transform.GetChild (9).GetChild (2).GetChild (0).childCount; i++) {
			if (transform.GetChild (9).GetChild (2).GetChild (0).GetChild (i).name.Contains("Mouth")) {
				transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<LineBehaviour> ().bait = transform.GetChild (9).GetChild (2).GetChild (0).GetChild (i);
				break;
			} else if(transform.GetChild (9).GetChild (2).GetChild (0).GetChild (i).name == "extraPart0"){
				transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<LineBehaviour> ().bait = transform.GetChild (9).GetChild (2).GetChild (0).GetChild (i);
				break;
			}
		}
		yield return new WaitForSecondsRealtime (1f);
		transform.parent.parent.parent.GetComponent<MiniGame1> ().fish.gameObject.SetActive (false);
		// The face is rebuilt only after the minigame fish is hidden. Resetting miniGame and
		// EndMinigame returns the animator to its normal state.
		BuildCatFace ("o,O");
		GetComponent<Animator> ().SetInteger ("miniGame", 0);
		GetComponent<Animator>().SetBool("EndMinigame",false);
		/*--------------
		RESET BACKGROUND
		--------------*/
		//Aquarium
		bgMainMenu.GetChild(15).GetChild(catSlot-1).transform.GetChild(2).GetComponent<Animator>().enabled = false;
		// The aquarium object for this slot has its animator stopped and is moved back to its
		// parent's origin; catSlot 1 selects child 0.
		bgMainMenu.GetChild(15).GetChild(catSlot-1).transform.GetChild(2).localPosition = Vector3.zero;
		//Activar botones
		bgMainMenu.GetChild(18).gameObject.SetActive(false);
		//Nubes
		for (int i = 0; i < bgMainMenu.GetChild(8).childCount; i++) {
			// Divides the current speed instead of setting it, so each call slows these animators
			// by a further factor of 10 from wherever they are. The sea children below are
			// likewise halved.
			bgMainMenu.GetChild(8).GetChild(i).GetComponent<Animator> ().speed /= 10f;
		}
		//Aquarium stones
		for (int i = 0; i < bgMainMenu.GetChild(6).childCount; i++) {
			bgMainMenu.GetChild(6).GetChild(i).GetComponent<Animator> ().speed /= 10f;
		}
		//Sea girl
		for(int i = 0; i < bgMainMenu.GetChild(3).GetChild(0).childCount; i++)
			bgMainMenu.GetChild(3).GetChild(0).GetChild(i).GetChild(0).GetComponent<Animator>().speed /= 2f;
		bgMainMenu.GetChild(16).gameObject.SetActive(false);
		//Cave
		bgMainMenu.GetChild(14).GetComponent<Animator>().enabled = false;
		//Mountain
		bgMainMenu.GetChild(4).GetComponent<Animator>().enabled = false;
		bgMainMenu.GetChild(14).transform.localPosition = new Vector3(7.59f, -0.94f, 0f);
		// After the mountain animator is disabled, its per-platform rest position is applied
		// through PlatformSpecifics.
		bgMainMenu.GetChild(4).GetComponent<PlatformSpecifics>().ApplyLocalPosition(Platforms.platform);
		//Wind1
		ParticleSystem.VelocityOverLifetimeModule velOverLifeTime = bgMainMenu.GetChild(10).GetComponent<ParticleSystem>().velocityOverLifetime;
		// Halves the wind's x velocity. Only the curve's constant value is read, so the x velocity
		// becomes a plain constant of half that value.
		velOverLifeTime.x = new ParticleSystem.MinMaxCurve(velOverLifeTime.x.constant / 2);

		// The background layout is picked by the first matching device-model or aspect test, so
		// the order of these branches matters. An aspect that matches none, for example 1.9,
		// leaves every layer where it is.
		if((SystemInfo.deviceModel.Contains ("iPhone") && SystemInfo.deviceModel.Contains ("iPhone10") == false) || ((Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f)))
		{
			// Climate 7 moves layer 1 left and places child 5/3 at the same x. It then jumps that
			// child's "Enter" animation to its last frame (normalized time 1) so it appears
			// already in place.
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3(2.717f,0.51f,0f);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3(2.717f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y,0f);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive(true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator>().SetBool("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1f);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3(6.197f,0.76f,0f);
			}
			bgMainMenu.GetChild (2).localPosition = new Vector3(0f, 0.073f, 0f);
			bgMainMenu.GetChild (3).localPosition = new Vector3(0f, 0.073f, 0f);
			bgMainMenu.GetChild (4).localPosition = new Vector3(-9.66f, -0.04f, 0f);
			bgMainMenu.GetChild (5).localPosition = new Vector3(0f, -4.13f, 0f);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0f,-3.6f,0f);
			bgMainMenu.GetChild (7).localPosition = new Vector3(-5.347f,-2.47f,0f);
			bgMainMenu.GetChild (8).localPosition = new Vector3(-6.247f,-3.72f,0f);
			bgMainMenu.GetChild (14).localPosition = new Vector3(7.59f, -0.94f, 0f);
		}
		else if((Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f))
		{
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3(2.717f,0.51f,0f);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3(2.717f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y,0f);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive(true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator>().SetBool("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1f);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3(6.197f,0.76f,0f);
			}
			bgMainMenu.GetChild (2).localPosition = new Vector3(0f, 0.073f, 0f);
			bgMainMenu.GetChild (3).localPosition = new Vector3(0f, 0.073f, 0f);
			bgMainMenu.GetChild (4).localPosition = new Vector3(-9.66f, -0.04f, 0f);
			bgMainMenu.GetChild (5).localPosition = new Vector3(0f, -4.13f, 0f);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0f,-3.6f,0f);
			bgMainMenu.GetChild (7).localPosition = new Vector3(-5.347f,-2.47f,0f);
			bgMainMenu.GetChild (8).localPosition = new Vector3(-6.247f,-4.06f,0f);
			bgMainMenu.GetChild (14).localPosition = new Vector3(7.59f, -0.94f, 0f);
		}
		else if((Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f))
		{
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3(2.717f,0.51f,0f);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3(2.717f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y,0f);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive(true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator>().SetBool("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1f);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3(6.197f,0.76f,0f);
			}
			bgMainMenu.GetChild (2).localPosition = new Vector3(0f, 0.073f, 0f);
			bgMainMenu.GetChild (3).localPosition = new Vector3(0f, 0.073f, 0f);
			bgMainMenu.GetChild (4).localPosition = new Vector3(-9.66f, -0.04f, 0f);
			bgMainMenu.GetChild (5).localPosition = new Vector3(0f, -4.13f, 0f);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0f,-3.6f,0f);
			bgMainMenu.GetChild (7).localPosition = new Vector3(-5.347f,-2.47f,0f);
			bgMainMenu.GetChild (8).localPosition = new Vector3(-6.247f,-4.06f,0f);
			bgMainMenu.GetChild (14).localPosition = new Vector3(7.59f, -0.94f, 0f);
		}
		else if((Camera.main.aspect >= 2f && Camera.main.aspect <= 2.01))
		{
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3(2.55f,0.7f,0f);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3(2.55f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y,0f);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive(true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator>().SetBool("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1f);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3(6.03f,-0.65f,0f);
			}
			bgMainMenu.GetChild (2).localPosition = new Vector3(0f, 0.073f, 0f);
			bgMainMenu.GetChild (3).localPosition = new Vector3(0f, 0.83f, 0f);
			bgMainMenu.GetChild (4).localPosition = new Vector3(-8.63f, -0.77f, 0f);
			bgMainMenu.GetChild (5).localPosition = new Vector3(0f, -4.07f, 0f);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0f,-3.56f,0f);
			bgMainMenu.GetChild (7).localPosition = new Vector3(-5.46f,-2.5f,0f);
			bgMainMenu.GetChild (8).localPosition = new Vector3(-1.34f,-4.01f,0f);
			bgMainMenu.GetChild (14).localPosition = new Vector3(8.37f, -0.94f, 0f);
		}
		else if((Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f))
		{
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3(2.63f,0.6f,0f);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3(2.63f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y,0f);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive(true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator>().SetBool("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1f);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3(6.11f,-0.84f,0f);
			}
			bgMainMenu.GetChild (2).localPosition = new Vector3(0f, 0.073f, 0f);
			bgMainMenu.GetChild (3).localPosition = new Vector3(0f, -0.49f, 0f);
			bgMainMenu.GetChild (4).localPosition = new Vector3(-10.22f, -0.04f, 0f);
			bgMainMenu.GetChild (5).localPosition = new Vector3(0f, -4.19f, 0f);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0f,-3.6f,0f);
			bgMainMenu.GetChild (7).localPosition = new Vector3(-5.347f,-2.47f,0f);
			bgMainMenu.GetChild (8).localPosition = new Vector3(-6.247f,-3.63f,0f);
			bgMainMenu.GetChild (14).localPosition = new Vector3(8.35f, -0.94f, 0f);
		}
		else if(SystemInfo.deviceModel.Contains ("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17))
		{
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3(4.43f,0.56f,0f);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3(4.43f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y,0f);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive(true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator>().SetBool("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1f);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3(7.91f,-0.65f,0f);
			}
			bgMainMenu.GetChild (2).localPosition = new Vector3(0f, 0.073f, 0f);
			bgMainMenu.GetChild (3).localPosition = new Vector3(0f, 0.79f, 0f);
			bgMainMenu.GetChild (4).localPosition = new Vector3(-11.21f, -0.04f, 0f);
			bgMainMenu.GetChild (5).localPosition = new Vector3(0f, -4.22f, 0f);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0f,-3.66f,0f);
			bgMainMenu.GetChild (7).localPosition = new Vector3(-5.347f,-2.47f,0f);
			bgMainMenu.GetChild (8).localPosition = new Vector3(-6.247f,-3.84f,0f);
			bgMainMenu.GetChild (14).localPosition = new Vector3(10f, -0.94f, 0f);
		}
		else if(SystemInfo.deviceModel.Contains ("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
		{
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3(2.18f,0.56f,0f);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3(2.18f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y,0f);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive(true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator>().SetBool("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1f);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3(5.66f,-0.07f,0f);
			}
			bgMainMenu.GetChild (2).localPosition = new Vector3(0f, 0.073f, 0f);
			bgMainMenu.GetChild (3).localPosition = new Vector3(0f, 1.2f, 0f);
			bgMainMenu.GetChild (4).localPosition = new Vector3(-8.61f, -0.04f, 0f);
			bgMainMenu.GetChild (5).localPosition = new Vector3(0f, -4.22f, 0f);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0f,-3.75f,0f);
			bgMainMenu.GetChild (7).localPosition = new Vector3(-5.347f,-2.47f,0f);
			bgMainMenu.GetChild (8).localPosition = new Vector3(-6.247f,-4.48f,0f);
			bgMainMenu.GetChild (14).localPosition = new Vector3(6.81f, -0.94f, 0f);
		}
		else if((Camera.main.aspect >= 1.401f && Camera.main.aspect <= 1.43f))
		{
			if (EncryptedPlayerPrefs.GetInt ("ActualClimate") == 7) {
				bgMainMenu.GetChild (1).localPosition = new Vector3(2.18f,0.56f,0f);
				bgMainMenu.GetChild (5).GetChild (3).localPosition = new Vector3(2.18f, bgMainMenu.GetChild (5).GetChild (3).localPosition.y,0f);
				bgMainMenu.GetChild (5).GetChild (3).gameObject.SetActive(true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator>().SetBool("Enter", true);
				bgMainMenu.GetChild (5).GetChild (3).GetComponent<Animator> ().Play ("Enter", 0, 1f);
			} else {
				bgMainMenu.GetChild (1).localPosition = new Vector3(5.66f,-0.07f,0f);
			}
			bgMainMenu.GetChild (2).localPosition = new Vector3(0f, 0.073f, 0f);
			bgMainMenu.GetChild (3).localPosition = new Vector3(0f, 1.2f, 0f);
			bgMainMenu.GetChild (4).localPosition = new Vector3(-8.61f, -0.04f, 0f);
			bgMainMenu.GetChild (5).localPosition = new Vector3(0f, -4.22f, 0f);
			bgMainMenu.GetChild (6).localPosition = new Vector3 (0f,-3.75f,0f);
			bgMainMenu.GetChild (7).localPosition = new Vector3(-5.347f,-2.47f,0f);
			bgMainMenu.GetChild (8).localPosition = new Vector3(-6.247f,-4.48f,0f);
			bgMainMenu.GetChild (14).localPosition = new Vector3(6.81f, -0.94f, 0f);
		}

		//Cam logic
		backgroundCamera.transform.localPosition = Vector3.zero;
		if((SystemInfo.deviceModel.Contains ("iPhone") && SystemInfo.deviceModel.Contains ("iPhone10") == false) || ((Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f)))
		{
			backgroundCamera.orthographicSize = 5f;
		}
		else if((Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f))
		{
			backgroundCamera.orthographicSize = 5.5f;
		}
		else if((Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f))
		{
			backgroundCamera.orthographicSize = 5.5f;
		}
		else if((Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f))
		{
			backgroundCamera.orthographicSize = 4.5f;
		}
		else if(SystemInfo.deviceModel.Contains ("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17))
		{
			backgroundCamera.orthographicSize = 4.35f;
		}
		else if(SystemInfo.deviceModel.Contains ("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
		{
			backgroundCamera.orthographicSize = 6f;
		}
		else if((Camera.main.aspect >= 1.401f && Camera.main.aspect <= 1.43f))
		{
			backgroundCamera.orthographicSize = 6f;
		}

		// Setting rateOverTime to 0 stops new particles from the right-eye emitter, while
		// particles already emitted finish their lifetime.
		var emi = transform.GetChild (5).GetChild (4).GetComponent<ParticleSystem> ().emission;
		emi.rateOverTime =  0f;
		// Selects child 6 + fishId - fishes.Count under child 9. For example, fishId equal to
		// fishes.Count shows child 6, and one higher shows child 7.
		transform.GetChild(9).GetChild(6 + transform.parent.parent.parent.GetComponent<MiniGame1>().fishId - GameLogic.Instance.fishes.Count).gameObject.SetActive(true);
		transform.GetChild(10).gameObject.SetActive(false);
		// The grandparent's child 0 is activated before its "Fade" flag is set, so its animator
		// receives the parameter.
		transform.parent.parent.GetChild (0).gameObject.SetActive (true);
		transform.parent.parent.GetChild (0).GetComponent<Animator> ().SetBool ("Fade", true);
		blackFade.SetBool("Fade",false);
		// The 2 s realtime pause lets the fade-in play before Snapshot triggers the flash and
		// capture.
		yield return new WaitForSecondsRealtime (2f);
		Snapshot ();
	}

	/// <summary>
	/// Plays the capture sound, fires the white flash and starts TakePhoto, but only when the
	/// slot's stored capture fish is not -1. Otherwise no photo or banner appears.
	/// </summary>
	void Snapshot(){
		if (EncryptedPlayerPrefs.GetInt ("PossibleCaptureFish" + catSlot) != -1) {
			//PLAY CAPTURE SOUND PHOTO
			GetComponent<AudioFromAnim>().PlayAudioSFX(1,1);
			whiteFade.GetComponent<Animator> ().SetTrigger ("Flash");
			StartCoroutine (TakePhoto ());
		}
	}

	void ReelBreak(){
		// Sound 3 plays at 0.25 volume. InvokeRepeating calls BreakLine on the minigame's line
		// immediately and then every 0.02 s, until an invoke is cancelled on that line component.
		GetComponent<AudioFromAnim>().PlayAudioSFX(3,0.25f);
		transform.parent.parent.parent.GetComponent <MiniGame1> ().line.InvokeRepeating ("BreakLine", 0f, 0.02f);
	}

	void ResetIdle(){
		// Returns RandomIdle to 0 after Blink has set it to 1, so the idle animation can fire
		// again later.
		GetComponent<Animator> ().SetInteger ("RandomIdle", 0);
	}
	/*--------
	ASIGN BAIT
	----------*/
	void BaitToFish(){
		// Activates this slot's fish object (child 3 + catSlot - 1, so slot 2 gives child 4) and
		// its child 4, then points the line at that child.
		transform.parent.parent.parent.GetChild (3 + catSlot - 1).gameObject.SetActive (true);
		transform.parent.parent.parent.GetChild (3 + catSlot - 1).GetChild (4).gameObject.SetActive (true);
		transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<LineBehaviour> ().bait = transform.parent.parent.parent.GetChild (3 + catSlot - 1).GetChild (4);
		// The "StayFadeIn" state is replayed from time 0 before Fade is set, so the fade starts
		// from the beginning even if it played before.
		transform.parent.parent.parent.GetChild (3 + catSlot - 1).GetChild (0).GetComponent<Animator> ().Play("StayFadeIn",0,0f);
		transform.parent.parent.parent.GetChild (3 + catSlot - 1).GetChild (0).GetComponent<Animator> ().SetBool ("Fade", true);
	}

	public void FishToSplash(){
		// Moves the line's end to child 2 of the same slot object that BaitToFish activated.
		transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<LineBehaviour> ().bait = transform.parent.parent.parent.GetChild (3 + catSlot - 1).GetChild (2);
	}

	public void LineToMouth(){
		// Uses the same first-match search as FadeToBlack to attach the line to the fish's mouth.
		for (int i = 0; i < transform.GetChild (9).GetChild (2).GetChild (0).childCount; i++) {
			if (transform.GetChild (9).GetChild (2).GetChild (0).GetChild (i).name.Contains("Mouth")) {
				transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<LineBehaviour> ().bait = transform.GetChild (9).GetChild (2).GetChild (0).GetChild (i);
				break;
			} else if(transform.GetChild (9).GetChild (2).GetChild (0).GetChild (i).name == "extraPart0"){
				transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<LineBehaviour> ().bait = transform.GetChild (9).GetChild (2).GetChild (0).GetChild (i);
				break;
			}
		}
		if (treasure) {

			// The treasure sprite appears on child 9/4, rotated -90 degrees on z.
			transform.GetChild(9).GetChild(4).gameObject.SetActive(true);
			transform.GetChild (9).GetChild (4).localRotation = Quaternion.Euler (0f, 0f, -90f);
			transform.GetChild(9).GetChild(4).GetComponent<SpriteRenderer> ().sprite = treasureLogic.treasureImage;
			// These keys are deleted using treasureLogic.catSlot, not this cat's own catSlot, so
			// they clear the slot that the treasure logic refers to.
			EncryptedPlayerPrefs.DeleteKey ("IdleTime" + treasureLogic.catSlot);
			EncryptedPlayerPrefs.DeleteKey ("notif" +treasureLogic.catSlot);
			EncryptedPlayerPrefs.DeleteKey ("PossibleCaptureFish" + treasureLogic.catSlot);
			EncryptedPlayerPrefs.DeleteKey ("PossibleLevelFish" + treasureLogic.catSlot);
		}
		// Sound 4 plays whether or not a treasure was caught.
		GetComponent<AudioFromAnim> ().PlayAudioSFX (4, 1);
	}

	void LineToBuoy(){
		// Shows child 9/5 and copies its sprite onto the slot object's child 4, the target
		// BaitToFish gave the line, before moving the line to 9/5.
		transform.GetChild(9).GetChild(5).gameObject.SetActive(true);
		transform.parent.parent.parent.GetChild (3 + catSlot - 1).GetChild (4).GetComponent<SpriteRenderer> ().sprite = transform.GetChild(9).GetChild(5).GetComponent<SpriteRenderer> ().sprite;
		transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<LineBehaviour> ().bait = transform.GetChild (9).GetChild (5);
	}

	/// <summary>
	/// Handle of the Blink coroutine started in OnEnable, kept as a reference to the running
	/// routine.
	/// </summary>
	public IEnumerator blink;

	/// <summary>
	/// Blinks and occasionally plays a random idle animation. Each cycle waits 1 s and then fires 0
	/// to 2 blinks 0.5 s apart, so a cycle lasts 1 to 2 s.
	/// </summary>
	public IEnumerator Blink(){
		blinking = true;
		// wrongBait is checked only at the top of the loop, so a cycle already under way still
		// finishes after it becomes true.
		while (blinking && !wrongBait) 
		{
			yield return new WaitForSeconds (1f);
			int randomBlink = Random.Range (0, 3);
			for (int i = 0; i < randomBlink; i++) 
			{
				yield return new WaitForSeconds (0.5f);
				GetComponent<Animator> ().SetTrigger ("TriggerBlink");
			}
			// With no "Tutorial" key the idle logic is skipped and only blinking continues. Any
			// tutorial value other than 9 also skips it.
			if (!EncryptedPlayerPrefs.HasKey ("Tutorial"))
				continue;
			else if (EncryptedPlayerPrefs.GetInt ("Tutorial") == 9) 
			{
				idleCounter ++;
				// The idle fires only when no gear banner is showing and the animator is neither
				// Caught nor Equipped. When it is blocked, the counter keeps climbing and the idle
				// fires on the first cycle where all conditions pass.
				if (idleCounter>5 && !gearBanner.activeSelf && !GetComponent<Animator>().GetBool("Caught") && !GetComponent<Animator>().GetBool("Equipped")) 
				{
					GetComponent<Animator> ().SetInteger ("RandomIdle", 1);
					idleCounter = 0;
				}

			}

		}
	}



	/// <summary>
	/// Shows the capture banner after the photo. It sets the layout for a fish or a treasure, plays
	/// the grow animations and only then enables the share and sell buttons.
	/// </summary>
	IEnumerator ActivateBanner(){
		yield return new WaitForSeconds (0.5f);
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1f);
		fadeScreenshot.SetBool ("Fade", true);
		fishCaptureBanner.gameObject.SetActive (true);
		// The fish layout sets the Weight label and places and sizes the description. The treasure
		// layout instead shows the localized treasure description with a taller backing and a
		// Rarity label.
		if (!treasure) {
			fishCaptureBanner.transform.GetChild (5).localPosition = new Vector3 (-0.008f, -0.223f, 0f);
			fishCaptureBanner.transform.GetChild (8).localPosition = new Vector3 (-0.008f, -1.83f, 0f);
			fishCaptureBanner.transform.GetChild (8).GetComponent<EasyFontTextMesh> ().Size = 0.35f;
			fishCaptureBanner.transform.GetChild (8).GetComponent<EasyFontTextMesh> ().FontColorTop = new Color (0.003921569f, 0.6745098f, 0.7921569f);
			fishCaptureBanner.transform.GetChild (9).localPosition = new Vector3 (0, -0.7f, 0);
			fishCaptureBanner.transform.GetChild (9).localScale = new Vector3 (1148.8f, 1.4f, 1f);
			fishCaptureBanner.transform.GetChild (12).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Weight");
		} else {
			fishCaptureBanner.transform.GetChild (5).localPosition = new Vector3 (-0.008f, -0.443f, 0f);
			fishCaptureBanner.transform.GetChild (8).localPosition = new Vector3 (-0.008f, -1.772f, 0f);
			fishCaptureBanner.transform.GetChild (8).GetComponent<EasyFontTextMesh> ().Size = 0.366f;
			fishCaptureBanner.transform.GetChild (8).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("TreasureDescription");
			fishCaptureBanner.transform.GetChild (8).GetComponent<EasyFontTextMesh> ().FontColorTop = new Color (1f, 1f, 1f);
			fishCaptureBanner.transform.GetChild (9).localPosition = new Vector3 (0, -1.771f, 0);
			fishCaptureBanner.transform.GetChild (9).localScale = new Vector3 (1148.8f, 2.17f, 1f);
			fishCaptureBanner.transform.GetChild (12).GetComponent<EasyFontTextMesh> ().Text = LocalizationText.GetText ("Rarity");
			// Clearing treasure here means a later capture gets the normal fish layout unless the
			// flag is set again.
			treasure = false;
		}
		fishCaptureBanner.GetComponent<Animator> ().SetBool ("Grow", true);
		yield return new WaitForSeconds (0.2f);
		// The screenshot banner grows only when a texture exists. screenShot is never set back to
		// null in this class, so a texture from an earlier capture also passes this check.
		if (screenShot != null) {
			screenShotBanner.GetComponent<Animator> ().SetBool ("Grow", true);
			yield return new WaitForSeconds (0.3f);
		}
		// The button colliders are enabled last, so taps are accepted only after the banners have
		// had their grow delays.
		shareButton.GetComponent<BoxCollider2D> ().enabled = true;
		okSellButton.GetComponent<BoxCollider2D> ().enabled = true;
	}

	/// <summary>
	/// Captures a part of the screen sized by aspect ratio into screenShot, shows it on the sprite,
	/// hands it to ShareButton and starts the banner.
	/// </summary>
	IEnumerator TakePhoto(){
		// ReadPixels must run after the frame has finished rendering, which is why the coroutine
		// waits for the end of the frame.
		yield return new WaitForEndOfFrame ();
		if((SystemInfo.deviceModel.Contains ("iPhone") && SystemInfo.deviceModel.Contains ("iPhone10") == false) || ((Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f)))
		{
			// At 1920×1080 (aspect 1.78) this gives a region starting at x 192, y 162, and a
			// 778×778 texture: 1920 × 0.4052 = 777.98 and 1080 × 0.72 = 777.6, both rounded to
			// 778.
			rect = new Rect(Screen.width * 0.10f, Screen.height * 0.15f, Mathf.RoundToInt(Screen.width * 0.4052f), Mathf.RoundToInt(Screen.height * 0.72f));
			screenShot = new Texture2D (Mathf.RoundToInt(Screen.width * 0.4052f),Mathf.RoundToInt(Screen.height * 0.72f), TextureFormat.ARGB32, false);
		}
		else if((Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f))
		{
			rect = new Rect(Screen.width * 0.10f, Screen.height * 0.15f, Mathf.RoundToInt(Screen.width * 0.4052f), Mathf.RoundToInt(Screen.height * 0.65084743f));
			screenShot = new Texture2D (Mathf.RoundToInt(Screen.width * 0.4052f),Mathf.RoundToInt(Screen.height * 0.65084743f), TextureFormat.ARGB32, false);

		}
		else if((Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f))
		{
			rect = new Rect(Screen.width * 0.10f, Screen.height * 0.15f, Mathf.RoundToInt(Screen.width * 0.4052f), Mathf.RoundToInt(Screen.height * 0.65084743f));
			screenShot = new Texture2D (Mathf.RoundToInt(Screen.width * 0.4052f),Mathf.RoundToInt(Screen.height * 0.65084743f), TextureFormat.ARGB32, false);
		}
		else if(Camera.main.aspect == 2f)
		{
			rect = new Rect(Screen.width * 0.10f, Screen.height * 0.09f, Mathf.RoundToInt(Screen.width * 0.4052f), Mathf.RoundToInt(Screen.height * 0.8135593f));
			screenShot = new Texture2D (Mathf.RoundToInt(Screen.width * 0.4052f),Mathf.RoundToInt(Screen.height * 0.8135593f), TextureFormat.ARGB32, false);
		}
		else if((Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f))
		{
			rect = new Rect(Screen.width * 0.10f, Screen.height * 0.09f, Mathf.RoundToInt(Screen.width * 0.4052f), Mathf.RoundToInt(Screen.height * 0.8338983f));
			screenShot = new Texture2D (Mathf.RoundToInt(Screen.width * 0.4052f),Mathf.RoundToInt(Screen.height * 0.8338983f), TextureFormat.ARGB32, false);
		}
		else if(SystemInfo.deviceModel.Contains ("iPhone10") || (Camera.main.aspect >= 2.1f && Camera.main.aspect <= 2.2f))
		{
			rect = new Rect(Screen.width * 0.10f, Screen.height * 0.05f, Mathf.RoundToInt(Screen.width * 0.4052f), Mathf.RoundToInt(Screen.height * 0.8808f));
			screenShot = new Texture2D (Mathf.RoundToInt(Screen.width * 0.4052f),Mathf.RoundToInt(Screen.height * 0.8808f), TextureFormat.ARGB32, false);
		}
		else if(SystemInfo.deviceModel.Contains ("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
		{
			rect = new Rect(Screen.width * 0.07f, Screen.height * 0.25f, Mathf.RoundToInt(Screen.width * 0.4052f), Mathf.RoundToInt(Screen.height * 0.54053026f));
			screenShot = new Texture2D (Mathf.RoundToInt(Screen.width * 0.4052f),Mathf.RoundToInt(Screen.height * 0.54053026f), TextureFormat.ARGB32, false);
		
		}
		else if((Camera.main.aspect >= 1.401f && Camera.main.aspect <= 1.43f))
		{
			rect = new Rect(Screen.width * 0.07f, Screen.height * 0.25f, Mathf.RoundToInt(Screen.width * 0.4052f), Mathf.RoundToInt(Screen.height * 0.54053026f));
			screenShot = new Texture2D (Mathf.RoundToInt(Screen.width * 0.4052f),Mathf.RoundToInt(Screen.height * 0.54053026f), TextureFormat.ARGB32, false);

		}
		
		if (screenShot != null) {
			// ReadPixels copies the region into the texture's bottom-left corner, and Apply
			// uploads the pixels so the sprite can show them.
			screenShot.ReadPixels (rect, 0, 0);
			screenShot.Apply ();
			rect = new Rect (0f, 0f,screenShot.width, screenShot.height);
			// The pixels-per-unit value works out to Screen.width / 7, for example about 274.3 at
			// a width of 1920, so the photo keeps a fixed world size across resolutions.
			sprite.sprite = Sprite.Create (screenShot, rect, new Vector2 (0.5f, 0.5f),  1f/(700f/ Screen.width) *100);
			// The same texture object goes to the ShareButton on the sprite's parent, so sharing
			// sends exactly what is shown.
			sprite.transform.parent.GetComponent<ShareButton> ().textureBytes = screenShot;
		
			StartCoroutine(ActivateBanner());
		}
		else{
			// The banner still appears without a photo when no texture was ever created.
			StartCoroutine(ActivateBanner());
		}
	}

	/// <summary>
	/// Picks one of three losing faces with equal chance. It moves the tears emitter to fit the
	/// face before building it, and it relies on OnEnable having cached tearsShape.
	/// </summary>
	void RandomFaceCat(){
		string[] loseEyeFaces = new string[]{"o,O","=,O","n,O"};
		int randomFace = Random.Range (0, loseEyeFaces.Length);
		// Index 0 ("o,O") puts the tears at (0, -0.3). The squinting faces at indexes 1 and 2 move
		// them to (-0.32, -0.11).
		if (randomFace > 0)
		{
			tearsShape.position = new Vector3 (-0.32f, -0.11f, 0f);
		} 
		else 
		{
			tearsShape.position = new Vector3 (0f, -0.3f, 0f);
		}
		BuildCatFace (loseEyeFaces[randomFace]);
	}
}
