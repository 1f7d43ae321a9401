/*
 * Shows one bait type as a button on a gear-equipment screen and lets the player equip it or open
 * a banner to buy it or see its unlock level. BaitLogic reads the player's level, the bait
 * quantity and the bait stored for gearCat from EncryptedPlayerPrefs. It then picks one of four
 * styling methods, each of which sets the locked, empty and selected flags and restyles children
 * found by fixed index. OnMouseUp reads those flags: locked or empty buttons start ActivateBanner,
 * which fills in shared banner and confirm-button objects. Otherwise the click saves the bait as
 * the selection, clears the old selection on the sibling buttons and calls SelectedComponents.
 * SelectedComponents updates the puppet cat, the gear button and the ready check against
 * ActualClimate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaitButton : MonoBehaviour
{
    /// <summary>
    /// Scale captured in Start; OnMouseUp restores it after OnMouseDown shrank the button.
    /// </summary>
    private Vector3 originalSize;
    /// <summary>
    /// Appended to the "SelectedBait", "SlotSelectedRod" and "SlotSelectedLine" keys, so each
    /// gearCat keeps its own equipped bait, and passed to the confirm button when buying.
    /// </summary>
    public int gearCat;
    /// <summary>
    /// Index into unlockables, priceBuy, wormImages, wormBait and climateSymbols, and appended to
    /// the "BaitQuantity" key. BaitLogic only changes the display for values 0 through 7.
    /// </summary>
    public int baitType;
    /// <summary>
    /// The state methods set these three flags together. At most one is true, and all false means
    /// the bait can be equipped but is not the current one.
    /// </summary>
    public bool locked;
    public bool empty;
    public bool selected;
    public GameObject puppetParent;
    public GameObject descriptionGearBanner;
    public GameObject cancelDescription;
    public GameObject confirmButton;
    public GameObject equipComponents;
    public GameObject catComponents;
    public GameObject climateCircle;
    public GameObject centralTag;
    public GearOption gearButton;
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
    /// Level thresholds per bait type. A bait counts as locked while the stored "Level" is below
    /// its entry.
    /// </summary>
    public int[] unlockables;
    /// <summary>
    /// Coin price per bait type, shown in the banner and handed to the confirm button as the cost.
    /// </summary>
    public int[] priceBuy;
    public Sprite[] wormImages;
    public Sprite[] wormBait;
    public Sprite[] climateSymbols;
    /// <summary>
    /// The purple pair styles the empty (buy) state and the blue pair the equippable states. Green
    /// marks the ready label and yellow the "TodayBest" label.
    /// </summary>
    readonly Color purpleButtonColor = new Color(225f / 255f, 216f / 255f, 237f / 255f, 1f);
    readonly Color blueButtonColor = new Color(203f / 255f, 236f / 255f, 229f / 255f, 1f);
    readonly Color purpleColor = new Color(127f / 255f, 99f / 255f, 185f / 255f, 1f);
    readonly Color blueColor = new Color(1f / 255f, 172f / 255f, 200f / 255f, 1f);
    readonly Color greenColor = new Color(113f / 255f, 188f / 255f, 95f / 255f, 1f);
    readonly Color yellowColor = new Color(228f / 255f, 191f / 255f, 0f / 255f, 1f);

    void OnEnable()
    {
        // Init runs before BaitLogic, because BaitLogic's first step is reading encrypted values.
        EncryptedPlayerPrefs.Init();
        BaitLogic();
        // One language code gets a smaller size on the name label at child 5; every other code
        // uses 0.355.
        if (PlayerPrefs.GetInt("language") == 9)
        {
            transform.GetChild(5).GetComponent<EasyFontTextMesh>().Size = 0.27f;
        }
        else transform.GetChild(5).GetComponent<EasyFontTextMesh>().Size = 0.355f;
    }

    void Start()
    {
        // Start runs after the first OnEnable, so the scale is stored once and BaitLogic does not
        // touch it.
        originalSize = transform.localScale; // 원본 크기를 저장합니다.
    }

    /// <summary>
    /// Greys the button out with the blackWhite material and raises sorting orders. It hides the
    /// quantity label (child 2) and shows the unlock text (child 3) in its place.
    /// </summary>
    void LockedComponents()
    {
        locked = true;
        empty = false;
        selected = false;

        // The first two children of child 0 are the selection highlight sprites. Every state
        // except selected hides them.
        for (int i = 0; i < 2; i++)
        {
            transform.GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }

        transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(1).GetComponent<SpriteRenderer>().sortingOrder = 13;
        // The "Locked" label size depends on the language code, with 0.32 as the default.
        if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 2) transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.28f;
        else if (PlayerPrefs.GetInt("language") == 6) transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.26f;
        else if (PlayerPrefs.GetInt("language") == 8) transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.22f;
        else transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.32f;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Locked");
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(4).GetComponent<SpriteRenderer>().sortingOrder = 15;
        transform.GetChild(2).gameObject.SetActive(false);
        transform.GetChild(3).gameObject.SetActive(true);
        // The "#" in the localized text becomes the level threshold; for example, an unlockables
        // entry of 12 puts "12" in its place.
        transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("UnlockAt2").Replace("#", unlockables[baitType].ToString());
        // Child 6 is dimmed through its color, not the blackWhite material, since a plain grey
        // tint is enough for it.
        transform.GetChild(6).GetComponent<SpriteRenderer>().color = new Color(.4f, .4f, .4f, 1);
        transform.GetChild(6).GetComponent<SpriteRenderer>().sortingOrder = 14;
        transform.GetChild(7).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(7).GetComponent<SpriteRenderer>().sortingOrder = 12;
        transform.GetChild(8).GetComponent<SpriteRenderer>().material= blackWhite;
        transform.GetChild(8).GetComponent<SpriteRenderer>().sortingOrder = 12;
        transform.GetChild(9).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(9).GetComponent<SpriteRenderer>().sortingOrder = 14;
        transform.GetChild(9).GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(9).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 15;
        transform.GetChild(10).GetComponent<SpriteRenderer>().material= blackWhite;
        transform.GetChild(10).GetComponent<SpriteRenderer>().sortingOrder = 13;
    }

    /// <summary>
    /// Purple "Buy" styling for a bait that is unlocked but has a quantity of zero. BaitLogic only
    /// calls this when the quantity is 0, so the count label reads "x00".
    /// </summary>
    void EmptyComponents()
    {
        locked = false;
        empty = true;
        selected = false;

        for (int i = 0; i < 2; i++)
        {
            transform.GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }

        transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(1).GetComponent<SpriteRenderer>().color = purpleColor;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.26f;
        transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = purpleColor;
        // Quantity formatting shared by three states: 100 or more shows "x99". Zero becomes "x0"
        // followed by "0", so "x00". Any other value prints as is, for example 7 gives "x7".
        if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) >= 100)
        {
            transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x99";
        }
        else if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) == 0)
        {
            transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x0" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType).ToString();
        }
        else transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType).ToString();
        // Children 4, 9, 10 and child 0 of child 9 stay greyed even though the bait is unlocked.
        // Children 7 and 8 keep pixelPerfect but take the purple tint.
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(6).GetComponent<SpriteRenderer>().color = purpleColor;
        transform.GetChild(7).GetComponent<SpriteRenderer>().color = purpleButtonColor;
        transform.GetChild(8).GetComponent<SpriteRenderer>().color = purpleButtonColor;
        transform.GetChild(9).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(10).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(9).GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(3).gameObject.SetActive(false);
        transform.GetChild(7).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(8).GetComponent<SpriteRenderer>().material = pixelPerfect;
    }

    /// <summary>
    /// Styling for an unlocked, stocked bait that is not the equipped one. It uses the same child
    /// layout as the selected state, minus the highlight and the green label.
    /// </summary>
    void NoSelectedComponents()
    {
        locked = false;
        empty = false;
        selected = false;

        for (int i = 0; i < 2; i++)
        {
            transform.GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
        }
        transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
        // The label turns yellow "TodayBest" only when ActualClimate equals this baitType and is
        // neither 7 nor 8. For example, ActualClimate 3 on bait 3 is yellow, while ActualClimate 7
        // on bait 7 stays blue "Equip".
        if (EncryptedPlayerPrefs.GetInt("ActualClimate") == baitType && EncryptedPlayerPrefs.GetInt("ActualClimate") != 7 && EncryptedPlayerPrefs.GetInt("ActualClimate") != 8)
        {
            transform.GetChild(1).GetComponent<SpriteRenderer>().color = yellowColor;
            transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("TodayBest");
        }
        else
        {
            transform.GetChild(1).GetComponent<SpriteRenderer>().color = blueColor;
            transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Equip");
        }
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.26f;
        if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) >= 100)
        {
            transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x99";
        }
        else if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) == 0)
        {
            transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x0" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType).ToString();
        }
        else transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType).ToString();
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = blueColor;
        transform.GetChild(3).gameObject.SetActive(false);
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(6).GetComponent<SpriteRenderer>().color = blueColor;
        transform.GetChild(7).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(7).GetComponent<SpriteRenderer>().color = blueButtonColor;
        transform.GetChild(8).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(8).GetComponent<SpriteRenderer>().color = blueButtonColor;
        transform.GetChild(9).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(9).GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(10).GetComponent<SpriteRenderer>().material = pixelPerfect;
    }

    /// <summary>
    /// Styling for the equipped bait: highlight on and a green "Ready" label. It also pushes the
    /// choice to the puppet cat, the gear button and the ready button.
    /// </summary>
    void SelectedComponents()
    {
        locked = false;
        empty = false;
        selected = true;

        for (int i = 0; i < 2; i++)
        {
            transform.GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().enabled = true;
        }
        transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(1).GetComponent<SpriteRenderer>().color = greenColor;
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ready");
        transform.GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.26f;
        if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) >= 100)
        {
            transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x99";
        }
        else if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) == 0)
        {
            transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x0" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType).ToString();
        }
        else transform.GetChild(2).GetComponent<EasyFontTextMesh>().Text = "x" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType).ToString();
        // The bait sprite on the puppet becomes visible only when both a rod slot and a line slot
        // are stored for this gearCat and a puppet exists. The same renderer path is used in
        // OnMouseUp.
        if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) != 0 && EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) != 0
            && puppetParent.transform.childCount != 0)
        {
            puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
        }

        // The sprite is swapped whenever a puppet exists, even when rod or line is missing and the
        // renderer stays hidden.
        if (puppetParent.transform.childCount != 0)
        {
            puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(3).GetComponent<SpriteRenderer>().sprite = wormBait[baitType];
        }
        // This check reads SelectedBait rather than baitType. Both callers make them equal
        // beforehand: BaitLogic checks it, and OnMouseUp writes it just before. Climates 7 and 8
        // and baits 7 and 0 count as a match here.
        if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 8 || EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat) == 7 || EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat) == 0)
        {
            // Matching case: the gear button stops its "Toing" animation and goes back to its
            // normal sprite, and the cat leaves the wrong-bait mood.
            gearButton.GetComponent<Animator>().SetBool("Toing", false);
            gearButton.GetComponent<SpriteRenderer>().sprite = gearButton.normal;
            if (puppetParent.transform.childCount != 0)
            {
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<MissedTapCat>().wrongBait = false;
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<MissedTapCat>().BuildCatFace("o,D");
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetBool("Angry", false);
            // Coroutines are stopped before Blink restarts, so only one Blink loop runs on the
            // cat.
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<MissedTapCat>().StopAllCoroutines();
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<MissedTapCat>().StartCoroutine(puppetParent.transform.GetChild(0).GetChild(0).GetComponent<MissedTapCat>().Blink());
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat) == EncryptedPlayerPrefs.GetInt("ActualClimate"))
        {
            gearButton.GetComponent<Animator>().SetBool("Toing", false);
            gearButton.GetComponent<SpriteRenderer>().sprite = gearButton.normal;
            if (puppetParent.transform.childCount != 0)
            {
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<MissedTapCat>().wrongBait = false;
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<MissedTapCat>().BuildCatFace("o,D");
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetBool("Angry", false);
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<MissedTapCat>().StopAllCoroutines();
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<MissedTapCat>().StartCoroutine(puppetParent.transform.GetChild(0).GetChild(0).GetComponent<MissedTapCat>().Blink());
            }
        }
        else
        {
            // Mismatch case: the gear button animates with its yellowBait sprite and the cat turns
            // angry with wrongBait set.
            gearButton.GetComponent<Animator>().SetBool("Toing", true);
            gearButton.GetComponent<SpriteRenderer>().sprite = gearButton.yellowBait;
            if (puppetParent.transform.childCount != 0)
            {
            // Blink is stopped and not restarted, so the angry face built next stays on screen.
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<MissedTapCat>().StopAllCoroutines();
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<MissedTapCat>().BuildCatFace("Ò,c");
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<Animator>().SetBool("Angry", true);
            puppetParent.transform.GetChild(0).GetChild(0).GetComponent<MissedTapCat>().wrongBait = true;
            }
        }
        // CheckGear runs after the puppet and gear-button state are updated, so it sees the new
        // bait.
        readyButton.CheckGear();
        readyMark.enabled = true;
        transform.GetChild(2).gameObject.SetActive(true);
        transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = blueColor;
        transform.GetChild(3).gameObject.SetActive(false);
        transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(6).GetComponent<SpriteRenderer>().color = blueColor;
        transform.GetChild(7).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(7).GetComponent<SpriteRenderer>().color = blueButtonColor;
        transform.GetChild(8).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(8).GetComponent<SpriteRenderer>().color = blueButtonColor;
        transform.GetChild(9).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(9).GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
        transform.GetChild(10).GetComponent<SpriteRenderer>().material = pixelPerfect;
    }

    /// <summary>
    /// Priority order is locked, then empty, then selected, then equippable. For example, Level 5
    /// with a threshold of 8 shows locked even if quantity is 0. The loop only acts when baitType
    /// equals some i from 0 to 7.
    /// </summary>
    public void BaitLogic()
    {
        for (int i = 0; i < 8; i++)
        {
            if (baitType == i)
            {
                if (EncryptedPlayerPrefs.GetInt("Level") < unlockables[i])
                {
                    LockedComponents();
                }
                else if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + baitType) == 0)
                {
                    EmptyComponents();
                }
                else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat) == baitType)
                {
                    SelectedComponents();
                }
                else NoSelectedComponents();
            }
        }
    }

    /// <summary>
    /// Opens the description banner for a locked or empty bait. While it grows, every Collider2D
    /// under the grandparent is switched off so no other button reacts. The confirm and cancel
    /// colliders come back only after the delay at the end.
    /// </summary>
    IEnumerator ActivateBanner()
    {
        // Flags the cancel control that the banner was opened from a bait button.
        cancelDescription.GetComponent<CancelDescription>().baitBool = true;

        foreach (Collider2D c in transform.parent.parent.GetComponentsInChildren<Collider2D>())
        {
            c.enabled = false;
        }

        if (locked)
        {
            // Locked banner: the confirm button only acknowledges with "Ok". Every item sprite
            // takes blackWhite to match the greyed button.
            confirmButton.GetComponent<ConfirmButton>().locked = true;
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Ok");
            titleText.Text = LocalizationText.GetText("ItsLocked");
            equipComponents.gameObject.SetActive(true);
            // Position is written twice; the second value, x = 0, is the one that stays.
            equipComponents.transform.GetChild(0).localPosition = new Vector3(-0.163f, 0.111f, 0);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
            equipComponents.transform.GetChild(0).localScale = new Vector3(1.8f, 1.8f, 1f);
            equipComponents.transform.GetChild(0).localPosition = new Vector3(0, 0.111f, 0);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = wormImages[baitType];
            equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = blackWhite;
            equipComponents.transform.GetChild(2).gameObject.SetActive(true);

            equipComponents.transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = new Color(.4f, .4f, .4f, 1);
            equipComponents.transform.GetChild(3).gameObject.SetActive(true);
            equipComponents.transform.GetChild(3).GetComponent<SpriteRenderer>().material = blackWhite;
            catComponents.gameObject.SetActive(false);
            if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 2) centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.35f;
            else if (PlayerPrefs.GetInt("language") == 8) centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.3f;
            else centralTag.transform.GetChild(2).GetComponent<EasyFontTextMesh>().Size = 0.41f;
            // The climate symbol is hidden for bait types 1 and 7 in the locked banner, and for 0
            // and 7 in the empty banner below.
            if (baitType == 1 || baitType == 7)
            {
                climateCircle.gameObject.SetActive(false);
            }
            else
            {
                climateCircle.gameObject.SetActive(true);
                climateCircle.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = climateSymbols[baitType];
            }
            climateCircle.GetComponent<SpriteRenderer>().material = blackWhite;
            climateCircle.transform.GetChild(0).GetComponent<SpriteRenderer>().material = blackWhite;
            // The coin and price are hidden but still assigned. Child 2 of the tag is shown in
            // their place, with its size set per language above.
            centralTag.transform.GetChild(0).gameObject.SetActive(false);
            centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;
            centralTag.transform.GetChild(1).gameObject.SetActive(false);
            centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[baitType].ToString();
            centralTag.transform.GetChild(2).gameObject.SetActive(true);
            centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = blackWhite;
            centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = blackWhite;
            centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = blackWhite;
            // The banner reuses the name already shown on this button's child 5 label.
            nameItem.Text = transform.GetChild(5).GetComponent<EasyFontTextMesh>().Text;
            // For example, a threshold of 12 produces the "ReachLevel" text, then 12, then the
            // "ToUnlock" text.
            descriptionText.Text = LocalizationText.GetText("ReachLevel") + unlockables[baitType] + LocalizationText.GetText("ToUnlock");
        }
        else if (empty)
        {
            // Empty banner: the confirm button is armed as a purchase with this bait's price,
            // buyType 4, the gearCat and baitType as buyNumber, so confirming buys this bait for
            // this gear category.
            confirmButton.GetComponent<ConfirmButton>().buy = true;
            confirmButton.GetComponent<ConfirmButton>().priceCost = priceBuy[baitType];
            confirmButton.GetComponent<ConfirmButton>().buyType = 4;
            confirmButton.GetComponent<ConfirmButton>().gearcat = gearCat;
            confirmButton.GetComponent<ConfirmButton>().buyNumber = baitType;
            
            // The confirm label size depends on the language code, with 0.63 as the default. The
            // title size has its own per-language rule below.
            if (PlayerPrefs.GetInt("language") == 1 || PlayerPrefs.GetInt("language") == 2 || PlayerPrefs.GetInt("language") == 7) confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.5f;
            else if (PlayerPrefs.GetInt("language") == 9) confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.59f;
            else confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
            confirmButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Buy");
            if (PlayerPrefs.GetInt("language") == 7) titleText.Size = .8f;
            else titleText.Size = .96f;
            titleText.Text = LocalizationText.GetText("NeedMore");
            equipComponents.gameObject.SetActive(true);
            equipComponents.transform.GetChild(0).localPosition = new Vector3(-0.163f, 0.111f, 0);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
            equipComponents.transform.GetChild(0).localScale = new Vector3(1.8f, 1.8f, 1f) ;
            equipComponents.transform.GetChild(0).localPosition = new Vector3(0, 0.111f, 0);
            equipComponents.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = wormImages[baitType];
            equipComponents.transform.GetChild(1).GetComponent<SpriteRenderer>().material = pixelPerfect;
            equipComponents.transform.GetChild(2).gameObject.SetActive(true);

            // The outline uses an inline blue instead of blueColor, and the item sprites go back
            // to pixelPerfect.
            equipComponents.transform.GetChild(2).GetComponent<EasyFontTextMesh>().OutlineColor = new Color(0, 169f / 255f, 198f / 255f, 1);
            equipComponents.transform.GetChild(3).gameObject.SetActive(true);
            equipComponents.transform.GetChild(3).GetComponent<SpriteRenderer>().material = pixelPerfect;
            catComponents.gameObject.SetActive(false);
            if (baitType == 0 || baitType == 7)
            {
                climateCircle.gameObject.SetActive(false);
            }
            else
            {
                climateCircle.gameObject.SetActive(true);
                climateCircle.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = climateSymbols[baitType];
            }
            climateCircle.GetComponent<SpriteRenderer>().material = pixelPerfect;
            climateCircle.transform.GetChild(0).GetComponent<SpriteRenderer>().material = pixelPerfect;
            // The coin icon and price are shown here and child 2 is hidden, the reverse of the
            // locked banner.
            centralTag.transform.GetChild(0).gameObject.SetActive(true);
            centralTag.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = coinImage;
            centralTag.transform.GetChild(1).gameObject.SetActive(true);
            centralTag.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = priceBuy[baitType].ToString();
            centralTag.transform.GetChild(2).gameObject.SetActive(false);
            centralTag.transform.GetChild(3).GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(4).GetComponent<SpriteRenderer>().material = pixelPerfect;
            centralTag.transform.GetChild(5).GetComponent<SpriteRenderer>().material = pixelPerfect;
            nameItem.Text = transform.GetChild(5).GetComponent<EasyFontTextMesh>().Text;
            // The description key is built per bait type, such as "BaitDescription3".
            descriptionText.Text = LocalizationText.GetText("BaitDescription" + baitType);
        }

        descriptionGearBanner.SetActive(true);
        // The banner's parent is activated too, so the banner shows even if its container was
        // inactive.
        descriptionGearBanner.transform.parent.gameObject.SetActive(true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
        descriptionGearBanner.GetComponent<Animator>().SetBool("Grow", true);
        fadeOverGearEquipment.SetBool("Fade", true);
        // Colliders stay off for 0.3 s after the grow and fade start, so taps during that window
        // do nothing.
        yield return new WaitForSeconds(.3f);
        confirmButton.GetComponent<BoxCollider2D>().enabled = true;
        cancelDescription.GetComponent<CircleCollider2D>().enabled = true;
    }

    /// <summary>
    /// The Animator is disabled first so it cannot overwrite the scale while pressed. For example,
    /// a scale of 1 becomes 0.8.
    /// </summary>
    void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        transform.localScale *= 0.8f; // 마우스 버튼이 눌리면 크기를 줄입니다.
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize; // 마우스 버튼이 떼어지면 원래 크기로 돌아갑니다.
        // The Animator is turned back on only after the scale is restored.
        GetComponent<Animator>().enabled = true;

        // Locked and empty both open the banner; ActivateBanner itself tells them apart through
        // the flags.
        if (locked)
        {
            StartCoroutine(ActivateBanner());
        }
        else if (empty)
        {
            StartCoroutine(ActivateBanner());
        }
        else
        {
            // Tapping the bait that is already equipped does nothing: no sound and no prefs write.
            if (selected) return;
            GetComponent<AudioFromAnim>().PlayAudioSFX(1,1);
            // The choice is saved before the puppet sprite is read back from the same key. This
            // click path does not check that the puppet exists.
            EncryptedPlayerPrefs.SetInt("SelectedBait" + gearCat, baitType);
            puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(3).GetComponent<SpriteRenderer>().sprite = wormBait[EncryptedPlayerPrefs.GetInt("SelectedBait" + gearCat)];
            // Bait type 7 hides child 11 when it is equipped.
            if(baitType == 7)
            {
                transform.GetChild(11).gameObject.SetActive(false);
            }
            // Scans the first eight siblings and assumes each has a BaitButton. It clears
            // whichever one was selected, removing its highlight and flag and relabeling it the
            // way NoSelectedComponents would. This button cannot be that one, because the early
            // return above stops a selected button.
            for (int i = 0; i < 8; i++)
            {
                if (transform.parent.GetChild(i).GetComponent<BaitButton>().selected)
                {
                    for (int j = 0; j < 2; j++)
                    {
                        transform.parent.GetChild(i).GetChild(0).GetChild(j).GetComponent<SpriteRenderer>().enabled = false;
                    }
                    transform.parent.GetChild(i).GetComponent<BaitButton>().selected = false;
                    // The relabel uses the same yellow "TodayBest" versus blue "Equip" rule as
                    // NoSelectedComponents, checked against the sibling's own baitType.
                    if (EncryptedPlayerPrefs.GetInt("ActualClimate") == transform.parent.GetChild(i).GetComponent<BaitButton>().baitType && EncryptedPlayerPrefs.GetInt("ActualClimate") != 7 && EncryptedPlayerPrefs.GetInt("ActualClimate") != 8)
                    {
                        transform.parent.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = yellowColor;
                        transform.parent.GetChild(i).GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("TodayBest");
                    }
                    else
                    {
                        transform.parent.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = blueColor;
                        transform.parent.GetChild(i).GetChild(1).GetChild(0).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Equip");
                    }
                    // The puppet bait is shown again only if a sibling had been selected and rod
                    // and line are both stored for this gearCat.
                    if (EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + gearCat) != 0 && EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + gearCat) != 0)
                    {
                        puppetParent.transform.GetChild(0).GetChild(0).GetChild(9).GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                    }
                }
            }
            // Tutorial step 4 is passed by equipping a bait: the step moves to 5, child 11 is
            // hidden and the tutorial balloon is told to shrink.
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 4)
            {
                
                EncryptedPlayerPrefs.SetInt("Tutorial", 5);
                transform.GetChild(11).gameObject.SetActive(false);
                GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].GetComponent<Animator>().SetBool("Grow", false);
            }
            // Runs last, so the flags, the puppet and the ready check all reflect the newly saved
            // selection.
            SelectedComponents();
        }
    }
}
