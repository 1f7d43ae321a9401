/*
 * Closes the weather banner when this button is released, or on Escape while the parent's Execute
 * flag is set, and then branches on changeClimate after the 0.3 second shrink. If the flag is set,
 * it is cleared and the climate logic is told to raise its banner and change components.
 * Otherwise, the parent's children 1 and 8 are shown again and the main menu's colliders are
 * re-enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CancelWeather : MonoBehaviour
{
    Vector3 originalSize;
    /// <summary>
    /// DeactivateBanner is the only code here that reads this flag, and it sets it back to false
    /// after use.
    /// </summary>
    public bool changeClimate = false;
    public GameObject mainMenu;
    public SpriteRenderer plusStore;
    public ClimateLogic climateLogic;
    public Animator fadeWeather;
    public Animator fadeNextUpdate;

    void Start ()
    {
        originalSize = transform.localScale;
    }

    void Update ()
    {
        if (transform.parent.GetComponent<Execute>().execute == true) {
            if (Input.GetKeyUp(KeyCode.Escape)) {
                StartCoroutine(DeactivateBanner());
            }
        }
    }

    public IEnumerator DeactivateBanner()
    {
        foreach (var sprite in transform.parent.GetComponentsInChildren<Collider2D>()) {
            sprite.enabled = false;
        }
        fadeWeather.SetBool("Fade", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX2(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSeconds(0.3f);
        if (changeClimate == true) {
            changeClimate = false;
            climateLogic.activateBanner = true;
            climateLogic.ChangeComponents();
        }
        else {
            transform.parent.GetChild(1).gameObject.SetActive(true);
            transform.parent.GetChild(8).gameObject.SetActive(true);
            foreach (var collider in mainMenu.GetComponentsInChildren<Collider2D>()) {
                collider.enabled = true;
            }
        }
        // The grandparent is hidden in both branches.
        transform.parent.parent.gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        transform.localScale *= 0.8f;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        StartCoroutine(DeactivateBanner());
    }
}
