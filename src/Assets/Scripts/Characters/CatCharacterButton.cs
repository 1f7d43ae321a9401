/*
 * Drives one cat button in a three-button picker for a gear slot. On enable it works out which of
 * nine cats it shows from the slot's saved selection. CatLogic then restyles its child sprites and
 * texts into one of five states: locked, buyable, equip, in use by another slot, or selected. Each
 * state method writes the locked, bought, inUse and selected flags that OnMouseUp reads. Tapping a
 * locked or unbought cat runs ActivateBanner, which fills a shared description banner and passes
 * purchase details to the confirm button; tapping an owned, free cat saves it as the slot's
 * selection, resets the sibling buttons, rebuilds the slot's puppet and marks this button
 * selected.
 */
using UnityEngine;
using System.Collections;

public class CatCharacterButton : MonoBehaviour {

	/// <summary>
	/// Set in Start. Unity calls OnEnable before Start, so on first activation this captures the
	/// scale CatLogic has already applied (0.9 or 1), not the prefab's own scale.
	/// </summary>
	private Vector3 originalSize;
	/// <summary>
	/// One-based gear slot this picker belongs to. It builds the "CatSelected" save key and indexes
	/// puppets as gearCat-1, and CatLogic compares it with slots 1 to 3.
	/// </summary>
	public int gearCat;
	/// <summary>
	/// Position among the three buttons: 1 shows the cat before the saved selection, 2 the
	/// selection itself and 3 the cat after it, wrapping between 1 and 9.
	/// </summary>
	public int slotCat;
	/// <summary>
	/// One-based cat id, 1 to 9. Every per-cat array below is indexed with catType-1, and CatLogic
	/// applies no state for a value outside that range.
	/// </summary>
	public int catType;
	/// <summary>
	/// The state methods write these four flags; OnMouseUp and ActivateBanner read them to decide
	/// what a tap does.
	/// </summary>
	public bool locked;
	public bool bought;
	public bool selected;
	public bool inUse;
	public GameObject descriptionGearBanner;
	public GameObject cancelDescription;
	public GameObject confirmButton;
	public GameObject equipComponents;
	public GameObject catComponents;
	public GameObject climateCircle;
	public GameObject centralTag;
	public Sprite jewelImage;
	public EasyFontTextMesh titleText;
	public EasyFontTextMesh nameItem;
	public EasyFontTextMesh catDescription;
	public EasyFontTextMesh descriptionText;
	public Animator fadeOverGearEquipment;
	public Material pixelPerfect;
	public Material blackWhite;
	/// <summary>
	/// Purple colours belong to the buyable state, blue colours to the locked, equip and in-use
	/// states, and green to the selected tag.
	/// </summary>
	private Color purpleButtonColor = new Color(0.88235295f, 0.84705883f, 0.92941177f, 1f);
	private Color blueButtonColor = new Color(0.79607844f, 0.9254902f, 0.8980392f, 1f);
	private Color purpleTag = new Color(0.49803922f, 0.3882353f, 0.7254902f, 1f); 
	private Color blueTag = new Color(0.003921569f, 0.6745098f, 0.78431374f, 1f); 
	private Color greenTag = new Color(0.44313726f, 0.7372549f, 0.37254903f, 1f); 
	public CatConstructor[] puppets;
	/// <summary>
	/// Base unlock levels. The first eight are lowered by 10 for each of the ExtraSlot and
	/// StarterPack saved values, and the last entry is forced to 99, so at least eight entries are
	/// required.
	/// </summary>
	public int[] unlockables;
	/// <summary>
	/// Rebuilt from unlockables before each use, in LockedComponents, CatLogic and ActivateBanner,
	/// so changes to ExtraSlot or StarterPack take effect on the next refresh.
	/// </summary>
	private int[] unlockableValues;
	/// <summary>
	/// Price, name and image per cat, all indexed by catType-1.
	/// </summary>
	public int[] priceCharacters;
	public string[] nameCats;
	public Sprite[] catImages;


