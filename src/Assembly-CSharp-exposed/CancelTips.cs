/// <summary>
/// Closes a tips panel and gives input back to the settings screen. It closes when this object is
/// released, or when Escape is pressed while the parent's Animator has Grow set. DeactivateTips
/// first locks the panel's own input and starts its shrink and fade, then waits 0.3 seconds. After
/// the wait it re-enables the settings colliders, picks which collider of each music and SFX pair
/// is live from the stored prefs, and hides the grandparent object. originalSize is captured in
/// Start so that a release undoes the 0.8 press scale.
/// </summary>
public class CancelTips : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject settingsBanner;

	public UnityEngine.GameObject musicTexts;

	public UnityEngine.GameObject sfxTexts;

	public UnityEngine.UI.InputField secretCodes;

	public UnityEngine.Animator fadeTips;

	private UnityEngine.Vector3 originalSize;

	public CancelTips()
	{
	}

	private void OnEnable()
	{
		// The label is the parent's fourth child. Its font size is smaller when the stored
		// language is 6, and the size is reapplied each time this object is enabled.
		EasyFontTextMesh label = transform.parent.GetChild(3).GetComponent<EasyFontTextMesh>();
		if (UnityEngine.PlayerPrefs.GetInt("language") == 6)
		{
			label.Size = 0.8f;
		}
		else
		{
			label.Size = 0.96f;
		}
	}

	private void Start()
	{
		originalSize = transform.localScale;
	}

	private void Update()
	{
		// DeactivateTips clears Grow at once, so this check stops a second Escape from starting
		// another close while the panel is already shrinking.
		if (transform.parent.GetComponent<UnityEngine.Animator>().GetBool("Grow") && UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Escape))
		{
			StartCoroutine(DeactivateTips());
		}
	}

	private System.Collections.IEnumerator DeactivateTips()
	{
		// Input is cut before the animation starts, so nothing in the closing panel can be clicked
		// or typed into during the 0.3 second wait.
		secretCodes.interactable = false;
		foreach (UnityEngine.Collider2D tipCollider in transform.parent.GetComponentsInChildren<UnityEngine.Collider2D>())
		{
			tipCollider.enabled = false;
		}
		fadeTips.SetBool("Fade", false);
		GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
		transform.parent.GetComponent<UnityEngine.Animator>().SetBool("Grow", false);

		yield return new UnityEngine.WaitForSeconds(0.3f);

		foreach (UnityEngine.Collider2D settingsCollider in settingsBanner.transform.GetComponentsInChildren<UnityEngine.Collider2D>())
		{
			settingsCollider.enabled = true;
		}

		// Child 0 and child 1 hold opposite toggles: with the pref at 1 only child 1 stays
		// clickable, and at 0 only child 0. Any other value leaves both colliders as they were.
		if (UnityEngine.PlayerPrefs.GetInt("music") == 1)
		{
			musicTexts.transform.GetChild(0).GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
			musicTexts.transform.GetChild(1).GetComponent<UnityEngine.BoxCollider2D>().enabled = true;
		}
		else if (UnityEngine.PlayerPrefs.GetInt("music") == 0)
		{
			musicTexts.transform.GetChild(0).GetComponent<UnityEngine.BoxCollider2D>().enabled = true;
			musicTexts.transform.GetChild(1).GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
		}

		if (UnityEngine.PlayerPrefs.GetInt("SFX") == 1)
		{
			sfxTexts.transform.GetChild(0).GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
			sfxTexts.transform.GetChild(1).GetComponent<UnityEngine.BoxCollider2D>().enabled = true;
		}
		else if (UnityEngine.PlayerPrefs.GetInt("SFX") == 0)
		{
			sfxTexts.transform.GetChild(0).GetComponent<UnityEngine.BoxCollider2D>().enabled = true;
			sfxTexts.transform.GetChild(1).GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
		}

		// This runs last, after the wait and the collider restore, so the closing animation plays
		// before the whole layer is hidden.
		transform.parent.parent.gameObject.SetActive(false);
	}

	private void OnMouseDown()
	{
		transform.localScale *= 0.8f;
	}

	private void OnMouseUp()
	{
		transform.localScale = originalSize;
		StartCoroutine(DeactivateTips());
	}
}
