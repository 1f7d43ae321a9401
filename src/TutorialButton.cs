/*
 * Runs the touch-driven tutorial. A tap advances the speech balloon to the next tutorial node, or
 * unlocks the button that the current node points to. When the tutorial ends, it reports three
 * achievements and restores the objects it hid. A single flag makes taps wait while a balloon
 * transition runs. The stage stored under the Tutorial key keeps rewards and button unlocks from
 * repeating.
 */
using UnityEngine;
using System.Collections;
using VoxelBusters.NativePlugins;
public class TutorialButton : MonoBehaviour {

	/// <summary>
	/// Gate checked by every branch of On_TouchStart. It is false during NextNode and EndTutorial,
	/// and becomes true 0.8 s after enable or at the end of NextNode.
	/// </summary>
	[HideInInspector]
	public bool readytoNext;
	public GameObject catButton;
	public GameObject circleSelect;
	public GameObject arrowSelect;
	public GameObject rodButton;
	public GameObject basicRodButton;
	public GameObject basicLineButton;
	public GameObject basicBaitButton;
	public Animator storeCount;
	public Animator fadeBlack;
	public ClimateLogic climateLogic;
	/// <summary>
	/// Hidden when the tutorial starts; EndTutorial re-enables their colliders and reactivates all
	/// but the last. EndTutorial indexes 0 and 1 and node 27 indexes 2, so the array needs at least
	/// three entries.
	/// </summary>
	public GameObject[] deactivateObjects;
	/// <summary>
	/// Makes the node 26 action run only once, because that branch leaves readytoNext true and this
	/// field is never reset.
	/// </summary>
	bool minigameActivated;


    /// <summary>
    /// Subscribes to touches first, then hides the objects; taps do nothing until WaitForBalloon
    /// sets readytoNext.
    /// </summary>
    void OnEnable()
	{
		EasyTouch.On_TouchStart += On_TouchStart;
		for( int a = 0; a < deactivateObjects.Length; a++)
			deactivateObjects [a].SetActive (false);
		StartCoroutine (WaitForBalloon ());
	}


	public IEnumerator WaitForBalloon()
	{
		yield return new WaitForSeconds (0.8f);
        readytoNext = true;
	}

