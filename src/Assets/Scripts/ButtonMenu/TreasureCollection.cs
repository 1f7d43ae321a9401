/*
 * Opens the treasure collection banner over the aquarium. OnEnable shows a marker child while
 * NewTreasure is 1. Releasing the button freezes scrolling and fish taps, colours each treasure
 * slot from the Treasures string and writes the found count. It then clears the NewTreasure flag
 * and marker before fading in and growing the banner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreasureCollection : MonoBehaviour {

	private Vector3 originalSize;
	public GameObject backgrounds, aquariumFishesParent, treasureCollectorBanner, touchParticles;
	public AquariumScroll aquariumScroll;

	public Animator fadeTreasureCollection;

	public Transform aquiariumFishesParent;
	
	private void OnEnable (){
		EncryptedPlayerPrefs.Init();
		if( EncryptedPlayerPrefs.GetInt("NewTreasure") == 1)
			transform.GetChild(0).gameObject.SetActive(true);
		else
			transform.GetChild(0).gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start (){
		originalSize = transform.localScale;
	}	

	IEnumerator ActivateTreasureBanner(){
		aquariumScroll.enabled = false;
		foreach(Collider2D col in transform.parent.GetComponentsInChildren<Collider2D>() )
			col.enabled = false;
		// Fish colliders sit in different places: in the main aquarium under aquariumFishesParent,
		// in a tank under child 1 of backgrounds' child 2 + currentTank, so tank 0 uses child 2.
		if( !TanksButton.isTank ){
			foreach(Collider2D col in aquariumFishesParent.transform.GetComponentsInChildren<Collider2D>() )
				col.enabled = false;
		}else{
			foreach(Collider2D col in backgrounds.transform.GetChild(2+TanksButton.currentTank).GetChild(1).GetComponentsInChildren<Collider2D>() )
				col.enabled = false;
		}

		string treasures = EncryptedPlayerPrefs.GetString("Treasures");
		int counter = 0;

		// Each character is one treasure slot: numeric value 0 paints it black, anything else
		// paints it white and counts it. GetNumericValue gives -1 for non-digits, so those count
		// as found. Child 1 needs a slot for every character.
		for( int i = 0; i < treasures.Length ; i++ ){
			if( char.GetNumericValue(treasures[i]) != 0 ){
				treasureCollectorBanner.transform.GetChild(1).GetChild(i).GetComponent<SpriteRenderer>().color = Color.white;
				counter++;
			}else
				treasureCollectorBanner.transform.GetChild(1).GetChild(i).GetComponent<SpriteRenderer>().color = Color.black;
		}

		// Shows found over total, for example 3 found of 20 gives "3/20", with the total taken
		// from GameLogic's treasure list.
		treasureCollectorBanner.transform.GetChild(3).GetComponent<EasyFontTextMesh>().Text = counter + "/" +  GameLogic.Instance.treasures.Count;

		touchParticles.SetActive(false);
		if( EncryptedPlayerPrefs.GetInt("NewTreasure") == 1 ){
			EncryptedPlayerPrefs.SetInt("NewTreasure",0);
			transform.GetChild(0).gameObject.SetActive(false);
		}

		treasureCollectorBanner.transform.parent.gameObject.SetActive(true);
		fadeTreasureCollection.SetBool("Fade",true);

		GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
		treasureCollectorBanner.GetComponent<Animator>().SetBool("Grow",true);
		yield return new WaitForSeconds(0.3f);
		foreach(Collider2D col in treasureCollectorBanner.transform.GetComponentsInChildren<Collider2D>() )
			col.enabled = true;

	}

	void OnMouseDown (){
		transform.localScale *= 0.8f;
	}
	void OnMouseUp(){
		transform.localScale = originalSize;
		StartCoroutine(ActivateTreasureBanner());
	}
}
