/*
 * Drives one rod slot in a gear shop: it reads level, purchase and selection values from
 * EncryptedPlayerPrefs and styles the button as locked, buyable, owned or equipped. OnEnable calls
 * RodLogic, which picks exactly one of the four *Components methods; each sets the four state
 * flags and restyles children 0 to 6 by index. On release, OnMouseUp uses those flags to either
 * open the description banner through the ActivateBanner coroutine or equip the rod. Equipping
 * stores the choice under "SlotSelectedRod" + gearCat, resets the previously equipped sibling, and
 * updates the shared puppet preview and ready controls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RodButton : MonoBehaviour
{
    /// <summary>
    /// Scale captured in Start; OnMouseUp restores it after OnMouseDown shrinks the button.
    /// </summary>
    Vector3 originalSize;
    /// <summary>
    /// Appended to every preference key, so each gear category keeps its own purchases and
    /// selection.
    /// </summary>
    public int gearCat;
    /// <summary>
    /// 1-based rod index from 1 to 6; every per-rod array is read at rodType - 1.
    /// </summary>
    public int rodType; 
    /// <summary>
    /// Player level needed for each rod, compared against "Level" and shown in the locked texts.
    /// </summary>
    public int[] unlockables;
    public int[] priceBuy;
    public int[] priceRepair;
    /// <summary>
    /// Shown in minutes on child 4 and halved by integer division when "PowerUp3" is 1.
    /// </summary>
    public int waitTimeNumber;
    /// <summary>
    /// Written only by the *Components methods and by the sibling reset in OnMouseUp; OnMouseUp
    /// reads them to choose between the banner and equipping.
    /// </summary>
    public bool locked;
    public bool bought;
    public bool broken;
    public bool selected;
    public Sprite[] rodSprites;
    public Sprite[] reelSprites;
    public Sprite[] fixedRod;
    public TutorialButton tutorialButton;
    public GameObject fishingLineButton;
    public GameObject descriptionGearBanner;
    public GameObject puppetParent;
    public GameObject cancelDescription;
    public GameObject confirmButton;
    public GameObject equipComponents;
    public GameObject catComponents;
    public GameObject climateCircle;
    public GameObject centralTag;
    public ReadyButton readyButton;
    public SpriteRenderer readyMark;
    public GearOption gearButton;
    public Sprite coinImage;
    public EasyFontTextMesh titleText;
    public EasyFontTextMesh nameItem;
    public EasyFontTextMesh descriptionText;
    public Animator fadeOverGearEquipment;
    public Material pixelPerfect;
    public Material blackWhite;

    /// <summary>
    /// Channels are given as 0-255 values and divided by 255 because Unity's Color takes floats
    /// from 0 to 1.
    /// </summary>
    Color purpleButtonColor = new Color(225f / 255f, 216f / 255f, 237f / 255f, 255f / 255f);
    Color blueButtonColor = new Color(203f / 255f, 236f / 255f, 229f / 255f, 255f / 255f);
    Color redButtonColor = new Color(237f / 255f, 216f / 255f, 223f / 255f, 255f / 255f);
    Color purpleTag = new Color(127f / 255f, 99f / 255f, 185f / 255f, 255f / 255f);
    Color redTag = new Color(202f / 255f, 1f / 255f, 105f / 255f, 255f / 255f);
    Color greenTag = new Color(113f / 255f, 188f / 255f, 95f / 255f, 255f / 255f);
    Color blueTag = new Color(1f / 255f, 172f / 255f, 200f / 255f, 255f / 255f);
    Color grayOutline = new Color(122f / 255f, 122f / 255f, 122f / 255f, 255f / 255f);
    Color blueOutLine = new Color(0f / 255f, 169f / 255f, 198f / 255f, 255f / 255f);

    private void OnEnable()
    {
        // Refreshes the state on every enable, so purchases or level changes made while the shop
        // was hidden show up when it reopens.
        RodLogic();
        //CHANGE TEXT SIZE
        if (PlayerPrefs.GetInt("language") == 9) { transform.GetChild(3).GetComponent<EasyFontTextMesh>().Size = 0.23f; }
        else if (PlayerPrefs.GetInt("language") == 10) { transform.GetChild(3).GetComponent<EasyFontTextMesh>().Size = 0.2f; }
        else { transform.GetChild(3).GetComponent<EasyFontTextMesh>().Size = 0.284f; }
        // The wait-time badge on child 4 stays hidden until at least 20 rod launches are recorded.
        if (EncryptedPlayerPrefs.GetInt("RodLaunches") >= 20)
        {
            transform.GetChild(4).gameObject.SetActive(true);
            int magicNumber = 1;
            if (EncryptedPlayerPrefs.GetInt("PowerUp3") == 1) { magicNumber = 2; }
            // Integer division truncates: with waitTimeNumber 15 and PowerUp3 active, 15 / 2 gives
            // "7 m".
            transform.GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().Text = (waitTimeNumber / magicNumber) + " m";
        }
        else { transform.GetChild(4).gameObject.SetActive(false); }
    }
    void Start ()
    {
        // Taken here rather than in OnEnable, so a re-enable during a press cannot capture the
        // shrunken scale.
        originalSize = transform.localScale;
	}

    /// <summary>
    /// Gray, non-purchasable style: blackWhite materials, raised sorting orders and an "unlock at
    /// level" line.
    /// </summary>
    private void LockedComponents()
    {
        locked = true;
        bought = false;
        broken = false;
        selected = false;

        GetComponent<SpriteRenderer>().material = blackWhite;
        GetComponent<SpriteRenderer>().sortingOrder = 12;

        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        
        transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 13;
        if (PlayerPrefs.GetInt("language") == 1) { transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.23f; }
        else if (PlayerPrefs.GetInt("language") == 8) { transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.18f; }
        else { transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f; }
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Locked");

        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = grayOutline;
        // The "#" placeholder is replaced by the required level, e.g. unlockables[2] = 15 for
        // rodType 3 gives the text with "15" in place of "#".
        transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("UnlockAt2").Replace("#", unlockables[rodType-1].ToString());

        transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = grayOutline;

        transform.GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().OutlineColor = grayOutline;
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(4).GetComponent<SpriteRenderer>().sortingOrder = 13;
        // The price is written while child 5 is hidden, so it is already set if the object is
        // switched on.
        transform.GetChild(5).gameObject.SetActive(false);
        transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[rodType - 1].ToString();

        transform.GetChild(6).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sortingOrder = 14;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedRod[rodType-1];
    }
    
    /// <summary>
    /// Buyable style: purple colors, the "Buy" tag and a visible price, while the rod image stays
    /// gray until purchase.
    /// </summary>
    private void UnlockComponents()
    {
        locked = false;
        bought = false;
        broken = false;
        selected = false;

        GetComponent<SpriteRenderer>().material = pixelPerfect;
        GetComponent<SpriteRenderer>().color = purpleButtonColor;
        
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

        transform.GetChild(1).GetComponent<SpriteRenderer>().color = purpleTag;
        transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");

        transform.GetChild(2).gameObject.SetActive(false);
        
        transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = purpleTag;

        transform.GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().OutlineColor = purpleTag;
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(4).GetComponent<SpriteRenderer>().color = purpleTag;
        transform.GetChild(5).gameObject.SetActive(true);
        // "N0" adds group separators and no decimals, e.g. 12500 becomes "12,500" under a culture
        // that uses commas.
        transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[rodType - 1].ToString("N0");

        transform.GetChild(6).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedRod[rodType-1];
    }

    /// <summary>
    /// Owned but not equipped; the reset loop in OnMouseUp copies its tag size, color and text, so
    /// changes here should be mirrored there.
    /// </summary>
    private void NoSelectedComponents()
    {
        locked = false;
        bought = true;
        broken = false;
        selected = false;
        GetComponent<SpriteRenderer>().material = pixelPerfect;
        GetComponent<SpriteRenderer>().color = blueButtonColor;

        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;

        transform.GetChild(1).GetComponent<SpriteRenderer>().color = blueTag;
        transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
        if (PlayerPrefs.GetInt("language") == 5) { transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.22f; }
        else { transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f; }
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Equip");

        transform.GetChild(2).gameObject.SetActive(false);

        transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = blueOutLine;
        
        transform.GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().OutlineColor = blueOutLine;
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(4).GetComponent<SpriteRenderer>().color = blueTag;
        
        transform.GetChild(5).gameObject.SetActive(false);
        transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[rodType - 1].ToString();

        transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedRod[rodType-1];
    }

    /// <summary>
    /// Equipped style; apart from the button visuals it also updates the puppet preview and the
    /// ready controls.
    /// </summary>
    private void SelectedComponents()
    {
        locked = false;
        bought = true;
        broken = false;
        selected = true;
        GetComponent<SpriteRenderer>().material = pixelPerfect;
        GetComponent<SpriteRenderer>().color = blueButtonColor;

        // Child 0 is the selection highlight and is enabled only in this state.
        transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;

        transform.GetChild(1).GetComponent<SpriteRenderer>().color = greenTag;
        transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ready");

        transform.GetChild(2).gameObject.SetActive(false);

        transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = blueOutLine;

        transform.GetChild(4).GetChild(0).GetComponent<EasyFontTextMesh>().OutlineColor = blueOutLine;
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(4).GetComponent<SpriteRenderer>().color = blueTag;
        transform.GetChild(5).gameObject.SetActive(false);
        transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[rodType - 1].ToString();

        transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedRod[rodType-1];

        puppetParent.transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetBool("Equipped",true);
        // The sprite index comes from the stored selection rather than rodType, so
        // "SlotSelectedRod" + gearCat must be written before this method runs.
        puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = rodSprites[EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) - 1];
        puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = reelSprites[EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) - 1];
        // The puppet's line child is only switched on here and is never switched off in this
        // method.
        if (EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) != 0) { puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);}
        // Lets the ready button recheck equipment now that a rod is equipped.
        readyButton.CheckGear();
        // Stops the gear button's "Toing" animation and restores its normal sprite.
        gearButton.GetComponent<Animator>().SetBool("Toing",false);
        gearButton.GetComponent<SpriteRenderer>().sprite = gearButton.normal;
        readyMark.enabled = true;
    }

		/// <summary>
		/// Chooses the state by checking level first, then ownership ("Slot{cat}Rod{n}" nonzero),
		/// then whether this rod is the stored selection.
		/// </summary>
		public void RodLogic() {
			
			// Only the iteration where a equals rodType does any work; rod 6 is handled in the a
			// == 6 branch because it has an extra unlock path.
			for(int a = 1; a < 7; a++) {

				if(a < 6) {

              if(rodType == a) {

                      // A level below the requirement always means locked, even if the rod was
                      // bought earlier.
                      if(EncryptedPlayerPrefs.GetInt("Level") < unlockables[a - 1]) { LockedComponents();    // Locked

                      } else {
      
                        // The key is concatenated without separators, e.g. gearCat 1 and rod 3
                        // read "Slot1Rod3"; 0 means not bought.
                        if(EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "Rod" + a) == 0) { UnlockComponents();    // Basic level unlocked
      
                        } else if(EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) == rodType) {      // Selected Item
                
                        SelectedComponents();

                      } else { NoSelectedComponents(); }    // Activated Locked
      
              } }
            
            } else if(rodType == 6) {

              // A "VIPMember" value of at least 2000 makes rod 6 owned regardless of level or
              // purchase.
              if(EncryptedPlayerPrefs.GetInt("VIPMember") >= 2000) {   // Unlocked rod 10 Nov
                    if(EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) == rodType) {      // Selected Item
              
                            SelectedComponents(); 

                    } else { NoSelectedComponents(); }    // Activated Locked

              } else {

                  // Without that value, rod 6 follows the same level and purchase checks as rods 1
                  // to 5.
                  if(EncryptedPlayerPrefs.GetInt("Level") < unlockables[a - 1]) { LockedComponents();    // Locked

                  } else {
      
                      if(EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "Rod" + a) == 0) { UnlockComponents();    // Basic level unlocked
                      
                      } else if(EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) == rodType) {      // Selected Item
                  
                      SelectedComponents(); 

                      } else { NoSelectedComponents(); }    // Activated Locked
      
              }}
      }}} 
    
    /// <summary>
    /// Fills and opens the shared description banner for a locked or unbought rod, then enables its
    /// confirm and cancel colliders after a short delay.
    /// </summary>
    IEnumerator ActivateBanner()
    {
        // Marks the shared cancel control as opened from a rod button.
        cancelDescription.GetComponent<CancelDescription>().rodBool = true;

        // Disables every 2D collider under the grandparent so no other shop button can be pressed
        // while the banner animates in.
        foreach(Collider2D collider in transform.parent.parent.GetComponentsInChildren<Collider2D>()) { collider.enabled = false; }

        // Locked branch: the confirm button only acknowledges, and the price is hidden in favor of
        // a level requirement.
        if (locked)
            {
                confirmButton.GetComponent<ConfirmButton>().locked = true;
                if (PlayerPrefs.GetInt("language") == 6)
                { confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f; }
                else { confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f; }
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ok");

                //GET TEXT INFORMATION
                titleText.Text = LocalizationText.GetText("ItsLocked");
                titleText.Size = 0.96f;
                    
                //SET GEAR OBJECTS
                equipComponents.gameObject.SetActive(true);

                equipComponents.transform.GetChild(0).localScale =  Vector3.one;
                // Scale and position are reset because other callers of the shared equipComponents
                // may leave them changed.
                equipComponents.transform.GetChild(0).localPosition = new Vector3(-0.047f,-0.092f,0);

                equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
                equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = fixedRod[rodType-1];
                equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;

                equipComponents.transform.GetChild(2).gameObject.SetActive(false);
                equipComponents.transform.GetChild(3).gameObject.SetActive(false);
                catComponents.gameObject.SetActive(false);
                climateCircle.gameObject.SetActive(false);
                
                //SET CENTRAL TAG
                centralTag.transform.GetChild(0).gameObject.SetActive(false);
                // The coin sprite and price are set while hidden, so the tag is complete whenever
                // these children are switched on.
                centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;

                centralTag.transform.GetChild(1).gameObject.SetActive(false);
                centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[rodType - 1].ToString();

                // Child 2 of the central tag is shown only in the locked branch; the unbought
                // branch hides it.
                centralTag.transform.GetChild(2).gameObject.SetActive(true);                
                if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 6) { centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.35f; }
                else if (PlayerPrefs.GetInt("language") == 8) { centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.3f; }
                else { centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.41f; }

                centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = blackWhite;
                centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
                centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = blackWhite;
                
                //SET NAME ITEM
                nameItem.Text = transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text;

                //SET ITEM DESCRIPTION
                descriptionText.Text = LocalizationText.GetText("ReachLevel") + unlockables[rodType-1] + LocalizationText.GetText("ToUnlock");
        }
        else if (bought == false)
        {
                // These fields describe the pending purchase to ConfirmButton: cost, purchase type
                // 2, gear category and rod number.
                confirmButton.GetComponent<ConfirmButton>().buy = true;
                confirmButton.GetComponent<ConfirmButton>().priceCost = priceBuy[rodType-1];
                confirmButton.GetComponent<ConfirmButton>().buyType = 2;
                confirmButton.GetComponent<ConfirmButton>().gearcat = gearCat;
                confirmButton.GetComponent<ConfirmButton>().buyNumber = rodType;
                if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 7) { confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f; }
                else if (PlayerPrefs.GetInt("language") == 9) { confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.59f; }
                else { confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f; }
                if (PlayerPrefs.GetInt("language") == 6) { titleText.Size = 0.82f; }
                else if (PlayerPrefs.GetInt("language") == 10) { titleText.Size = 0.76f; }
                else { titleText.Size = 0.96f; }
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");

                //GET TEXT INFORMATION
                titleText.Text = LocalizationText.GetText("BuythisItem");
                
                //SET GEAR OBJECTS
                equipComponents.gameObject.SetActive(true);

                equipComponents.transform.GetChild(0).localScale =  Vector3.one;
                equipComponents.transform.GetChild(0).localPosition = new Vector3(-0.047f,-0.092f,0);
                
                equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
                equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = fixedRod[rodType-1];
                equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;

                equipComponents.transform.GetChild(2).gameObject.SetActive(false);
                equipComponents.transform.GetChild(3).gameObject.SetActive(false);
                catComponents.gameObject.SetActive(false);
                climateCircle.gameObject.SetActive(false);

                //SET CENTRAL TAG
                centralTag.transform.GetChild(0).gameObject.SetActive(true);
                centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;

                centralTag.transform.GetChild(1).gameObject.SetActive(true);
                // Uses the same "N0" formatting as the price on the button, so both prices read
                // the same.
                centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[rodType - 1].ToString("N0");

                centralTag.transform.GetChild(2).gameObject.SetActive(false);
                centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.41f;

                centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = pixelPerfect;
                centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
                centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = pixelPerfect;
                
                //SET NAME ITEM
                nameItem.Text = transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text;

                //SET ITEM DESCRIPTION
                descriptionText.Text = LocalizationText.GetText("RodDescription" + rodType);
        }

        // The steps below run for every state, including ones that changed no banner content.
        descriptionGearBanner.SetActive(true);

        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

        descriptionGearBanner.GetComponent<Animator>().SetBool("Grow",true);

        fadeOverGearEquipment.SetBool("Fade",true);

        // Confirm and cancel stay unclickable for 0.3 seconds, which keeps the press that opened
        // the banner from also confirming or closing it.
        yield return new WaitForSeconds(0.3f);
        confirmButton.GetComponent<BoxCollider2D>().enabled = true;
        cancelDescription.GetComponent<CircleCollider2D>().enabled = true;

    }
    
    /// <summary>
    /// The Animator is disabled first because it could otherwise overwrite the scale change on its
    /// next update.
    /// </summary>
    void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        // Shrinks the button to 80% as press feedback; OnMouseUp restores the stored scale rather
        // than dividing it back.
        transform.localScale *= 0.8f;
    }

    void OnMouseUp()
    {
        // Scale is restored before the Animator is re-enabled, the reverse of the order in
        // OnMouseDown.
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;

				// Locked, unbought and broken rods open the banner; an owned rod equips when it is
				// not already selected, and pressing the equipped rod does nothing.
				if(locked) {
				StartCoroutine(ActivateBanner());
				} else if (bought == false) {
        StartCoroutine(ActivateBanner());
        } else if (broken) { //broken
        StartCoroutine(ActivateBanner());
				} else if(EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) != rodType) { //CHANGE ROD
				
        //SWAP SOUND
				GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);

        // Must come before SelectedComponents, which reads this key to pick the puppet's rod and
        // reel sprites.
        EncryptedPlayerPrefs.SetInt("SlotSelectedRod" + gearCat, rodType);
		
			    // Expects the parent to hold at least six children that each have a RodButton, one
			    // per rod type.
			    for(int a = 0; a < 6; a++) {
						
				// This button's own flag is still false here, which keeps the loop from resetting
				// it before SelectedComponents marks it.
				if(transform.parent.GetChild(a).GetComponent<RodButton>().selected) {
							
						transform.parent.GetChild(a).GetComponent<RodButton>().selected = false;

						transform.parent.GetChild(a).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            
						// Only the highlight, tag color, tag text size and tag text differ between
						// the equipped and owned styles, so only these are reset.
						transform.parent.GetChild(a).GetChild(1).GetComponent<SpriteRenderer>().color = blueTag;
            if (PlayerPrefs.GetInt("language") == 5) { transform.parent.GetChild(a).GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.22f; }
            else { transform.parent.GetChild(a).GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f; }
            transform.parent.GetChild(a).GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Equip");

						}
				}
						
            // Runs after the sibling reset so the only selected flag left true is this button's.
            SelectedComponents();

                // The first equip with no "Tutorial" key moves the tutorial on to the fishing line
                // button.
                if (EncryptedPlayerPrefs.HasKey("Tutorial") == false)
                {
                    EncryptedPlayerPrefs.SetInt("Tutorial", 1);
                    // Child 7 holds this button's tutorial marker; the button's collider is
                    // disabled so the tutorial can only continue on the line button.
                    transform.GetChild(7).gameObject.SetActive(false);
                    GetComponent<BoxCollider2D>().enabled = false;
                    fishingLineButton.GetComponent<BoxCollider2D>().enabled = true;
                    fishingLineButton.transform.GetChild(0).gameObject.SetActive(true);
                    fishingLineButton.transform.GetChild(1).gameObject.SetActive(true);

                    // Closes the tutorial balloon whose index CatSizeBalloon returns.
                    GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].GetComponent<Animator>().SetBool("Grow", false);
                }
        }
    }
}