	/// <summary>
	/// Shrinks the current balloon and moves to DestinationNode, or to the next id when it is -1.
	/// After 0.4 s it grows the balloon for the new node. readytoNext stays false for the whole 0.8
	/// s, so taps during the transition are ignored.
	/// </summary>
	public IEnumerator NextNode(){
		readytoNext = false;
		GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].GetComponent<Animator> ().SetBool ("Grow", false); 
		if (GameLogic.Instance.tutorialTexts.DestinationNode () != -1) {
			GameLogic.Instance.tutorialTexts.SetNextNode(GameLogic.Instance.tutorialTexts.DestinationNode());
		} else {
			GameLogic.Instance.tutorialTexts.SetNextNode(GameLogic.Instance.tutorialTexts.TutorialNodeId()+1);
		}
		yield return new WaitForSeconds (0.4f);
		GetComponent<AudioFromAnim> ().PlayAudioSFX3 (0, 0.5f, 1.3f);
		// CatSizeBalloon is read again after SetNextNode, so it can pick a different balloon from
		// the one shrunk above.
		GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].GetComponent<Animator> ().SetBool ("Grow", true);
		GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].transform.GetChild(0).GetComponent<EasyFontTextMesh> ().Text = GameLogic.Instance.tutorialTexts.CatNodeText ();
		SpriteRenderer[] sprites = GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].GetComponentsInChildren<SpriteRenderer> ();
		for (int a = 0; a < sprites.Length; a++) {
			// Colour value 0 gives white balloon sprites with tinted top text. Any other value
			// reverses this: tinted sprites with white text.
			if (GameLogic.Instance.tutorialTexts.CatColorBalloon () == 0) {
				sprites [a].color = Color.white;
			} else {
				sprites [a].color = new Color (1f / 255f, 172f / 255f, 202f / 255f, 1f);
			}
		}
		if (GameLogic.Instance.tutorialTexts.CatColorBalloon () == 0) {
			GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].transform.GetChild(0).GetComponent<EasyFontTextMesh> ().FontColorTop = new Color (0f, 172f / 255f, 202f / 255f, 1f);
		} else {
			GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].transform.GetChild(0).GetComponent<EasyFontTextMesh> ().FontColorTop = Color.white;
		}
		yield return new WaitForSeconds (0.4f);
		readytoNext = true;
	}


	/// <summary>
	/// Reports the three achievements, fades, and stores 9 under Tutorial. It then restores the
	/// hidden menu and finally deactivates this object, which runs OnDisable and drops the touch
	/// handler.
	/// </summary>
	public IEnumerator EndTutorial(){

		Achievement.ReportProgressCompletion _achievementReporterCallback = (bool _success, string _error) =>
		{
			if (_success)
				Debug.Log("Achievement finished successfully.");
			else
				Debug.Log("Fail to report progress");
		};
		NPBinding.GameServices.ReportProgressWithGlobalID("Tutorial done! now it’s my turn!", 100d, _achievementReporterCallback);


		// Progress is the stored count divided by the steps the service needs, times 100; for
		// example 3 of 12 gives 25.
		double _progressPercentage	= (double) EncryptedPlayerPrefs.GetInt ("CatCollection") / (double) NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("Now the whole gang is complete!") * 100d;

		Achievement.ReportProgressCompletion _achievementReporterCallback2 = (bool _success, string _error) =>
		{
			if (_success)
				Debug.Log("Achievement finished successfully.");
			else
				Debug.Log("Fail to report progress");
		};
		NPBinding.GameServices.ReportProgressWithGlobalID("Now the whole gang is complete!", _progressPercentage, _achievementReporterCallback2);


		double _progressPercentage2	= (double) EncryptedPlayerPrefs.GetInt ("TotalBait") / (double) NPBinding.GameServices.GetNoOfStepsForCompletingAchievement("A worm masacre!!!") * 100d;

		Achievement.ReportProgressCompletion _achievementReporterCallback3 = (bool _success, string _error) =>
		{
			if (_success)
				Debug.Log("Achievement finished successfully.");
			else
				Debug.Log("Fail to report progress");
		};
		NPBinding.GameServices.ReportProgressWithGlobalID("A worm masacre!!!", _progressPercentage2, _achievementReporterCallback3);

		readytoNext = false;
		fadeBlack.SetBool ("Fade", true);
		EncryptedPlayerPrefs.SetInt ("Tutorial", 9);
		GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].GetComponent<Animator> ().SetBool ("Grow", false);
		// The menu is restored one second after the fade flag is set, and the fade is cleared
		// after that.
		yield return new WaitForSeconds (1f);
		for( int a = 0; a < deactivateObjects.Length; a++){
			if( deactivateObjects[a].GetComponent<Collider2D>() != null)
				deactivateObjects[a].GetComponent<Collider2D>().enabled = true;
			// The last entry gets its collider enabled but stays inactive.
			if (a != deactivateObjects.Length-1)//level
				deactivateObjects [a].SetActive (true);
		}
		deactivateObjects [0].transform.GetChild(1).GetChild(0).GetComponent<Animator>().SetBool("Fade", true);//boat
		deactivateObjects [0].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
		deactivateObjects [1].transform.GetChild(1).GetChild(0).GetComponent<Animator>().SetBool("Fade", true);//aquarium
		deactivateObjects [1].transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
		catButton.GetComponent<BoxCollider2D> ().enabled = true;
		// Enables every 2D collider under the cat button's grandparent.
		foreach (Collider2D c in catButton.transform.parent.parent.GetComponentsInChildren<Collider2D> ()) c.enabled = true; //the rest of the menu, off since the catch
		catButton.transform.parent.GetChild(2).gameObject.SetActive(true);//minigameButton
		catButton.transform.parent.GetChild(1).GetChild(0).GetChild(1).gameObject.SetActive(true);
		fadeBlack.SetBool ("Fade", false);
		yield return new WaitForSeconds (0.5f);
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Every branch requires readytoNext, and the first match wins. A DestinationNode other than -1
	/// or -2 advances the node; otherwise the current node id picks an action. Apart from NextNode
	/// and EndTutorial, these branches leave readytoNext true, so repeat taps repeat them.
	/// </summary>
	private void On_TouchStart( Gesture gesture)
	{
		if (readytoNext && GameLogic.Instance.tutorialTexts.DestinationNode() != -1 && GameLogic.Instance.tutorialTexts.DestinationNode() != -2 ) {
			StartCoroutine (NextNode ());
		} else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 13) {
			catButton.GetComponent<BoxCollider2D> ().enabled = true;
			circleSelect.gameObject.SetActive (true);
			arrowSelect.gameObject.SetActive (true);
		
		} else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 15) {
			rodButton.GetComponent<BoxCollider2D> ().enabled = true;
			rodButton.transform.GetChild (0).gameObject.SetActive (true);
			rodButton.transform.GetChild (1).gameObject.SetActive (true);
		} else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 17) {
			// Runs only while no Tutorial value has ever been stored.
			if( !EncryptedPlayerPrefs.HasKey("Tutorial")){
				basicRodButton.GetComponent<BoxCollider2D> ().enabled = true;
				basicRodButton.transform.GetChild (7).gameObject.SetActive (true);
			}
		} else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 21 && EncryptedPlayerPrefs.GetInt("Tutorial") == 1) {
			if (EncryptedPlayerPrefs.GetInt("Tutorial") == 1) {
				CoinParticle.particlePosition = transform.position;
				storeCount.SetBool("Enter", true);
				CoinParticle.direct = false;
				CoinParticle.CallNonStaticEmission(10, 1);
				GetComponent<AudioFromAnim>().PlayAudioSFX2(1, 1f);
				EncryptedPlayerPrefs.SetInt ("Tutorial", 2);
				EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 1000);
				basicLineButton.transform.GetChild (7).gameObject.SetActive (true);
				basicLineButton.GetComponent<BoxCollider2D> ().enabled = true;
				GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].GetComponent<Animator> ().SetBool ("Grow", false);
			}
		} else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 21) {
			if (EncryptedPlayerPrefs.GetInt("Tutorial") == 3) {
				basicLineButton.transform.GetChild (7).gameObject.SetActive (true);
				basicLineButton.GetComponent<BoxCollider2D> ().enabled = true;
				GameLogic.Instance.balloons [GameLogic.Instance.tutorialTexts.CatSizeBalloon ()].GetComponent<Animator> ().SetBool ("Grow", false);
			}
		} else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 24) {
			if (EncryptedPlayerPrefs.GetInt("Tutorial") == 4) {
				basicBaitButton.GetComponent<BoxCollider2D> ().enabled = true;
				basicBaitButton.transform.GetChild (11).gameObject.SetActive (true);
			}
		} else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 26 && !minigameActivated) {
			catButton.GetComponent<CatsButton>().phase = 3;
			circleSelect.gameObject.SetActive (true);
			arrowSelect.gameObject.SetActive (true);	
			minigameActivated = true;
		} else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 27) {
			// Needs deactivateObjects[2] to carry a LevelButton.
			deactivateObjects[2].GetComponent<LevelButton>().CheckLevelUp();
		}else if (readytoNext && GameLogic.Instance.tutorialTexts.TutorialNodeId() == 33) {
			StartCoroutine (EndTutorial ());
		}


	}

	/// <summary>
	/// Also runs when EndTutorial deactivates this object, so the touch handler is removed then
	/// too.
	/// </summary>
	void OnDisable()
	{
		EasyTouch.On_TouchStart -= On_TouchStart;
	}

	void OnDestroy()
	{
		// Don't forget to unsubscribe when on destroy, or you'll have exceptions !
		EasyTouch.On_TouchStart -= On_TouchStart;
	}
}
