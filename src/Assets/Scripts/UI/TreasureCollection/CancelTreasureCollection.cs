/*
 * Closes the treasure collection panel on button release, or on Escape while the parent's Execute
 * flag and Grow are set. It disables the panel colliders, fades and shrinks, and waits 0.3
 * seconds. It then restores scene input: soccer fish colliders when TanksButton.isTank is set,
 * otherwise the aquarium fish CircleCollider2Ds. Touch particles, scrolling and aquarium colliders
 * come back too, before the panel's grandparent is deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelTreasureCollection : MonoBehaviour
{
    private Vector3 originalSize;
    public GameObject aquarium;
    public GameObject soccerFishesParent;
    public AquariumScroll aquariumScroll;
    public GameObject touchParticles;
    public Animator fadeTreasureColllection;
    public Transform aquariumFishesParent;

    void Start()
    {
        originalSize = transform.localScale;
    }

    void Update()
    {
        if (transform.parent.GetComponent<Execute>().execute && transform.parent.GetComponent<Animator>().GetBool("Grow"))
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                StartCoroutine(DeactavateTreasureCollection());
            }
        }
    }

    IEnumerator DeactavateTreasureCollection()
    {
        // Includes inactive children and this button's collider, so a second close cannot start
        // mid-animation.
        foreach (Collider2D colliders in transform.parent.GetComponentsInChildren<Collider2D>(true))
        {
            colliders.enabled = false;
        }

        fadeTreasureColllection.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);

        yield return new WaitForSeconds(0.3f);
        // The static flag chooses which single fish group gets its colliders back.
        if (TanksButton.isTank)
        {
            foreach (Collider2D collider in soccerFishesParent.transform.GetComponentsInChildren<Collider2D>())
            {
                collider.enabled = true;
            }
        }
        else
        {
            for (int i = 0; i < aquariumFishesParent.childCount; i++)
            {
                aquariumFishesParent.GetChild(i).GetComponent<CircleCollider2D>().enabled = true;
            }
        }

        touchParticles.SetActive(true);
        aquariumScroll.enabled = true;

        foreach (Collider2D collider in aquarium.transform.GetComponentsInChildren<Collider2D>())
        {
            collider.enabled = true;
        }

        transform.parent.parent.gameObject.SetActive(false);
    }

    private void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }

    private void OnMouseUp()
    {
        // Restores the stored size before closing, undoing the 80% press shrink.
        transform.localScale = originalSize;

        StartCoroutine(DeactavateTreasureCollection());
    }
}
