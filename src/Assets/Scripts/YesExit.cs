/*
 * Exit button: shrinks to 90% while pressed, then on release restores its scale, plays a sound and
 * quits the application.
 */
using UnityEngine;

public class YesExit : MonoBehaviour {
    Vector3 originalSize;

    // Use this for initialization
    void Start()
    {
        originalSize = transform.localScale;
    }

    void OnMouseDown ()
    {
        transform.localScale *= 0.9f;
    }

    void OnMouseUp ()
    {
		transform.localScale = originalSize;
		GetComponent<AudioFromAnim> ().PlayAudioSFX (0, 1);

		Application.Quit();
    }
}
