/*
 * Switches the aquarium view to one of several tanks. Releasing the button runs ActivateTank,
 * which records the choice in TanksButton's static fields and fades to black. After 0.5 seconds it
 * resets the scroll and fills the chosen tank through FillTankAquarium, then closes the tank menu
 * and shows the tank. FillTankAquarium reads owned fish from the FishNumbers string and sets up
 * the pooled fish objects under the tank's second child.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ButtonTanks : MonoBehaviour {

		private Vector3 originalSize;
		public int tank;
		public GameObject bgAquarium,aquariumFishesParent;
		public GameObject[] tanks;
		public AquariumScroll aquariumScroll;
		public Animator fadeBlack, fadeMoreTanks;
		public GameObject aquarium;
		// Use this for initialization

		private void OnEnable() {
			// Only the button for tank 1 resizes its label: 0.36 for Russian, 0.4 otherwise.
			if( tank == 1 ){
				if( PlayerPrefs.GetInt("language") == (int)LocalizationText.languages.Russian )
					transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.36f;
				else
					transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.4f;
			}
		}
		void Start() {
			originalSize = transform.localScale;
		}

		public void FillTankAquarium (){
			List<int> fishesList = new List<int>();
			// Each character is one fish: '0' means not owned, and '1' to '3' pick the display
			// scale below; the string must be at least 158 characters long.
			char[] storedNumbers = EncryptedPlayerPrefs.GetString("FishNumbers").ToCharArray(); //get the numbers

			// Only fish 135 to 149 and fish 157 belong here; the list stays ascending, so 157,
			// when owned, is last.
			for( int i = 135 ; i < 150 ; i++ ){ // Save in new list only the fishes the player has
				
				if( storedNumbers[i] != '0' )
					fishesList.Add(i);
			}
			if( storedNumbers[157] != '0'){
				fishesList.Add(157);
			}
			for(int j = 0; j < fishesList.Count; j++){ 
				// Fish 157 only turns on the fixed slot 15 and skips all setup below; every other
				// fish uses slot j, its place in the list.
				if( fishesList[j] == 157 )
					tanks[tank].transform.GetChild(1).GetChild(15).gameObject.SetActive(true);
				else{
					tanks[tank].transform.GetChild(1).GetChild(j).gameObject.SetActive(true);
					tanks[tank].transform.GetChild(1).GetChild(j).GetComponent<FishBehaviour>().id = fishesList[j];
					// Clearing every part's sprite and scale first keeps parts from a previous
					// fish in this slot from showing.
					for ( int i = 0; i < tanks[tank].transform.GetChild(1).GetChild(j).GetChild(0).GetChild(0).childCount; i++  ){
						tanks[tank].transform.GetChild(1).GetChild(j).GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sprite = null;
						tanks[tank].transform.GetChild(1).GetChild(j).GetChild(0).GetChild(0).GetChild(i).localScale = Vector3.one;
					}

					for ( int i =  0 ; i < GameLogic.Instance.fishes[fishesList[j]].partName.Length; i++ ){
						tanks[tank].transform.GetChild(1).GetChild(j).GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sprite = 
						GameLogic.Instance.fishes[fishesList[j]].sprites[i];
						tanks[tank].transform.GetChild(1).GetChild(j).GetChild(0).GetChild(0).GetChild(i).localPosition = GameLogic.Instance.fishes[fishesList[j]].assetsPositions[i];
						tanks[tank].transform.GetChild(1).GetChild(j).GetChild(0).GetChild(0).GetChild(i).name = GameLogic.Instance.fishes[fishesList[j]].partName[i];
						// Each slot's parts are offset by 5 + 6j in sorting order, so slot 0 adds
						// 5 and slot 1 adds 11.
						tanks[tank].transform.GetChild(1).GetChild(j).GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = GameLogic.Instance.fishes[fishesList[j]].sortLayer[i] + (5 + 6 * j);
				// Parts named "Right" flip by isMirrored and those named "Left" by isMirrored2; a
				// name holding both follows the Right rule, and other parts keep their flip.
				if( GameLogic.Instance.fishes[fishesList[j]].isMirrored && GameLogic.Instance.fishes[fishesList[j]].partName[i].Contains("Right")){
					tanks[tank].transform.GetChild(1).GetChild(j).GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = true;
				}else if( !GameLogic.Instance.fishes[fishesList[j]].isMirrored && GameLogic.Instance.fishes[fishesList[j]].partName[i].Contains("Right")){
							tanks[tank].transform.GetChild(1).GetChild(j).GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
						}

				else if( GameLogic.Instance.fishes[fishesList[j]].isMirrored2 && GameLogic.Instance.fishes[fishesList[j]].partName[i].Contains("Left")){
					tanks[tank].transform.GetChild(1).GetChild(j).GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = true;
				}else if( !GameLogic.Instance.fishes[fishesList[j]].isMirrored2 && GameLogic.Instance.fishes[fishesList[j]].partName[i].Contains("Left"))
						tanks[tank].transform.GetChild(1).GetChild(j).GetChild(0).GetChild(0).GetChild(i).GetComponent<SpriteRenderer>().flipX = false;
				
				}

					// Layout runs once per slot, because inTank stays true, so later fills keep
					// the position, speed and height set here.
					if( !tanks[tank].transform.GetChild(1).GetChild(j).GetComponent<FishBehaviour>().inTank ){
						float x = 0, y = 0;

						// Even slots start left at x = -9.83 and odd slots right at 9.83. With
						// half = (Count - 1) / 2 in integer division, slots below half move
						// outward 1.44 per pair and the rest move back in. For Count 7, half is 3:
						// slot 2 gets -11.27 and slot 3 gets 9.83 + 4.32 - 1.44 = 12.71.
						if( j % 2 == 0 ){	
						if(j < (fishesList.Count - 1)/2)
							x = (-9.83f - Mathf.Floor(j/2)*1.44f);
						else
							x =  (-9.83f - ((fishesList.Count - 1)/2)*1.44f + Mathf.Floor(j/2)*(1.44f));

						}else{
							if(j < (fishesList.Count - 1)/2)
								x = (9.83f + Mathf.Floor(j/2)*1.44f);
							else
								x = (9.83f  + ((fishesList.Count - 1)/2)*1.44f - Mathf.Floor(j/2)*(1.44f));
						}
						// Heights fall from 3.4 by 5.8 / Count per slot: with 7 fish, slot 0 sits
						// at 3.4 and slot 6 near -1.57.
						y = 3.4f - (5.8f/fishesList.Count)*j;
						tanks[tank].transform.GetChild(1).GetChild(j).GetComponent<FishBehaviour>().speed = Random.Range(0.5f,1.2f);
						tanks[tank].transform.GetChild(1).GetChild(j).GetComponent<FishBehaviour>().startHeight = y;
						tanks[tank].transform.GetChild(1).GetChild(j).localPosition = new Vector3(x,y,0);

						tanks[tank].transform.GetChild(1).GetChild(j).GetComponent<FishBehaviour>().inTank = true;
					}
				// Characters '1', '2' and '3' give scales 0.5, 0.65 and 0.8, with even slots
				// mirrored by a negative x; any other character leaves the scale unchanged.
				if( j % 2 == 0 ){
					switch (storedNumbers[fishesList[j]]){
						case '1':
							tanks[tank].transform.GetChild(1).GetChild(j).localScale = new Vector3(-0.5f,0.5f,1);
						break;

						case '2':
							tanks[tank].transform.GetChild(1).GetChild(j).localScale = new Vector3(-0.65f,0.65f,1);
						break;

						case '3':
							tanks[tank].transform.GetChild(1).GetChild(j).localScale = new Vector3(-0.8f,0.8f,1);
						break;
					}
				}
				else{
					switch (storedNumbers[fishesList[j]]){
						case '1':
							tanks[tank].transform.GetChild(1).GetChild(j).localScale = new Vector3(0.5f,0.5f,1);
						break;

						case '2':
							tanks[tank].transform.GetChild(1).GetChild(j).localScale = new Vector3(0.65f,0.65f,1);
						break;

						case '3':
							tanks[tank].transform.GetChild(1).GetChild(j).localScale = new Vector3(0.8f,0.8f,1);
						break;
						
					}
				}
				tanks[tank].transform.GetChild(1).GetChild(j).GetChild(0).GetComponent<Animator>().enabled = true;
				}
			}

		}


		IEnumerator ActivateTank() {
			TanksButton.isTank = true;
			TanksButton.currentTank = tank;
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,0.5f);
			if(tank < tanks.Length ){
				// This button's collider and two siblings' colliders go off before the fade, so
				// the menu cannot be tapped again during the wait.
				GetComponent<BoxCollider2D>().enabled = false;
				transform.parent.GetChild(0).GetComponent<CircleCollider2D>().enabled = false;
				transform.parent.GetChild(2).GetComponent<BoxCollider2D>().enabled = false;
				fadeBlack.SetBool("Fade",true);
				yield return new WaitForSeconds(0.5f);

				transform.parent.GetChild(7).GetChild(2).gameObject.SetActive(false);
				aquarium.transform.GetChild(6).GetChild(0).GetChild(0).gameObject.SetActive(false);
				EncryptedPlayerPrefs.SetInt("NewFish",0);
				aquariumScroll.fPosy = 0;
				bgAquarium.transform.localPosition = Vector3.zero;
				FillTankAquarium();
				fadeMoreTanks.SetBool("Fade",false);
				transform.parent.GetComponent<Animator>().SetBool("Grow",false);
				fadeBlack.SetBool("Fade",false);
				aquariumFishesParent.gameObject.SetActive(false);
				foreach (Collider2D col in aquarium.GetComponentsInChildren<Collider2D>())
					col.enabled = true;
				bgAquarium.SetActive(false);
				tanks[tank].SetActive(true);
				// Deactivating the menu's root stops this button's coroutine, so this must stay
				// the last step.
				transform.parent.parent.gameObject.SetActive(false);
			}
		}

		void OnMouseDown (){
			transform.localScale *= 0.8f;
		}
		void OnMouseUp(){
			transform.localScale = originalSize;
			StartCoroutine(ActivateTank());
		}
	}
