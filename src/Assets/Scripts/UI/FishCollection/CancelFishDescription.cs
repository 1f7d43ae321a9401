/*
 * Closes the fish description panel and returns the displayed puppet fish to its button in the
 * collection grid. The close is triggered by releasing this button, or by Escape while the parent
 * Animator has Grow set. The coroutine disables colliders and starts the fade and shrink. After
 * 0.1 seconds it reparents the puppet under a common or legendary button, chosen from
 * ArrowsFishDescription.currentFish and the length of the FishNumbers string, and restores its
 * layout and sorting. After another 0.2 seconds it re-enables the collection's colliders and
 * deactivates the panel's grandparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelFishDescription : MonoBehaviour
{
    private Vector3 originalSize;
    public GameObject fishCollectionBanner;
    public GameObject commonFishesButtons;
    public GameObject legendaryFishesButtons;
    public GameObject arrowsFishCollection;
    public GameObject puppetFishParent;
    public Animator fadeFishDescription;
    /// <summary>
    /// Only its length is used, and it is read once in Start.
    /// </summary>
    private string totalFishes;

    void Start()
    {
        originalSize = transform.localScale;
        totalFishes = EncryptedPlayerPrefs.GetString("FishNumbers");
    }

    private void Update()
    {
        if (transform.parent.GetComponent<Animator>().GetBool("Grow"))
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                StartCoroutine(DeactivateFishDescription());
            }
        }
    }

    IEnumerator DeactivateFishDescription()
    {
        foreach (Collider2D colliders in transform.parent.GetComponentsInChildren<Collider2D>())
        {
            colliders.enabled = false;
        }

        fadeFishDescription.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);

        yield return new WaitForSeconds(0.1f);

        // The last 8 positions are legendary. For a length of 40, fish 0..31 are common and 32..39
        // are legendary.
        if (ArrowsFishDescription.currentFish < totalFishes.Length - 8)
        {
            // Rebind resets the pose before the animator is switched off, so the puppet returns in
            // its default pose.
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().Rebind();
            puppetFishParent.transform.GetChild(0).GetComponent<Animator>().enabled = false;
            // Common buttons repeat every 15, so fish 17 goes to button 2.
            puppetFishParent.transform.GetChild(0).parent = commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15);
            // Reparenting puts the puppet last; moving it to sibling index 1 places it where the
            // following lines read GetChild(1).
            commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).childCount - 1).SetSiblingIndex(1);
            commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).localScale = new Vector3(0.8f, 0.8f, 1);
            commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).localPosition = Vector3.zero;
            foreach (SpriteRenderer sprite in commonFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetComponentsInChildren<SpriteRenderer>())
            {
                // Lowers each sprite's sortingOrder by 12.
                sprite.sortingOrder = sprite.sortingOrder - 12;
            }
        }
        else
        {
            puppetFishParent.transform.GetChild(0).GetChild(0).GetComponent<Animator>().Rebind();
            puppetFishParent.transform.GetChild(0).GetChild(0).GetComponent<Animator>().enabled = false;
            // Position among the legendary buttons: a length of 40 and fish 34 give index 2.
            int index = ArrowsFishDescription.currentFish - (totalFishes.Length - 8);
            puppetFishParent.transform.GetChild(0).parent = legendaryFishesButtons.transform.GetChild(index);
            // Expects the reparented puppet to sit at child index 7.
            legendaryFishesButtons.transform.GetChild(index).GetChild(7).SetSiblingIndex(1);
            legendaryFishesButtons.transform.GetChild(index).GetChild(1).localPosition = Vector3.zero;
            legendaryFishesButtons.transform.GetChild(index).GetChild(1).localScale = Vector3.one;
            legendaryFishesButtons.transform.GetChild(index).GetChild(1).GetChild(0).localScale = new Vector3(0.7f, 0.7f, 1);
            SpriteRenderer[] sprites = legendaryFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetComponentsInChildren<SpriteRenderer>();

            for (int i = 0; i < sprites.Length; i++)
            {
                // The fish at length-2 is lowered by 14; other legendary fish are lowered by 12.
                if (ArrowsFishDescription.currentFish == totalFishes.Length - 2)
                {
                    sprites[i].sortingOrder = sprites[i].sortingOrder - 14;
                }
                else
                {
                    sprites[i].sortingOrder = sprites[i].sortingOrder - 12;
                }
            }

            // For the fish at length-6, four sprites under this fixed path are hidden.
            if (ArrowsFishDescription.currentFish == totalFishes.Length - 6)
            {
                for (int i = 0; i < 4; i++)
                {
                    legendaryFishesButtons.transform.GetChild(ArrowsFishDescription.currentFish % 15).GetChild(1).GetChild(0).GetChild(0).GetChild(1).GetChild(i).GetComponent<SpriteRenderer>().enabled = false;
                }
            }
        }

        // Refreshes the collection's number, circles and arrows, in that order.
        arrowsFishCollection.transform.GetChild(0).GetComponent<ArrowsFishCollection>().ChangeFishNumber();
        arrowsFishCollection.transform.GetChild(0).GetComponent<ArrowsFishCollection>().CirclesFadeChecker();
        arrowsFishCollection.transform.GetChild(0).GetComponent<ArrowsFishCollection>().CheckArrowsActivate();

        yield return new WaitForSeconds(0.2f);

        foreach (Collider2D colliders in fishCollectionBanner.GetComponentsInChildren<Collider2D>(true))
        {
            colliders.enabled = true;
        }

        // The loop above enabled every collider, so arrows whose sprite is hidden get their
        // BoxCollider2D switched off again.
        if (!arrowsFishCollection.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled)
            arrowsFishCollection.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;

        if (!arrowsFishCollection.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled)
            arrowsFishCollection.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;

        transform.parent.parent.gameObject.SetActive(false);
    }

    private void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;

        StartCoroutine(DeactivateFishDescription());
    }
}