	/// <summary>
	/// With a saved selection of 4, slot 1 shows cat 3, slot 2 shows 4 and slot 3 shows 5. A
	/// selection of 1 puts cat 9 in slot 1, and a selection of 9 puts cat 1 in slot 3.
	/// </summary>
	private void OnEnable () {
        if(slotCat == 1){
            if(EncryptedPlayerPrefs.GetInt("CatSelected" + gearCat) == 1){
                catType = 9;
            }else{
                catType = EncryptedPlayerPrefs.GetInt("CatSelected" + gearCat) - 1;
            }
        }else if(slotCat == 2){
			catType = EncryptedPlayerPrefs.GetInt("CatSelected" + gearCat);
		}else if(slotCat == 3){
            if(EncryptedPlayerPrefs.GetInt("CatSelected" + gearCat) == 9){
                catType = 1;
            }else{
                catType = EncryptedPlayerPrefs.GetInt("CatSelected" + gearCat) + 1;
            }
		}
		// This must follow the catType assignment, because every state method indexes arrays with
		// catType.
		CatLogic();
	}

	private void Start () {
		originalSize = this.transform.localScale;
	}

	/// <summary>
	/// Greyscale state for a cat that is not owned and whose level is not yet reached. The tag
	/// reads "Locked" and the level text replaces "#" with the adjusted level. For example,
	/// unlockables[2] = 30 with ExtraSlot saved as 1 and StarterPack as 0 makes cat 3 read 20.
	/// </summary>
	private void LockedComponents(){
		locked = true;
		bought = false;
		selected = false;
        unlockableValues = new int[unlockables.Length];
        // The bound is fixed at eight entries, whatever the array's length.
        for(int i = 0; i < 8; i++){
            unlockableValues[i] = unlockables[i] - (10 * EncryptedPlayerPrefs.GetInt("ExtraSlot") + (10 * EncryptedPlayerPrefs.GetInt("StarterPack")));
        }
        unlockableValues[unlockableValues.Length - 1] = 99;
		// Every unselected state uses 0.9; only SelectedComponents restores full size 1.
		this.transform.localScale = new Vector3(0.9f, 0.9f, 1);
		for(int i = 0; i < 2;i++){
			// The two children of child 0 are the highlight sprites, which are shown only in the
			// selected state.
			this.transform.GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
		}
		this.transform.GetChild(1).GetComponent<SpriteRenderer>().color = blueTag;
		this.transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
		this.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 14;
        // Tag text size depends on the saved language code: codes 1 and 8 get smaller text than
        // the rest.
        if(PlayerPrefs.GetInt("language") == 1){
            this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.28f;
        }else if(PlayerPrefs.GetInt("language") == 8){
            this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.24f;
        }else{
            this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.32f;
        }
		this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Locked");
		this.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = catImages[catType-1];
		this.transform.GetChild(2).GetComponent<SpriteRenderer>().material = blackWhite;
		this.transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 16;
		// The price group is hidden, but its text is still filled so the price stays current if
		// another state shows it.
		this.transform.GetChild(3).gameObject.SetActive(false);
		this.transform.GetChild(3).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceCharacters[catType-1].ToString();
		this.transform.GetChild(4).gameObject.SetActive(true);
        this.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("UnlockAt2").Replace("#",unlockableValues[catType-1].ToString());
		this.transform.GetChild(5).GetComponent<SpriteRenderer>().material = blackWhite;
		this.transform.GetChild(5).GetComponent<SpriteRenderer>().sortingOrder = 15;
		this.transform.GetChild(6).GetComponent<SpriteRenderer>().material = blackWhite;
		this.transform.GetChild(6).GetComponent<SpriteRenderer>().sortingOrder = 13;
		this.transform.GetChild(6).GetComponent<SpriteRenderer>().color = blueButtonColor;
		this.transform.GetChild(7).GetComponent<SpriteRenderer>().material = blackWhite;
		this.transform.GetChild(7).GetComponent<SpriteRenderer>().sortingOrder = 13;
		this.transform.GetChild(7).GetComponent<SpriteRenderer>().color = blueButtonColor;
		// Child 8 is shown only for cat 9. Every state method repeats this check because each one
		// may follow any other.
		if(catType == 9){
			this.transform.GetChild(8).gameObject.SetActive(true);
		}else{
			this.transform.GetChild(8).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Buyable state: the level is reached but the cat is not owned. The tag is purple and reads
	/// "Buy", the price group is shown, and the cat image stays greyscale until the cat is bought.
	/// </summary>
	private void UnlockCharacter(){
		locked = false;
		bought = false;
		inUse = false;
		selected = false;
		this.transform.localScale = new Vector3(0.9f, 0.9f, 1);
		for(int i = 0; i < 2;i++){
			this.transform.GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
		}
		this.transform.GetChild(1).GetComponent<SpriteRenderer>().color = purpleTag;
		this.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.32f;
		this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");
		this.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = catImages[catType-1];
		this.transform.GetChild(2).GetComponent<SpriteRenderer>().material = blackWhite;
		this.transform.GetChild(2).GetComponent<SpriteRenderer>().sortingOrder = 16;
		this.transform.GetChild(3).gameObject.SetActive(true);
		this.transform.GetChild(3).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceCharacters[catType-1].ToString();
		this.transform.GetChild(4).gameObject.SetActive(false);
		this.transform.GetChild(5).GetComponent<SpriteRenderer>().material = blackWhite;
		this.transform.GetChild(5).GetComponent<SpriteRenderer>().sortingOrder = 15;
		this.transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(6).GetComponent<SpriteRenderer>().color = purpleButtonColor;
		this.transform.GetChild(7).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(7).GetComponent<SpriteRenderer>().color = purpleButtonColor;
		if(catType == 9){
			this.transform.GetChild(8).gameObject.SetActive(true);
		}else{
			this.transform.GetChild(8).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Owned cat that no gear slot has chosen. It shows a blue "Equip" tag and a full-colour image.
	/// </summary>
	private void NoSelectedComponents(){
		locked = false;
		bought = true;
		inUse = false;
		selected = false;
		this.transform.localScale = new Vector3(0.9f, 0.9f, 1);
		for(int i = 0; i < 2;i++){
			this.transform.GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
		}
		this.transform.GetChild(1).GetComponent<SpriteRenderer>().color = blueTag;
		this.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.32f;
		this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Equip");
		this.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = catImages[catType-1];
		this.transform.GetChild(2).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(3).gameObject.SetActive(false);
		this.transform.GetChild(3).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceCharacters[catType-1].ToString();
		this.transform.GetChild(4).gameObject.SetActive(false);
		this.transform.GetChild(5).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(6).GetComponent<SpriteRenderer>().color = blueButtonColor;
		this.transform.GetChild(7).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(7).GetComponent<SpriteRenderer>().color = blueButtonColor;
		if(catType == 9){
			this.transform.GetChild(8).gameObject.SetActive(true);
		}else{
			this.transform.GetChild(8).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Owned cat already chosen by another gear slot. The tag is greyscale and reads "InUse", and
	/// OnMouseUp refuses to equip the cat while inUse is true.
	/// </summary>
	private void InUseComponents(){
		locked = false;
		bought = true;
		inUse = true;
		selected = false;
		this.transform.localScale = new Vector3(0.9f, 0.9f, 1);
		for(int i = 0; i < 2;i++){
			this.transform.GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
		}
		this.transform.GetChild(1).GetComponent<SpriteRenderer>().color = blueTag;
		this.transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
		this.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 14;
		this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.32f;
		this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("InUse");
		this.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = catImages[catType-1];
		this.transform.GetChild(2).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(3).gameObject.SetActive(false);
		this.transform.GetChild(3).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceCharacters[catType-1].ToString();
		this.transform.GetChild(4).gameObject.SetActive(false);
		this.transform.GetChild(5).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(6).GetComponent<SpriteRenderer>().color = blueButtonColor;
		this.transform.GetChild(7).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(7).GetComponent<SpriteRenderer>().color = blueButtonColor;
		if(catType == 9){
			this.transform.GetChild(8).gameObject.SetActive(true);
		}else{
			this.transform.GetChild(8).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Selected state: full scale, highlight sprites shown and a green "Ready" tag.
	/// </summary>
	private void SelectedComponents(){
		locked = false;
		bought = true;
		inUse = false;
		selected = true;
		this.transform.localScale = new Vector3(1f, 1f, 1);
		for(int i = 0; i < 2;i++){
			this.transform.GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
		}
		this.transform.GetChild(1).GetComponent<SpriteRenderer>().color = greenTag;
		this.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.32f;
		this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ready");
		this.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = catImages[catType-1];
		this.transform.GetChild(2).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(3).gameObject.SetActive(false);
		this.transform.GetChild(3).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceCharacters[catType-1].ToString();
		this.transform.GetChild(4).gameObject.SetActive(false);
		this.transform.GetChild(5).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(6).GetComponent<SpriteRenderer>().color = blueButtonColor;
		this.transform.GetChild(7).GetComponent<SpriteRenderer>().material = pixelPerfect;
		this.transform.GetChild(7).GetComponent<SpriteRenderer>().color = blueButtonColor;
		// The description key uses the saved selection, not catType. OnMouseUp therefore saves the
		// new selection before calling this; in the other order, the previous cat's text would
		// show.
		this.catDescription.Text = LocalizationText.GetText("CatDescription" + EncryptedPlayerPrefs.GetInt("CatSelected"+gearCat));
		if(catType == 9){
			this.transform.GetChild(8).gameObject.SetActive(true);
		}else{
			this.transform.GetChild(8).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Chooses the button's state in this order: locked, buyable, selected for this slot, in use
	/// elsewhere, or free to equip. Example: level 12, a threshold of 20 and a saved "CatCharacter"
	/// value of 0 give the locked state, while an owned cat skips the level check entirely.
	/// </summary>
	public void CatLogic(){
        unlockableValues = new int[unlockables.Length];
        for(int i = 0; i < 8; i++){
            unlockableValues[i] = unlockables[i] - (10 * EncryptedPlayerPrefs.GetInt("ExtraSlot") + (10 * EncryptedPlayerPrefs.GetInt("StarterPack")));
        }
        unlockableValues[unlockableValues.Length - 1] = 99;
		// Only the pass where i equals catType does any work, so a catType outside 1 to 9 leaves
		// the button's previous look unchanged.
		for(int i = 1; i < 10; i++){
			if(i == catType){
				// The level lock applies only while the cat's ownership value is 0; an owned cat
				// is never shown as locked.
				if(EncryptedPlayerPrefs.GetInt("Level") < unlockableValues[i-1] && EncryptedPlayerPrefs.GetInt("CatCharacter" + i) == 0){
					LockedComponents();
				}else if(EncryptedPlayerPrefs.GetInt("CatCharacter" + i) == 0){
					UnlockCharacter();
				}else if(EncryptedPlayerPrefs.GetInt("CatSelected"+gearCat) == catType){
					SelectedComponents();
				}else{
					int numberUse = 0;
					// Counts the other gear slots (1 to 3, excluding this one) whose saved
					// selection is this cat. Example: gearCat 2 and catType 5, with slot 1's
					// selection saved as 5, gives numberUse 1 and the in-use state.
					for(int j = 1; j < 4; j++){
						if(j != gearCat){
							if(EncryptedPlayerPrefs.GetInt("CatSelected"+j) == catType){
								numberUse ++;
							}
						}
					}
					if(numberUse == 0){
						NoSelectedComponents();
					}else{
						InUseComponents();
					}
				}		
			}
		}
	}

	/// <summary>
	/// Fills the shared description banner for a locked or unbought cat and opens it. OnMouseUp
	/// starts this only in those two cases; for an owned cat neither branch runs and the banner
	/// keeps its previous content.
	/// </summary>
	IEnumerator ActivateBanner(){
        unlockableValues = new int[unlockables.Length];
        for(int i = 0; i < 8; i++){
            unlockableValues[i] = unlockables[i] - (10 * EncryptedPlayerPrefs.GetInt("ExtraSlot") + (10 * EncryptedPlayerPrefs.GetInt("StarterPack")));
        }
        unlockableValues[unlockableValues.Length - 1] = 99;	
		cancelDescription.GetComponent<CancelDescription>().catBool = true;
		// Disables every 2D collider under the ancestor four levels up, so nothing else can be
		// tapped while the banner is open.
		Collider2D[] col2Deve = this.transform.parent.parent.parent.parent.GetComponentsInChildren<Collider2D>(); 
		foreach(Collider2D c in col2Deve)
		{
		    c.enabled = false;
		}
		// Locked case: the confirm button gets the locked flag and an "Ok" label. The jewel and
		// price are hidden in favour of the lock text in child 2, and the description joins
		// "ReachLevel", the adjusted level and "ToUnlock".
		if(locked){
			confirmButton.GetComponent<ConfirmButton>().locked = true;

			if(PlayerPrefs.GetInt("language") == 6){
				this.confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
			}else{
				this.confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
			}
			this.confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ok");
			this.titleText.Text =LocalizationText.GetText("ItsLocked");
			this.titleText.Size = 0.96f;
			this.equipComponents.gameObject.SetActive(false);
			this.catComponents.gameObject.SetActive(true);
			this.catComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
			this.catComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = catImages[catType-1];
			this.catComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
			this.catComponents.transform.GetChild(2).GetComponent<SpriteRenderer>().material = blackWhite;
			this.catComponents.transform.GetChild(3).GetComponent<SpriteRenderer>().material = blackWhite;
			this.climateCircle.gameObject.SetActive(false);
			this.centralTag.transform.GetChild(0).gameObject.SetActive(false);
			this.centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = jewelImage;
			this.centralTag.transform.GetChild(1).gameObject.SetActive(false);
			this.centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceCharacters[catType-1].ToString();
			this.centralTag.transform.GetChild(2).gameObject.SetActive(true);
			// Font sizes for the lock text are picked by saved language code; codes other than 0,
			// 1, 6 and 8 get the largest size.
			if(PlayerPrefs.GetInt("language") == 0 || PlayerPrefs.GetInt("language") == 6){
				this.centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.32f;
			}else if(PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 8){
				this.centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.28f;
			}else{
				this.centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.41f;

			}
			this.centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = blackWhite;
			this.centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
			this.centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = blackWhite;
			this.nameItem.Text = nameCats[catType-1];
            this.descriptionText.Text = LocalizationText.GetText("ReachLevel") + unlockableValues[catType-1] + LocalizationText.GetText("ToUnlock");
			if(PlayerPrefs.GetInt("language") == 6){
				this.descriptionText.Size = 0.36f;
			}else{
				this.descriptionText.Size = 0.416f;
			}
		}else if(!bought){
			confirmButton.GetComponent<ConfirmButton>().buy = true;
			confirmButton.GetComponent<ConfirmButton>().priceCost = priceCharacters[catType-1];
			confirmButton.GetComponent<ConfirmButton>().buyType = 1;
			confirmButton.GetComponent<ConfirmButton>().gearcat = gearCat;
			confirmButton.GetComponent<ConfirmButton>().buyNumber = catType;
			if(PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 7){
				this.confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
			}else if(PlayerPrefs.GetInt("language") == 9){
				this.confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.59f;
			}else{
				this.confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
			}
			this.confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");
			if(PlayerPrefs.GetInt("language") == 6){
                this.titleText.Size = 0.82f;
            }else if(PlayerPrefs.GetInt("language") == 10){
                this.titleText.Size = 0.76f;
            }else{
                this.titleText.Size = 0.96f;
            }
			this.titleText.Text = LocalizationText.GetText("BuythisItem");
			this.equipComponents.gameObject.SetActive(false);
			this.catComponents.gameObject.SetActive(true);
			this.catComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
			this.catComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = catImages[catType-1];
			this.catComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
			this.catComponents.transform.GetChild(2).GetComponent<SpriteRenderer>().material = pixelPerfect;
			this.catComponents.transform.GetChild(3).GetComponent<SpriteRenderer>().material = pixelPerfect;
			this.climateCircle.gameObject.SetActive(false);
			this.centralTag.transform.GetChild(0).gameObject.SetActive(true);
			this.centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = jewelImage;
			this.centralTag.transform.GetChild(1).gameObject.SetActive(true);
			this.centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceCharacters[catType-1].ToString();
			this.centralTag.transform.GetChild(2).gameObject.SetActive(false);
			this.centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.32f;
			this.centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = pixelPerfect;
			this.centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
			this.centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = pixelPerfect;
			this.nameItem.Text = nameCats[catType-1];
			this.descriptionText.Text = LocalizationText.GetText("CatDescription" + (catType));
		}
		// The banner always opens with sound 0, after either branch has filled its content.
		GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
		this.descriptionGearBanner.SetActive(true);
		this.descriptionGearBanner.GetComponent<Animator>().SetBool("Grow", true);
		this.fadeOverGearEquipment.SetBool("Fade",true);
		// These two colliders are enabled after the collider sweep above, so they stay clickable
		// even if that sweep disabled them.
		this.confirmButton.GetComponent<BoxCollider2D>().enabled = true;
		this.cancelDescription.GetComponent<CircleCollider2D>().enabled = true;

		// The wait is the coroutine's last step, so all the setup above runs in the same frame
		// that StartCoroutine is called.
		yield return new WaitForSeconds(0.3f);
	}

	/// <summary>
	/// Press feedback shrinks the current scale. OnMouseUp then sets an absolute scale, so repeated
	/// presses do not compound.
	/// </summary>
	private void OnMouseDown () {
		this.transform.localScale *= 0.9f;
	}

	/// <summary>
	/// Locked and unbought cats open the banner. An owned cat is equipped only if it is not already
	/// this slot's selection and not in use by another slot; otherwise the tap only resets the
	/// scale.
	/// </summary>
	private void OnMouseUp () {
		if(locked){
			StartCoroutine(ActivateBanner());	
		}else if(!bought){
			StartCoroutine(ActivateBanner());	
		}else{
			if(EncryptedPlayerPrefs.GetInt("CatSelected"+gearCat) != catType && !inUse){
				EncryptedPlayerPrefs.SetInt("CatSelected"+gearCat, catType);
				int i = 0;
				// Random.Range with integer bounds excludes the upper bound, so this picks sound 1
				// or 2.
				i = Random.Range (1, 3);	
				GetComponent<AudioFromAnim>().PlayAudioSFX(i, 1);
				// Scans the first three children of the grandparent, each holding a button as its
				// child 0, and returns the currently selected one to the equip look. It does not
				// compute the in-use state.
				for(int j = 0; j < 3; j++){
					if(this.transform.parent.parent.GetChild(j).GetChild(0).GetComponent<CatCharacterButton>().selected){
						this.transform.parent.parent.GetChild(j).GetChild(0).transform.localScale = new Vector3(0.9f, 0.9f, 1);
						for(int k = 0; k < 2;k++){
							this.transform.parent.parent.GetChild(j).GetChild(0).GetChild(0).GetChild(k).GetComponent<SpriteRenderer>().enabled = false;
						}
						this.transform.parent.parent.GetChild(j).GetChild(0).GetComponent<CatCharacterButton>().selected = false;
						this.transform.parent.parent.GetChild(j).GetChild(0).GetChild(1).GetComponent<SpriteRenderer>().color = blueTag;
						this.transform.parent.parent.GetChild(j).GetChild(0).GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Equip");
					}
				}
				// The save value is already updated here, so the slot's puppet is rebuilt with the
				// new cat.
				this.puppets[gearCat-1].BuildCat();
				SelectedComponents();
			}
		}
		// Sets an absolute scale that undoes the shrink from OnMouseDown: 1 for the selected
		// button, 0.9 for any other.
		if(selected){
			this.transform.localScale = new Vector3(1f, 1f, 1);	
		
		}else{
			this.transform.localScale = new Vector3(0.9f, 0.9f, 1);	
		}
	}
}
