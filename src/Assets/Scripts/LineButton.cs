/*
 * Drives one fishing-line button in the gear shop for the gear slot `gearCat`. `LineLogic` reads
 * saved progress: player level, VIP value, whether the line is owned, its remaining life and which
 * line the slot has selected. From these it picks one of five styling methods. Each of those sets
 * the `locked`/`bought`/`broken`/`selected` flags together and restyles the button's children by
 * fixed index (0–7), so the prefab's child order must not change. A tap (`OnMouseDown` then
 * `OnMouseUp`) branches on those same flags. For a locked, unbought or broken line it opens the
 * description banner through the `ActivateBanner` coroutine, which loads `ConfirmButton` with the
 * buy or repair data. For an owned, working line it saves it as the slot's selection, resets the
 * previously selected sibling and restyles this button as selected.
 */
using UnityEngine;
using System.Collections;

public class LineButton : MonoBehaviour {
    //Buttons listed in fishing rod// Set Colors from this file for faster Set Colors
    Color purpleButtonColor = new Color(224.0f / 255.0f, 216.0f / 255.0f, 237.0f / 255.0f, 255.0f / 255.0f);
    Color blueButtonColor = new Color(203.0f / 255.0f, 236.0f / 255.0f, 229.0f / 255.0f, 255.0f / 255.0f);
    Color redButtonColor = new Color(237.0f / 255.0f, 216.0f / 255.0f, 223.0f / 255.0f, 255.0f / 255.0f);
    Color purpleTag = new Color(127.0f / 255.0f, 99.0f / 255.0f, 185.0f / 255.0f, 255.0f / 255.0f);
    Color redTag = new Color(202.0f / 255.0f, 1.0f / 255.0f, 105.0f / 255.0f, 255.0f / 255.0f);
    Color greenTag = new Color(113.0f / 255.0f, 188.0f / 255.0f, 95.0f / 255.0f, 255.0f / 255.0f);
    Color blueTag = new Color(1.0f / 255.0f, 172.0f / 255.0f, 200.0f / 255.0f, 255.0f / 255.0f);
    Color grayOutline = new Color(122.0f / 255.0f, 122.0f / 255.0f, 122.0f / 255.0f, 255.0f / 255.0f);
    Color blueOutLine = new Color(0.0f / 255.0f, 169.0f / 255.0f, 198.0f / 255.0f, 255.0f / 255.0f);
    /// <summary>
    /// Captured in `Start` and restored in `OnMouseUp`, undoing the 0.8 shrink applied in
    /// `OnMouseDown`.
    /// </summary>
    Vector3 originalSize;
    //Different Variables
    public int gearCat;
    public int lineType;
    /// <summary>
    /// Only used when opening a broken line: copied into `ConfirmButton.maxLineLife` for the
    /// repair.
    /// </summary>
    public int maxLifeLine;
    /// <summary>
    /// These four flags are always written together by one of the five styling methods, and
    /// `OnMouseUp` and `ActivateBanner` branch on them, so they are only valid after `LineLogic`
    /// has run.
    /// </summary>
    public bool locked;
    public bool bought;
    public bool broken;
    public bool selected;
    //Buttons listed in Container Fishing// Set from father objects
    public GameObject baitButton;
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
    public Sprite coinImage;
    public EasyFontTextMesh titleText;
    public EasyFontTextMesh nameItem;
    public EasyFontTextMesh descriptionText;
    public Animator fadeOverGearEquipment;
    public Material pixelPerfect;
    public Material blackWhite;
    /// <summary>
    /// Player level needed per line, indexed by `lineType - 1`; also substituted into the locked
    /// texts.
    /// </summary>
    public int[] unlockables;
    public int[] priceBuy;
    public int[] priceRepair;
    public Sprite[] fixedLine;
    public Sprite[] brokenLine;
    /// <summary>
    /// Indexed by the saved `SlotSelectedLine` value minus one rather than by `lineType`, so it
    /// must hold an entry for every selectable line.
    /// </summary>
    public Gradient[] lineColors;
    public GearOption gearButton;
    public Sprite lineBuoy;

