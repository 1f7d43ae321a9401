/*
 * Shrinks the button while pressed and, on release, restores its size and opens one of two fixed
 * web pages chosen by socialButton. Any other value opens nothing.
 */
using UnityEngine;

public class SocialMedia : MonoBehaviour 
{
	private Vector3 originalSize;

	public int socialButton;

	void Start () 
	{
		originalSize = this.transform.localScale;		
	}

	void OnMouseDown()
	{
		this.transform.localScale *= 0.9f;
	}

	void OnMouseUp()
	{
		this.transform.localScale = originalSize;

		if (socialButton == 1)
			Application.OpenURL("https://www.facebook.com/ExampleGamePage/");
		else if (socialButton == 2)
			Application.OpenURL("https://www.twitter.com/ExampleStudio");
	}
}
