/*
 * Closes an item-description banner in the gear screen, either when this button is released or,
 * when the tutorial value is 9 and the parent's Execute flag is set, when Escape is released.
 * DeactivateBanner shrinks and fades the banner, waits, and then uses whichever of the public bool
 * flags is set to decide which gear buttons and item colliders to turn back on. Those flags must
 * be set by other code before the banner opens. At the end it may ask the ready button to re-check
 * gear, and it hides the banner.
 */
using UnityEngine;
using System.Collections;

public class CancelDescription : MonoBehaviour
{
    /// <summary>
    /// Scale captured in Start, so the press shrink in OnMouseDown never accumulates.
    /// </summary>
    private Vector3 originalSize;
    public bool catBool = false;
    public bool rodBool = false;
    public bool linesBool = false;
    public bool baitBool = false;
    public bool baitBanner = false;
    public TutorialButton tutorialButton;
    public Animator storeCount;
    public GameObject baitsBanner;
    public GameObject catComponents;
    public GameObject rodComponents;
    public GameObject linesComponents;
    public GameObject baitComponents;
	public GameObject confirmButton;
    public BoxCollider2D catCharacterButton;
    public BoxCollider2D rodButton;
    public BoxCollider2D fishingLineButton;
    public BoxCollider2D baitButton;
    public CircleCollider2D cancelGear;
    public ReadyButton readyButton;
    public Animator fadeOverGearEquipment;
    
    // Use this for initialization
    private void Start()
    {
        originalSize = transform.localScale;
    }

    // Update is called once per frame
    private void Update()
    {
        // Throws if the parent has no Execute component, so this object must sit under one.
        if (transform.parent.GetComponent<Execute>().execute)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
                {
                    StartCoroutine(DeactivateBanner());
                }
            }
        }
    }

    /// <summary>
    /// The flags are checked in this order: baitBanner, catBool, rodBool, linesBool, baitBool. Only
    /// the first one that is set takes effect and gets cleared.
    /// </summary>
    public IEnumerator DeactivateBanner()
    {
        // Clears the pending lock, buy and repair state on the confirm button and disables its
        // collider, so a purchase cannot be confirmed while the banner closes.
        confirmButton.GetComponent<ConfirmButton>().locked = false;
		confirmButton.GetComponent<ConfirmButton>().buy = false;
		confirmButton.GetComponent<ConfirmButton>().repair = false;
		confirmButton.GetComponent<BoxCollider2D>().enabled = false;
        // Disabling this collider stops a second tap from starting a second close while the
        // animation runs.
        GetComponent<CircleCollider2D>().enabled = false;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        fadeOverGearEquipment.SetBool("Fade", false);
        // Lets the shrink and fade play before the screen underneath becomes clickable again.
        yield return new WaitForSeconds(0.3f);
        if (baitBanner)
        {
            catBool = false;
            cancelGear.enabled = true;
            catCharacterButton.enabled = false;
            rodButton.enabled = true;
            fishingLineButton.enabled = true;
            baitButton.enabled = true;
            baitBool = false;
            baitBanner = false;
            // GetComponentsInChildren without the include-inactive flag returns only active
            // objects, so inactive children keep their current collider state.
            for (int i = 0; i < baitsBanner.GetComponentsInChildren<Collider2D>().Length; i++)
            {
                baitsBanner.GetComponentsInChildren<Collider2D>()[i].enabled = true;
            }
            // Hides the grandparent as well as the parent that is hidden at the end.
            transform.parent.parent.gameObject.SetActive(false);
        }
        else if (catBool)
        {
            catBool = false;
            cancelGear.enabled = true;
            catCharacterButton.enabled = false;
            rodButton.enabled = true;
            fishingLineButton.enabled = true;
            baitButton.enabled = true;
            // Only the cat button stays off, which keeps the category already on screen from being
            // reselected.
            for (int i = 0; i < catComponents.GetComponentsInChildren<Collider2D>().Length; i++)
            {
                catComponents.GetComponentsInChildren<Collider2D>()[i].enabled = true;
            }
        }
        else if (rodBool)
        {
            rodBool = false;
            cancelGear.enabled = true;
            catCharacterButton.enabled = true;
            rodButton.enabled = false;
            fishingLineButton.enabled = true;
            baitButton.enabled = true;
            for (int i = 0; i < rodComponents.GetComponentsInChildren<Collider2D>().Length; i++)
            {
                rodComponents.GetComponentsInChildren<Collider2D>()[i].enabled = true;
            }
        }
        else if (linesBool)
        {
            linesBool = false;
            // During tutorial step 2, closing the line description moves the tutorial to step 3
            // and enables one specific child and collider instead of the normal buttons. With any
            // value other than 2 or 9, nothing is re-enabled.
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 2)
            {
                EncryptedPlayerPrefs.SetInt("Tutorial", 3);
                storeCount.SetBool("Enter", false);
                linesComponents.transform.GetChild(0).GetChild(7).gameObject.SetActive(true);
                linesComponents.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            }
            else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
            {
                cancelGear.enabled = true;
                catCharacterButton.enabled = true;
                rodButton.enabled = true;
                fishingLineButton.enabled = false;
                baitButton.enabled = true;
                for (int i = 0; i < linesComponents.GetComponentsInChildren<Collider2D>().Length; i++)
                {
                    linesComponents.GetComponentsInChildren<Collider2D>()[i].enabled = true;
                }
            }
        }
        else if (baitBool)
        {
            baitBool = false;
            cancelGear.enabled = true;
            catCharacterButton.enabled = true;
            rodButton.enabled = true;
            fishingLineButton.enabled = true;
            baitButton.enabled = false;
            for (int i = 0; i < baitComponents.GetComponentsInChildren<Collider2D>().Length; i++)
            {
                baitComponents.GetComponentsInChildren<Collider2D>()[i].enabled = true;
            }
        }
        // CheckGear runs only when the bait banner's animator is not in its Grow state.
        if (!baitsBanner.GetComponent<Animator>().GetBool("Grow"))
        {
            readyButton.CheckGear();
        }
        // Hides the parent last, after every collider change above has been made.
        transform.parent.gameObject.SetActive(false);
    }

    private void OnMouseDown()
    {
        // Shrinks the button to 80% while it is held down.
        transform.localScale = transform.localScale * 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        // The release path does not check the tutorial value, unlike the Escape path in Update.
        StartCoroutine(DeactivateBanner());
    }
}