    /// <summary>
    /// Runs on every enable, so the button re-reads saved progress each time the panel is shown
    /// instead of keeping stale flags.
    /// </summary>
    void OnEnable() {
        LineLogic();
        // The name text (child 3) is drawn smaller for language index 10 and at 0.284 otherwise.
        if (PlayerPrefs.GetInt("language") == 10) {
            this.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Size = 0.2f;
        } else {
            this.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Size = 0.284f;
        }
    }
    void Start() {
        // Stored once, before any tap can shrink the button.
        originalSize = transform.localScale;
    }
    /// <summary>
    /// Greyed-out state for a line above the player's level: all key sprites switch to the
    /// `blackWhite` material and get raised sorting orders (14–16).
    /// </summary>
    void LockedComponents() {
        locked = true;
        bought = false;
        broken = false;
        selected = false;
        this.GetComponent<SpriteRenderer>().material = blackWhite;
        this.GetComponent<SpriteRenderer>().sortingOrder = 14;
        this.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        this.transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
        this.transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 16;
        // Label size for the "Locked" tag depends on language index: 1 and 8 get smaller sizes,
        // all others 0.25.
        if (PlayerPrefs.GetInt("language") == 1) {
            this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.23f;
        } else if (PlayerPrefs.GetInt("language") == 8) {
            this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.18f;
        } else {
            this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
        }
        this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Locked");
        this.transform.GetChild(2).gameObject.SetActive(true);
        this.transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = grayOutline;
        this.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("UnlockAt2").Replace("#", unlockables[lineType - 1].ToString());
        this.transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = grayOutline;
        this.transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
        this.transform.GetChild(4).GetComponent<SpriteRenderer>().sortingOrder = 16;
        // The price group is hidden, but its text is still filled so it is current if another
        // state shows it.
        this.transform.GetChild(5).gameObject.SetActive(false);
        this.transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
        this.transform.GetChild(6).GetComponent<SpriteRenderer>().material = blackWhite;
        this.transform.GetChild(6).GetComponent<SpriteRenderer>().sortingOrder = 15;
        this.transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedLine[lineType - 1];
        // Every life segment under child 4 is drawn grey, whatever life is saved.
        for (int i = 0; i < this.transform.GetChild(4).childCount; i++) {
            this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
            this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = blackWhite;
            this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = 16;
        }
    }
    /// <summary>
    /// Purchasable state: the level is met but the slot does not own the line. Purple styling, a
    /// "Buy" tag and the price group shown.
    /// </summary>
    void UnlockComponents() {
        locked = false;
        bought = false;
        broken = false;
        selected = false;
        this.GetComponent<SpriteRenderer>().material = pixelPerfect;
        this.GetComponent<SpriteRenderer>().color = purpleButtonColor;
        this.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        this.transform.GetChild(1).GetComponent<SpriteRenderer>().color = purpleTag;
        this.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
        this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
        this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");
        this.transform.GetChild(2).gameObject.SetActive(false);
        this.transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = purpleTag;
        this.transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        this.transform.GetChild(4).GetComponent<SpriteRenderer>().color = purpleTag;
        this.transform.GetChild(5).gameObject.SetActive(true);
        this.transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
        // The line icon keeps the grey material here, which marks the line as not owned even
        // though the button itself is coloured.
        this.transform.GetChild(6).GetComponent<SpriteRenderer>().material = blackWhite;
        this.transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedLine[lineType - 1];
        for (int i = 0; i < this.transform.GetChild(4).childCount; i++) {
            this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = purpleTag;
            this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = pixelPerfect;
        }
    }
    /// <summary>
    /// Owned line with no life left: red styling and a "Repair" tag, child 2 showing "Broken", and
    /// the broken-line sprite.
    /// </summary>
    void BrokenComponents() {
        locked = false;
        bought = true;
        broken = true;
        selected = false;
        this.GetComponent<SpriteRenderer>().material = pixelPerfect;
        this.GetComponent<SpriteRenderer>().color = redButtonColor;
        this.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        this.transform.GetChild(1).GetComponent<SpriteRenderer>().color = redTag;
        this.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
        this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
        this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Repair");
        this.transform.GetChild(2).gameObject.SetActive(true);
        this.transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = redTag;
        this.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Broken");
        this.transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = redTag;
        this.transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        this.transform.GetChild(4).GetComponent<SpriteRenderer>().color = redTag;
        this.transform.GetChild(5).gameObject.SetActive(false);
        this.transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
        this.transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
        this.transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = brokenLine[lineType - 1];
        // All life segments are greyed, matching a life of zero or less.
        for (int i = 0; i < this.transform.GetChild(4).childCount; i++) {
            this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
            this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = blackWhite;
        }
    }
    /// <summary>
    /// Owned, working line that is not the slot's current selection: blue styling with an "Equip"
    /// tag.
    /// </summary>
    void NoSelectedComponents() {
        locked = false;
        bought = true;
        broken = false;
        selected = false;
        this.GetComponent<SpriteRenderer>().material = pixelPerfect;
        this.GetComponent<SpriteRenderer>().color = blueButtonColor;
        this.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
        this.transform.GetChild(1).GetComponent<SpriteRenderer>().color = blueTag;
        this.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
        // Language indexes 5 and 8 get a smaller "Equip" label; the same rule is repeated in
        // `OnMouseUp` when a sibling is reset to this look.
        if (PlayerPrefs.GetInt("language") == 5 || PlayerPrefs.GetInt("language") == 8) {
            this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.22f;
        } else {
            this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
        }
        this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Equip");
        this.transform.GetChild(2).gameObject.SetActive(false);
        this.transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = blueOutLine;
        this.transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        this.transform.GetChild(4).GetComponent<SpriteRenderer>().color = blueTag;
        this.transform.GetChild(5).gameObject.SetActive(false);
        this.transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
        this.transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
        this.transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedLine[lineType - 1];
        // Lights the first N life segments, where N is the saved life. `i <= life - 1` is the same
        // as `i < life`; for example, with life 3 and five segments, indices 0–2 get
        // `pixelPerfect` and 3–4 get `blackWhite`.
        for (int i = 0; i < this.transform.GetChild(4).childCount; i++) {
            if (i <= EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "LineLife" + lineType) - 1) {
                this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
                this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = pixelPerfect;
            } else {
                this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
                this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = blackWhite;
            }
        }
    }
    /// <summary>
    /// Equipped state. Besides styling the button (checkmark child 0 on, green "Ready" tag, life
    /// segments as in `NoSelectedComponents`), it also updates the character preview under
    /// `puppetParent` and the ready indicators.
    /// </summary>
    void SelectedComponents() {
        locked = false;
        bought = true;
        broken = false;
        selected = true;
        this.GetComponent<SpriteRenderer>().material = pixelPerfect;
        this.GetComponent<SpriteRenderer>().color = blueButtonColor;
        this.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
        this.transform.GetChild(1).GetComponent<SpriteRenderer>().color = greenTag;
        this.transform.GetChild(1).GetComponent<SpriteRenderer>().sharedMaterial = pixelPerfect;
        this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
        this.transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ready");
        this.transform.GetChild(2).gameObject.SetActive(false);
        this.transform.GetChild(3).GetComponent<EasyFontTextMesh>().OutlineColor = blueOutLine;
        this.transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        this.transform.GetChild(4).GetComponent<SpriteRenderer>().color = blueTag;
        this.transform.GetChild(5).gameObject.SetActive(false);
        this.transform.GetChild(5).GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
        this.transform.GetChild(6).GetComponent<SpriteRenderer>().material = pixelPerfect;
        this.transform.GetChild(6).GetComponent<SpriteRenderer>().sprite = fixedLine[lineType - 1];
        for (int i = 0; i < this.transform.GetChild(4).childCount; i++) {
            if (i <= EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "LineLife" + lineType) - 1) {
                this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
                this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = pixelPerfect;
            } else {
                this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().color = blueTag;
                this.transform.GetChild(4).GetChild(i).GetComponent<SpriteRenderer>().material = blackWhite;
            }
        }
        // The preview's line object is only switched on when the slot has a rod (saved rod value
        // not 0). The bait sprite is also shown when a bait is selected (saved bait value not -1).
        if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) != 0) {
            puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
            if (EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat) != -1) {
                puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
            }
        }
        puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(5).GetComponent<SpriteRenderer>().sprite = lineBuoy;
        // The gradient is picked by the saved `SlotSelectedLine`, not by `lineType`. Callers must
        // have saved the selection first: `LineLogic` only comes here when the two are equal, and
        // `OnMouseUp` writes it beforehand.
        puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineRenderer>().colorGradient = lineColors[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) - 1];
        // Re-checks whether the whole loadout is ready now that a line is equipped, then stops the
        // gear button's "Toing" animation and resets its sprite.
        readyButton.CheckGear();
        gearButton.GetComponent<Animator>().SetBool("Toing", false);
        gearButton.GetComponent<SpriteRenderer>().sprite = gearButton.normal;
        readyMark.enabled = true;
    }
    /// <summary>
    /// Picks exactly one styling method for this button. The loop over 1–6 acts only on the
    /// iteration equal to `lineType`, so at most one branch runs per call. The checks run in a
    /// fixed priority: level, then ownership, then remaining life, then selection. For example, at
    /// level 4 with a threshold of 5, the line shows as locked even if saved data marks it as
    /// owned.
    /// </summary>
    public void LineLogic() {
        for (int i = 1; i < 7; i++) {
            if (i < 6) {
                if (lineType == i) {
                    if (EncryptedPlayerPrefs.GetInt("Level") < unlockables[i - 1]) {
                        LockedComponents();
                    } else if (EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "Line" + lineType) == 0) {
                        UnlockComponents();
                    } else if (EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "LineLife" + lineType) <= 0) {
                        BrokenComponents();
                    } else if (EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) == lineType) {
                        SelectedComponents();
                    } else {
                        NoSelectedComponents();
                    }
                }
            } else if (lineType == 6) {
                if (EncryptedPlayerPrefs.GetInt("VIPMember") >= 2000) {
                    if (EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "LineLife" + lineType) <= 0) {
                        BrokenComponents();
                    } else if (EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) == lineType) {
                        SelectedComponents();
                    } else {
                        NoSelectedComponents();
                    }
                } else {
                    if (EncryptedPlayerPrefs.GetInt("Level") < unlockables[i - 1]) {
                        LockedComponents();
                    } else if (EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "Line" + lineType) == 0) {
                        UnlockComponents();
                    } else if (EncryptedPlayerPrefs.GetInt("Slot" + gearCat + "LineLife" + lineType) <= 0) {
                        BrokenComponents();
                    } else if (EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) == lineType) {
                        SelectedComponents();
                    } else {
                        NoSelectedComponents();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Fills and opens the shared description banner for a locked, unbuyable-yet or broken line,
    /// then after 0.3 s re-enables tutorial-specific colliders. It branches on the flags in the
    /// same order as `OnMouseUp`.
    /// </summary>
    IEnumerator ActivateBanner() {
        cancelDescription.GetComponent<CancelDescription>().linesBool = true;
        // Disables every 2D collider under the grandparent, including this button's own, so
        // nothing else in the gear panel can be tapped while the banner is open.
        foreach (Collider2D IDColliders in this.transform.parent.parent.GetComponentsInChildren<Collider2D>()) {
            IDColliders.enabled = false;
        }
        // Locked: the confirm button becomes an "Ok" with its `locked` flag set. The coin and
        // price are hidden in favour of child 2 of the central tag, everything is greyed, and the
        // description names the level required.
        if (locked) {
            confirmButton.GetComponent<ConfirmButton>().locked = true;
            if (PlayerPrefs.GetInt("language") == 6) {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
            } else {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
            }
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ok");
            titleText.Text = LocalizationText.GetText("ItsLocked");
            titleText.Size = 0.96f;
            equipComponents.gameObject.SetActive(true);
            equipComponents.transform.GetChild(0).localScale = Vector3.one;
            equipComponents.transform.GetChild(0).localPosition = new Vector3(0.15f, 0.06f, 0.0f);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = fixedLine[lineType - 1];
            equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
            equipComponents.transform.GetChild(2).gameObject.SetActive(false);
            equipComponents.transform.GetChild(3).gameObject.SetActive(false);
            catComponents.gameObject.SetActive(false);
            climateCircle.gameObject.SetActive(false);
            centralTag.transform.GetChild(0).gameObject.SetActive(false);
            centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;
            centralTag.transform.GetChild(1).gameObject.SetActive(false);
            centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
            centralTag.transform.GetChild(2).gameObject.SetActive(true);
            if (PlayerPrefs.GetInt("language") == 1) {
                centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.35f;
            } else if (PlayerPrefs.GetInt("language") == 8) {
                centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.3f;
            } else {
                centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.41f;
            }
            centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = blackWhite;
            centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
            centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = blackWhite;
            nameItem.Text = this.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text;
            descriptionText.Text = LocalizationText.GetText("ReachLevel") + unlockables[lineType - 1] + LocalizationText.GetText("ToUnlock");
        } else if (!bought) {
            confirmButton.GetComponent<ConfirmButton>().buy = true;
            confirmButton.GetComponent<ConfirmButton>().priceCost = priceBuy[lineType - 1];
            confirmButton.GetComponent<ConfirmButton>().buyType = 3;
            confirmButton.GetComponent<ConfirmButton>().gearcat = gearCat;
            confirmButton.GetComponent<ConfirmButton>().buyNumber = lineType;
            if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 7) {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
            } else {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
            }
            if (PlayerPrefs.GetInt("language") == 6) {
                titleText.Size = 0.82f;
            } else if (PlayerPrefs.GetInt("language") == 10) {
                titleText.Size = 0.76f;
            } else {
                titleText.Size = 0.96f;
            }
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");
            titleText.Text = LocalizationText.GetText("BuythisItem");
            equipComponents.gameObject.SetActive(true);
            equipComponents.transform.GetChild(0).localScale = Vector3.one;
            equipComponents.transform.GetChild(0).localPosition = new Vector3(0.15f, 0.06f, 0.0f);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = fixedLine[lineType - 1];
            equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
            equipComponents.transform.GetChild(2).gameObject.SetActive(false);
            equipComponents.transform.GetChild(3).gameObject.SetActive(false);
            catComponents.gameObject.SetActive(false);
            climateCircle.gameObject.SetActive(false);
            centralTag.transform.GetChild(0).gameObject.SetActive(true);
            centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;
            centralTag.transform.GetChild(1).gameObject.SetActive(true);
            centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[lineType - 1].ToString("N0");
            centralTag.transform.GetChild(2).gameObject.SetActive(false);
            centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.41f;
            centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = pixelPerfect;
            nameItem.Text = this.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text;
            descriptionText.Text = LocalizationText.GetText("LineDescription" + lineType);
        } else if (broken) {
            // Label width varies by language: indexes 1, 7 and 8 get 0.5, indexes 5 and 2 get
            // 0.45, index 6 gets 0.43, and all others 0.63.
            if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 7 || PlayerPrefs.GetInt("language") == 8) {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
            } else if (PlayerPrefs.GetInt("language") == 5 || PlayerPrefs.GetInt("language") == 2) {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.45f;
            } else if (PlayerPrefs.GetInt("language") == 6) {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.43f;
            } else {
                confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
            }
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Repair");
            titleText.Text = LocalizationText.GetText("ItsBroken");
            titleText.Size = 0.96f;
            equipComponents.gameObject.SetActive(true);
            confirmButton.GetComponent<ConfirmButton>().repair = true;
            confirmButton.GetComponent<ConfirmButton>().priceCost = priceRepair[lineType - 1];
            confirmButton.GetComponent<ConfirmButton>().buyType = 3;
            confirmButton.GetComponent<ConfirmButton>().gearcat = gearCat;
            confirmButton.GetComponent<ConfirmButton>().buyNumber = lineType;
            confirmButton.GetComponent<ConfirmButton>().maxLineLife = maxLifeLine;
            equipComponents.transform.GetChild(0).localScale = Vector3.one;
            equipComponents.transform.GetChild(0).localPosition = new Vector3(0.15f, 0.06f, 0.0f);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = brokenLine[lineType - 1];
            equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
            equipComponents.transform.GetChild(2).gameObject.SetActive(false);
            equipComponents.transform.GetChild(3).gameObject.SetActive(false);
            catComponents.gameObject.SetActive(false);
            climateCircle.gameObject.SetActive(false);
            centralTag.transform.GetChild(0).gameObject.SetActive(true);
            centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;
            centralTag.transform.GetChild(1).gameObject.SetActive(true);
            centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceRepair[lineType - 1].ToString();
            centralTag.transform.GetChild(2).gameObject.SetActive(false);
            centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.41f;
            centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = pixelPerfect;
            nameItem.Text = this.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text;
            descriptionText.Text = LocalizationText.GetText("BrokenDescription");
        }
        // Common to all three branches: play sound 0, grow the banner and fade the gear view.
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        descriptionGearBanner.SetActive(true);
        descriptionGearBanner.GetComponent<Animator>().SetBool("Grow", true);
        fadeOverGearEquipment.SetBool("Fade", true);
        // The tutorial colliders are only re-enabled after the banner's grow animation has had 0.3
        // s to run.
        yield return new WaitForSeconds(0.3f);
        // Tutorial step 2 enables only the confirm button and its child 1. Step 9 enables both
        // confirm and cancel.
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 2) {
            confirmButton.GetComponent<BoxCollider2D>().enabled = true;
            confirmButton.transform.GetChild(1).gameObject.SetActive(true);
        } else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9) {
            confirmButton.GetComponent<BoxCollider2D>().enabled = true;
            cancelDescription.GetComponent<CircleCollider2D>().enabled = true;
        }
    }
    /// <summary>
    /// The animator is turned off first so it cannot overwrite the 0.8 press scale on the next
    /// frame.
    /// </summary>
    void OnMouseDown() {
        this.GetComponent<Animator>().enabled = false;
        this.transform.localScale *= 0.8f;
    }
    /// <summary>
    /// Restores the saved scale and turns the animator back on, then acts on the flags that
    /// `LineLogic` set: locked, unbought and broken lines open the banner, while an owned, working
    /// line that is not yet selected gets equipped.
    /// </summary>
    void OnMouseUp() {
        this.transform.localScale = originalSize;
        this.GetComponent<Animator>().enabled = true;
        if (locked) {
            StartCoroutine(ActivateBanner());
        } else if (!bought) {
            StartCoroutine(ActivateBanner());
        } else if (broken) {
            StartCoroutine(ActivateBanner());
            if (lineType == 1) {
                this.transform.GetChild(7).gameObject.SetActive(false);
            }
        } else if (EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) != lineType) {
            GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);
            // Saved before `SelectedComponents` runs, because that method reads this key to choose
            // the line gradient.
            EncryptedPlayerPrefs.SetInt("SlotSelectedLine" + gearCat, lineType);
            // Assumes the parent's first six children each carry a `LineButton`. The previously
            // selected one is switched to the "Equip" look in place rather than through
            // `NoSelectedComponents`, so its life segments are left as they were.
            for (int i = 0; i < 6; i++) {
                if (transform.parent.GetChild(i).GetComponent<LineButton>().selected) {
                    transform.parent.GetChild(i).GetComponent<LineButton>().selected = false;
                    transform.parent.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    transform.parent.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = blueTag;
                    if (PlayerPrefs.GetInt("language") == 5 || PlayerPrefs.GetInt("language") == 8) {
                        transform.parent.GetChild(i).GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.22f;
                    } else {
                        transform.parent.GetChild(i).GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.25f;
                    }
                    transform.parent.GetChild(i).GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Equip");
                    // The preview's line object stays visible when a rod is equipped, since a line
                    // is still selected after the swap.
                    if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) != 0) {
                        puppetParent.transform.GetChild(0).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
                    }
                }
            }
            SelectedComponents();
            // Tutorial step 3 advances to 4. This button's collider and child 7 are turned off,
            // and the bait button's collider and its children 0 and 1 are turned on, moving the
            // tutorial on to the bait choice.
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 3) {
                EncryptedPlayerPrefs.SetInt("Tutorial", 4);
                GetComponent<BoxCollider2D>().enabled = false;
                transform.GetChild(7).gameObject.SetActive(false);
                baitButton.GetComponent<BoxCollider2D>().enabled = true;
                baitButton.transform.GetChild(0).gameObject.SetActive(true);
                baitButton.transform.GetChild(1).gameObject.SetActive(true);
            }
        }
    }
}
