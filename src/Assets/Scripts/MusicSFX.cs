/*
 * Drives one of four settings labels, chosen by musicSfx: 1 turns music on, 2 turns it off, 3
 * turns sound effects on and 4 turns them off. The labels act as paired toggles under a shared
 * parent. On enable, the option already in effect is shown red with its collider off, and its
 * partner is gray and clickable. Releasing a clickable label saves the new flag, starts or stops
 * the audio, disables itself and re-enables its partner. The on label must be the parent's child 0
 * and the off label child 1.
 */
using UnityEngine;

public class MusicSFX : MonoBehaviour
{
	private Vector3 originalSize;

	/// <summary>
	/// Set per instance: 1 and 2 follow the "music" flag and 3 and 4 the "SFX" flag. Any other
	/// value matches none of the branches below.
	/// </summary>
	public int musicSfx;
	private Color redText = new Color(1f, 0.38431373f, 0.23137255f, 1f);

	private void OnEnable()
	{
		this.originalSize = base.transform.localScale;
		// An unset key reads as 0 from PlayerPrefs, so a fresh install takes this branch.
		if (PlayerPrefs.GetInt("music") == 0)
		{
			if (this.musicSfx == 1)
			{
				base.GetComponent<EasyFontTextMesh>().FontColorTop = Color.gray;
				base.GetComponent<BoxCollider2D>().enabled = true;
			}
			else if (this.musicSfx == 2)
			{
				base.GetComponent<EasyFontTextMesh>().FontColorTop = this.redText;
				base.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
		else if (PlayerPrefs.GetInt("music") == 1)
		{
			if (this.musicSfx == 1)
			{
				base.GetComponent<EasyFontTextMesh>().FontColorTop = this.redText;
				base.GetComponent<BoxCollider2D>().enabled = false;
			}
			else if (this.musicSfx == 2)
			{
				base.GetComponent<EasyFontTextMesh>().FontColorTop = Color.gray;
				base.GetComponent<BoxCollider2D>().enabled = true;
			}
		}
		if (PlayerPrefs.GetInt("SFX") == 0)
		{
			if (this.musicSfx == 3)
			{
				base.GetComponent<EasyFontTextMesh>().FontColorTop = Color.gray;
				base.GetComponent<BoxCollider2D>().enabled = true;
			}
			else if (this.musicSfx == 4)
			{
				base.GetComponent<EasyFontTextMesh>().FontColorTop = this.redText;
				base.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
		else if (PlayerPrefs.GetInt("SFX") == 1)
		{
			if (this.musicSfx == 3)
			{
				base.GetComponent<EasyFontTextMesh>().FontColorTop = this.redText;
				base.GetComponent<BoxCollider2D>().enabled = false;
			}
			else if (this.musicSfx == 4)
			{
				base.GetComponent<EasyFontTextMesh>().FontColorTop = Color.gray;
				base.GetComponent<BoxCollider2D>().enabled = true;
			}
		}
		// Only the off labels (2 and 4) move. Language values 7 and 8 place them at x 2.7 and
		// every other language at x 2.395, with y and z set to 0.
		if (PlayerPrefs.GetInt("language") == 7 || PlayerPrefs.GetInt("language") == 8)
		{
			if (this.musicSfx == 2 || this.musicSfx == 4)
			{
				base.transform.localPosition = new Vector3(2.7f, 0f, 0f);
			}
		}
		else if (this.musicSfx == 2 || this.musicSfx == 4)
		{
			base.transform.localPosition = new Vector3(2.395f, 0f, 0f);
		}
	}

	private void OnMouseDown()
	{
		// Shrinks to 90% while held. OnMouseUp restores the scale stored in OnEnable instead of
		// dividing back.
		base.transform.localScale *= 0.9f;
	}

	private void OnMouseUp()
	{
		base.transform.localScale = this.originalSize;
		base.GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
		// The pressed label becomes the current choice: red and unclickable until its partner is
		// pressed.
		base.GetComponent<EasyFontTextMesh>().FontColorTop = this.redText;
		base.GetComponent<BoxCollider2D>().enabled = false;
		if (this.musicSfx == 1)
		{
			PlayerPrefs.SetInt("music", 1);
			GameLogic.Instance.musicLoop = GameLogic.Instance.MusicLoop();
			GameLogic.Instance.StartCoroutine(GameLogic.Instance.musicLoop);
			base.transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
			base.transform.parent.GetChild(1).GetComponent<EasyFontTextMesh>().FontColorTop = Color.gray;
		}
		else if (this.musicSfx == 2)
		{
			PlayerPrefs.SetInt("music", 0);
			// Stops every coroutine on GameLogic, not only the music loop, then silences the
			// source on the main camera's first child.
			GameLogic.Instance.StopAllCoroutines();
			Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Stop();
			base.transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			base.transform.parent.GetChild(0).GetComponent<EasyFontTextMesh>().FontColorTop = Color.gray;
		}
		else if (this.musicSfx == 3)
		{
			PlayerPrefs.SetInt("SFX", 1);
			Camera.main.GetComponents<AudioSource>()[0].Play();
			// This volume is replaced right after by the climate check: 0.7 when ActualClimate is
			// 3, otherwise 0.3.
			Camera.main.GetComponents<AudioSource>()[0].volume = 0.5f;
			Camera.main.GetComponents<AudioSource>()[1].Play();
			if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3)
			{
				Camera.main.GetComponents<AudioSource>()[0].volume = 0.7f;
			}
			else
			{
				Camera.main.GetComponents<AudioSource>()[0].volume = 0.3f;
			}
			base.transform.parent.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
			base.transform.parent.GetChild(1).GetComponent<EasyFontTextMesh>().FontColorTop = Color.gray;
		}
		else if (this.musicSfx == 4)
		{
			PlayerPrefs.SetInt("SFX", 0);
			Camera.main.GetComponents<AudioSource>()[0].Stop();
			Camera.main.GetComponents<AudioSource>()[1].Stop();
			base.transform.parent.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
			base.transform.parent.GetChild(0).GetComponent<EasyFontTextMesh>().FontColorTop = Color.gray;
		}
	}
}
