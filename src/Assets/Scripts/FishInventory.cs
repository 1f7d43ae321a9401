/*
 * A button that opens the fish collection banner. Pressing it shrinks the button, stops aquarium
 * scrolling, disables each aquarium fish's CircleCollider2D and hides the touch particles.
 * Releasing it restores the scale and runs ActivateFishCollectorBanner, which swaps input from the
 * sibling buttons to the banner and shows the banner with fade, sound and grow animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishInventory : MonoBehaviour
{
    private Vector3 originalSize;

    public GameObject fishCollectionBanner;
    public GameObject arrowsFishCollection;
    public GameObject touchParticles;
    public AquariumScroll aquariumScroll;
    public Animator fadeFishCollection;
    public Transform aquiariumFishesParent;

    private void Awake()
    {
        // Hides the banner's parent at load, so it appears only after this button is used.
        fishCollectionBanner.transform.parent.gameObject.SetActive(false);
    }


    void Start()
    {
        originalSize = transform.localScale;
    }


    IEnumerator ActivateFishCollectorBanner()
    {
        // Colliders on this button and its siblings are turned off, and the banner's colliders,
        // including inactive ones, are turned on.
        Collider2D[] collOn = transform.parent.GetComponentsInChildren<Collider2D>();
        foreach (Collider2D coll in collOn)
        {
            coll.enabled = false;
        }

        Collider2D[] collOn2 = fishCollectionBanner.transform.GetComponentsInChildren<Collider2D>(true);
        foreach (Collider2D coll in collOn2)
        {
            coll.enabled = true;
        }

        fishCollectionBanner.transform.parent.gameObject.SetActive(true);
        fadeFishCollection.SetBool("Fade", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
        fishCollectionBanner.GetComponent<Animator>().SetBool("Grow", true);
        yield return new WaitForSeconds(0.3f);
        // After 0.3 s the first arrow's collider is disabled again.
        arrowsFishCollection.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
    }


    private void OnMouseDown()
    {
        transform.localScale *= 0.8f;
        aquariumScroll.enabled = false;

        for (int i = 0; i < aquiariumFishesParent.childCount; i++)
        {
            aquiariumFishesParent.GetChild(i).GetComponent<CircleCollider2D>().enabled = false;
        }

        touchParticles.SetActive(false);

    }

    private void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(ActivateFishCollectorBanner());        
    }
}
