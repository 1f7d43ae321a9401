/// <summary>
/// Opens the language banner when this button is released. Every collider under this button's
/// parent, this one included, is disabled, and the banner's parent is shown with the fade and Grow
/// animations. After 0.3 seconds only the facebookButton collider and the banner's first-child
/// CircleCollider2D are enabled, so clicks wait until the grow animation is done. originalSize from
/// Start restores the 0.8 press scale.
/// </summary>
public class ChangeLanguage : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject languageBanner;

	public UnityEngine.BoxCollider2D facebookButton;

	public UnityEngine.Animator fadeLanguage;

	private UnityEngine.Vector3 originalSize;

	public ChangeLanguage()
	{
	}

	private void Start()
	{
		originalSize = transform.localScale;
	}

	private System.Collections.IEnumerator ActivateBanner()
	{
		foreach (UnityEngine.Collider2D buttonCollider in transform.parent.GetComponentsInChildren<UnityEngine.Collider2D>())
		{
			buttonCollider.enabled = false;
		}
		GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
		languageBanner.transform.parent.gameObject.SetActive(true);
		fadeLanguage.SetBool("Fade", true);
		languageBanner.GetComponent<UnityEngine.Animator>().SetBool("Grow", true);

		yield return new UnityEngine.WaitForSeconds(0.3f);

		facebookButton.enabled = true;
		languageBanner.transform.GetChild(0).GetComponent<UnityEngine.CircleCollider2D>().enabled = true;
	}

	private void OnMouseDown()
	{
		transform.localScale *= 0.8f;
	}

	private void OnMouseUp()
	{
		transform.localScale = originalSize;
		StartCoroutine(ActivateBanner());
	}
}
