/*
 * Closes a popup when Escape is released or this object is tapped. Every animator in fadeObjects
 * fades out, and 0.3 seconds later the colliders under mainMenu are turned back on and this
 * object's parent is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoExit : MonoBehaviour {

    Vector3 originalSize;

    public GameObject mainMenu;
    public Animator[] fadeObjects;

    void Start () {
        originalSize = transform.localScale;
    }

    void Update () {
        // The collider check acts as a guard. DeactivateExit disables this collider first, so a
        // second Escape cannot start the coroutine again.
        if (GetComponent<BoxCollider2D>().enabled && Input.GetKeyUp(KeyCode.Escape)) {
            StartCoroutine(DeactivateExit());
        }
    }

    IEnumerator DeactivateExit() {
        GetComponent<BoxCollider2D>().enabled = false;
        // fadeObjects must hold at least three entries.
        fadeObjects[2].GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

        for (int i = 0; i < fadeObjects.Length; i++) {
            fadeObjects[i].SetBool("Fade", false);
        }

        yield return new WaitForSeconds(0.3f);

        Collider2D[] colliders = mainMenu.GetComponentsInChildren<Collider2D>();
        foreach (var item in colliders) {
            item.enabled = true;
        }
        transform.parent.gameObject.SetActive(false);
    }

    void OnMouseDown() {
        transform.localScale *= 0.9f;
    }
    void OnMouseUp() {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateExit());
    }
}
