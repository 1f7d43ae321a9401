/// <summary>
/// One of a row of language buttons; releasing it stores languageID in the language pref and
/// refreshes everything that depends on it. It re-tags the task button, rebuilds each text mesh in
/// mod.texts, and dims and enables each sibling except the selected one. It also restarts each
/// Language component by toggling enabled, shifts two of them for languages 7 and 8, and rewrites
/// the mission text from the stored task. OnEnable applies the same selected-or-dimmed look to this
/// button alone.
/// </summary>
public class LanguageButtons : UnityEngine.MonoBehaviour
{
	public int languageID;

	public EasyFontTextMesh taskText;

	public TaskButton taskButton;

	public Language[] changeLocalization;

	public ModifyPlayerPrefs mod;

	private UnityEngine.Vector3 originalSize;

	/// <summary>
	/// Unselected buttons are drawn at half alpha. The selected one is drawn at full alpha with its
	/// collider off, so it cannot be chosen again.
	/// </summary>
	private UnityEngine.Color opacity = new UnityEngine.Color(1f, 1f, 1f, 0.5f);

	private UnityEngine.Color normal = new UnityEngine.Color(1f, 1f, 1f, 1f);

	public LanguageButtons()
	{
	}

	private void OnEnable()
	{
		if (UnityEngine.PlayerPrefs.GetInt("language") == languageID)
		{
			GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
			GetComponent<UnityEngine.SpriteRenderer>().color = normal;
		}
		else
		{
			GetComponent<UnityEngine.BoxCollider2D>().enabled = true;
			GetComponent<UnityEngine.SpriteRenderer>().color = opacity;
		}
	}

	private void Start()
	{
		originalSize = transform.localScale;
	}

	private void OnMouseDown()
	{
		transform.localScale *= 0.8f;
	}

	private void OnMouseUp()
	{
		transform.localScale = originalSize;
		GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
		UnityEngine.PlayerPrefs.SetInt("language", languageID);
		taskButton.SetTag();

		for (int i = 0; i < mod.texts.Length; i++)
		{
			mod.texts[i].RefreshMesh(true, true);
		}

		// Children 1 to 11 are treated as the buttons for IDs 0 to 10, so the child index minus
		// one is compared with the stored language. For example, after choosing 3, child 4 is
		// disabled at full alpha and the rest are dimmed and clickable. The parent needs at least
		// 12 children.
		for (int child = 1; child < 12; child++)
		{
			UnityEngine.Transform button = transform.parent.GetChild(child);
			if (UnityEngine.PlayerPrefs.GetInt("language") == child - 1)
			{
				button.GetComponent<UnityEngine.BoxCollider2D>().enabled = false;
				button.GetComponent<UnityEngine.SpriteRenderer>().color = normal;
			}
			else
			{
				button.GetComponent<UnityEngine.BoxCollider2D>().enabled = true;
				button.GetComponent<UnityEngine.SpriteRenderer>().color = opacity;
			}
		}

		for (int i = 0; i < changeLocalization.Length; i++)
		{
			// Disabling then enabling makes Unity invoke each component's OnDisable and OnEnable,
			// if it defines them, so they run again under the new language.
			changeLocalization[i].enabled = false;
			changeLocalization[i].enabled = true;
		}

		if (UnityEngine.PlayerPrefs.GetInt("language") == 7 || UnityEngine.PlayerPrefs.GetInt("language") == 8)
		{
			// changeLocalization must have entries at indices 4 and 5. For languages 7 and 8 they
			// sit at x 2.7, otherwise at 2.395.
			changeLocalization[4].transform.localPosition = new UnityEngine.Vector3(2.7f, 0f, 0f);
			changeLocalization[5].transform.localPosition = new UnityEngine.Vector3(2.7f, 0f, 0f);
		}
		else
		{
			changeLocalization[4].transform.localPosition = new UnityEngine.Vector3(2.395f, 0f, 0f);
			changeLocalization[5].transform.localPosition = new UnityEngine.Vector3(2.395f, 0f, 0f);
		}

		// When Steps is 0, the TaskComplete text is shown instead of a mission.
		if (EncryptedPlayerPrefs.GetInt("Steps") != 0)
		{
			int actualTask = EncryptedPlayerPrefs.GetInt("ActualTask");
			string steps = EncryptedPlayerPrefs.GetInt("Steps").ToString();
			// ActualTask ranges pick the mission key: 2 or less gives Mission1, 3–4 Mission2, 5–7
			// Mission3, 11–13 Mission5, 14–16 Mission6 and 17–18 Mission7. Anything else, such as
			// 8–10 or 19 and above, gives Mission4. Each template's "#" is replaced by the Steps
			// count; for example, Steps 25 puts "25" in place of "#".
			if (actualTask <= 2)
			{
				taskText.Text = LocalizationText.GetText("Mission1").Replace("#", steps);
			}
			else if (actualTask >= 3 && actualTask <= 4)
			{
				taskText.Text = LocalizationText.GetText("Mission2").Replace("#", steps);
			}
			else if (actualTask >= 5 && actualTask <= 7)
			{
				taskText.Text = LocalizationText.GetText("Mission3").Replace("#", steps);
			}
			else if (actualTask >= 11 && actualTask <= 13)
			{
				taskText.Text = LocalizationText.GetText("Mission5").Replace("#", steps);
			}
			else if (actualTask >= 14 && actualTask <= 16)
			{
				taskText.Text = LocalizationText.GetText("Mission6").Replace("#", steps);
			}
			else if (actualTask >= 17 && actualTask <= 18)
			{
				taskText.Text = LocalizationText.GetText("Mission7").Replace("#", steps);
			}
			else
			{
				taskText.Text = LocalizationText.GetText("Mission4").Replace("#", steps);
			}
		}
		else
		{
			taskText.Text = LocalizationText.GetText("TaskComplete");
		}
	}
}
