/*
 * Steps through nine localized tips with two arrow buttons that share one static counter, so each
 * arrow continues from the tip the other last showed.
 */
using UnityEngine;

public class ArrowsTips: MonoBehaviour {

		private Vector3 originalSize;
		public bool leftRight;
		public Animator tipsBoing, descriptionBoing, countBoing;
		public EasyFontTextMesh tipsText, actualTips;
		private static int tipsNumber;

		void OnEnable(){
			tipsNumber = 1;
			// Both arrows reset the counter, but only the left one (leftRight false) writes tip 1
			// to the texts.
			if( !leftRight ){
				tipsText.Text = LocalizationText.GetText("Tip1");
				actualTips.Text = "1/9";
			}
		}
		void Start() {
			originalSize = transform.localScale;
		}

		void OnMouseDown() {
			transform.localScale *= 0.8f;
			GetComponent<AudioFromAnim>().PlayAudioSFX(0,1);
		}
		void OnMouseUp() {
			transform.localScale = originalSize;
	
			
			tipsBoing.SetTrigger("Boing");
			descriptionBoing.SetTrigger("Boing");
			countBoing.SetTrigger("Boing");
			// Wraps 1 back to 9 and 9 forward to 1.
			if( !leftRight ){
				tipsNumber--;
				if( tipsNumber == 0)
					tipsNumber = 9;
			}else{
				tipsNumber++;
				if( tipsNumber == 10)
					tipsNumber = 1;
			}
			tipsText.Text = LocalizationText.GetText("Tip"+tipsNumber);
			actualTips.Text = tipsNumber + "/9";
		}
	}
