/*
 * Closes the fish collection panel when this button is released, or on Escape while the panel is
 * open and no fish description is executing. Closing disables the panel's colliders and plays the
 * fade and shrink. After 0.3 seconds it re-enables the aquarium fish colliders, touch particles,
 * scrolling and aquarium colliders, then deactivates the panel's grandparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CancelFishCollection : MonoBehaviour
{
    private Vector3 originalSize;
    public GameObject aquarium;
    public GameObject touchParticles;
    public GameObject fishDescriptionBanner;
    public Animator fadeFishColllection;
    public Transform aquariumFishesParent;

    void Start()
    {
        originalSize = transform.localScale;
    }

    void Update()
    {
        // All three conditions are needed, so Escape does nothing here while the description
        // banner is executing.
        if (transform.parent.GetComponent<Execute>().execute && transform.parent.GetComponent<Animator>().GetBool("Grow") && !fishDescriptionBanner.GetComponent<Execute>().execute)
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                StartCoroutine(DeactivateFishCollection());
            }
        }
    }

    IEnumerator DeactivateFishCollection()
    {
        // Includes inactive children, and this button's own collider, so nothing in the panel can
        // be pressed again during the close.
        foreach (Collider2D colliders in transform.parent.GetComponentsInChildren<Collider2D>(true))
        {
            colliders.enabled = false;
        }

        fadeFishColllection.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);

        yield return new WaitForSeconds(0.3f);

        for (int i = 0; i < aquariumFishesParent.childCount; i++)
        {
            aquariumFishesParent.GetChild(i).GetComponent<CircleCollider2D>().enabled = true;
        }
        touchParticles.SetActive(true);
        aquarium.transform.GetChild(0).GetComponent<AquariumScroll>().enabled = true;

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
        // Restores the size stored in Start rather than dividing by 0.8, so repeated presses never
        // drift.
        transform.localScale = originalSize;

        StartCoroutine(DeactivateFishCollection());
    }
}
