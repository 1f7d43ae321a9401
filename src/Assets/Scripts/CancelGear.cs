/*
 * Closes the banner that shows the selected cat's gear and returns the cat puppet to its slot in
 * the main menu. DeactivateBanner(false) is used for a cancel, and DeactivateBanner(true) is used
 * when the cat is sent off after Ready. On the ready path, the persisted RodLaunches count decides
 * whether to open one follow-up banner: food, reminder, instant catch, promo or a power-up offer.
 * If none applies, the main-menu colliders are turned back on. Several follow-up banners use the
 * same pattern: activate the banner's parent, start its fade and Grow animators, play the sound
 * and enable its close collider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CancelGear : MonoBehaviour
{
    private Vector3 originalSize;
    /// <summary>
    /// One-based slot number. Every use indexes catSlots[SlotCat - 1], so 0 would throw.
    /// </summary>
    public int SlotCat;
    public GameObject mainMenu;
    public GameObject puppetParent;
    public GameObject bottleParent;
    public GameObject gearDescription;
    public GameObject foodFishBanner;
    public GameObject powerUpBanner;
    public GameObject rememberBanner;
    public GameObject instantCatchBanner;
    public SpriteRenderer plusStore;
    public PowerUpButton powerUpButton;
    public GameObject[] catSlots;
    public Sprite[] powerUpImages;
    public PromoButton promoButton;
	public Animator fadeGear;
	public Animator fadeFoodFish;
	public Animator fadePowerUps;
	public Animator fadeRemember;
	public Animator fadeInstantCatch;
	/// <summary>
	/// Reused scratch list of power-up numbers (1–6) that have a stored PowerUp value of 0.
	/// </summary>
	private List<int> choices = new List<int>();

    // Use this for initialization
    private void Start()
    {
        originalSize = transform.localScale;
    }

    // Update is called once per frame
    private void Update()
    {
        // Escape only works while this banner is grown and the gear-description banner above it is
        // not executing, so one press closes only the top banner.
        if (transform.parent.GetComponent<Animator>().GetBool("Grow") && !gearDescription.GetComponent<Execute>().execute)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                {
                    StartCoroutine(DeactivateBanner(false));
                }
            }
        }
    }

    /// <summary>
    /// powerUpNumber is 1-based and must be 1 to the length of powerUpImages. For example, 4 shows
    /// sprite 3, the key "PowerUpName4" and product "powerup4_id".
    /// </summary>
    private void PowerUpsComponents(int powerUpNumber)
    {
		powerUpBanner.transform.parent.gameObject.SetActive(true);
        fadePowerUps.SetBool("Fade", true);
		powerUpBanner.GetComponent<Animator>().SetBool("Grow", true);
		powerUpBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
		powerUpBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
        powerUpButton.powerupNumber = powerUpNumber;
        powerUpBanner.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = powerUpImages[powerUpNumber - 1];
        // A live store price is shown only with a network connection, an initialized IAP store
        // controller, and not in the macOS editor. Otherwise the price is "-".
        if (Application.internetReachability != NetworkReachability.NotReachable && IAPManager.m_StoreController != null && Application.platform != RuntimePlatform.OSXEditor)
        {
            powerUpBanner.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = IAPManager.m_StoreController.products.WithID("powerup" + powerUpNumber + "_id").metadata.localizedPriceString;
		}
		else
		{
			powerUpBanner.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = "-";
		}
		powerUpBanner.transform.GetChild(4).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("PowerUpName" + powerUpNumber);
		powerUpBanner.transform.GetChild(5).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("PowerUpDescription" + powerUpNumber + "Banner");
    }

    public IEnumerator DeactivateBanner(bool ready)
    {
		// Turns off every collider in the banner first, so no button inside it reacts during the
		// close animation.
		foreach (Collider2D c in transform.parent.GetComponentsInChildren<Collider2D>())
		{
			c.enabled = false;
		}
		fadeGear.SetBool("Fade", false);
		GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
		transform.parent.GetComponent<Animator>().SetBool("Grow", false);
		yield return new WaitForSeconds(0.1f);
        // Reparenting appends the puppet as the last child, and every following line assumes it
        // becomes child 2. The slot must therefore hold exactly two other children at this point.
        puppetParent.transform.GetChild(0).transform.parent = catSlots[SlotCat - 1].transform;
        catSlots[SlotCat - 1].transform.GetChild(2).transform.localPosition = new Vector3(0, 0, 0);
        catSlots[SlotCat - 1].transform.GetChild(2).transform.localScale = new Vector3(1, 1, 1);
        // The true argument includes inactive children, so hidden parts of the puppet also get
        // layer 8 and the lowered sorting order.
        Transform[] children = catSlots[SlotCat - 1].transform.GetChild(2).GetComponentsInChildren<Transform>(true);
		foreach (Transform t in children)
		{
			t.gameObject.layer = 8;
		}
        SpriteRenderer[] sprites = catSlots[SlotCat - 1].transform.GetChild(2).GetComponentsInChildren<SpriteRenderer>(true);
		foreach (SpriteRenderer s in sprites)
		{
			// Moves every sprite back by 4 sorting steps. Running this twice without a matching
			// raise would push the cat behind other slot art.
			s.sortingOrder -= 4;
		}
        catSlots[SlotCat - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().wrongBait = false;
        catSlots[SlotCat - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().BuildCatFace("o,D");
        catSlots[SlotCat - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Angry", false);
        // Stops whatever the cat was running and then restarts its Blink coroutine on the same
        // component, so idle blinking resumes after the reset.
        catSlots[SlotCat - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().StopAllCoroutines();
        catSlots[SlotCat - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().StartCoroutine(catSlots[SlotCat - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().Blink());
        catSlots[SlotCat - 1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.layer = 8;
        // The fishing line's LineRenderer gets the same layer and minus-4 sorting change as the
        // sprites and is then hidden.
        LineRenderer line = catSlots[SlotCat - 1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineRenderer>();
        line.sortingOrder -= 4;
        catSlots[SlotCat - 1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        if (!ready)
        {
            catSlots[SlotCat - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped", false);
        }
        else
        {
            // Ready also sets RandomIdle to 2 before leaving the Equipped state.
            catSlots[SlotCat - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("RandomIdle", 2);
            catSlots[SlotCat - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Equipped", false);
        }
        // Second pause before any follow-up banner opens over the menu.
        yield return new WaitForSeconds(0.2f);
        if (ready)
        {
			// RodLaunches 3 and 5 show their banners only once, guarded by ShowFoodBanner and
			// ShowTaskBanner. RodLaunches 6 shows the instant-catch banner with no stored flag.
			if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 3)
			{
				if (EncryptedPlayerPrefs.GetInt("ShowFoodBanner") == 0)
				{
		            EncryptedPlayerPrefs.SetInt("ShowFoodBanner", 1);
					foreach (Collider2D c in mainMenu.transform.GetComponentsInChildren<Collider2D>())
					{
						c.enabled = false;
					}
					foodFishBanner.transform.parent.gameObject.SetActive(true);
					fadeFoodFish.SetBool("Fade", true);
					foodFishBanner.GetComponent<Animator>().SetBool("Grow", true);
					GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
					foodFishBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
				}
			}
			else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 5)
			{
				if (EncryptedPlayerPrefs.GetInt("ShowTaskBanner") == 0)
				{
					EncryptedPlayerPrefs.SetInt("ShowTaskBanner", 1);
					foreach (Collider2D c in mainMenu.transform.GetComponentsInChildren<Collider2D>())
					{
                        c.enabled = false;
					}
					rememberBanner.transform.parent.gameObject.SetActive(true);
					fadeRemember.SetBool("Fade", true);
					rememberBanner.GetComponent<Animator>().SetBool("Grow", true);
					GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
					rememberBanner.transform.GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
				}
			}
			else if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 6)
			{
				foreach (Collider2D c in mainMenu.transform.GetComponentsInChildren<Collider2D>())
				{
					c.enabled = false;
				}
                // Hides the store's plus marker while the instant-catch banner is open.
                plusStore.enabled = false;
				instantCatchBanner.transform.parent.gameObject.SetActive(true);
				fadeInstantCatch.SetBool("Fade", true);
				instantCatchBanner.GetComponent<Animator>().SetBool("Grow", true);
				GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
				instantCatchBanner.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;

			}
			else if (EncryptedPlayerPrefs.GetInt("RodLaunches") > 9 && EncryptedPlayerPrefs.GetInt("RodLaunches") % 10 == 0 && EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
            {
                foreach (Collider2D c in mainMenu.transform.GetComponentsInChildren<Collider2D>())
                {
                    c.enabled = false;
                }
                if (!EncryptedPlayerPrefs.HasKey("PromoPowerups"))
                {
                    EncryptedPlayerPrefs.SetInt("PromoPowerups", 0);
                }
                if (EncryptedPlayerPrefs.GetInt("PromoPowerups") == 0)
                {
                    promoButton.StartCoroutine(promoButton.ActivateBanner());
                    EncryptedPlayerPrefs.SetInt("PromoPowerups", EncryptedPlayerPrefs.GetInt("PromoPowerups") + 1);
                }
                else 
                
                {
                    EncryptedPlayerPrefs.SetInt("PromoPowerups", 0);
                    choices.Clear();
                    // Collects power-ups 1 to 6 whose PowerUp value is 0. If none qualify, the
                    // promo banner is shown instead.
                    for (int i = 1; i < 7; i++)
                    {
                        if (EncryptedPlayerPrefs.GetInt("PowerUp" + i) == 0)
                        {
                            choices.Add(i);
                        }
                    }
                    if (choices.Count == 0)
                    {
                        promoButton.StartCoroutine(promoButton.ActivateBanner());
                    }
                    else
                    {
                        // The upper bound of the integer Random.Range is exclusive, so index
                        // always falls within choices.
                        int index = Random.Range(0, choices.Count);
                        PowerUpsComponents(choices[index]);
                    }
                }
            }
			else
			{
				// No follow-up banner applies, so the menu becomes clickable again right away.
				foreach (Collider2D c in mainMenu.GetComponentsInChildren<Collider2D>())
				{
					c.enabled = true;
				}
			}
        }
        else
        {
            foreach (Collider2D c in mainMenu.GetComponentsInChildren<Collider2D>())
            {
                c.enabled = true;
            }
        }
		// At the first and second rod launch the bottle object is shown, on both the cancel and
		// the ready path.
		if (EncryptedPlayerPrefs.GetInt("RodLaunches") == 1 || EncryptedPlayerPrefs.GetInt("RodLaunches") == 2)
		{
			bottleParent.gameObject.SetActive(true);
		}
		// Deactivating the grandparent disables this object, which triggers OnDisable below.
		transform.parent.parent.gameObject.SetActive(false);
    }
	    
	private void OnDisable()
	{
		// Also sets the parent inactive, so it stays hidden when the grandparent is later
		// reactivated until other code turns it back on.
		transform.parent.gameObject.SetActive(false);

	}

    private void OnMouseDown()
    {
        transform.localScale = transform.localScale * 0.8f;
    }

    private void OnMouseUp()
    { 
        transform.localScale = originalSize;
        // A tap always closes as a cancel, so the cat leaves its Equipped state without the
        // follow-up banners.
        StartCoroutine(DeactivateBanner(false));
    }
}
