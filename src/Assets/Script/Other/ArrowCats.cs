/*
 * Arrow button that cycles every cat button under catButtons one type left or right, wrapping
 * within 1 to 9. Pressing shrinks the arrow to 80% with its Animator off. Releasing restores the
 * scale, turns the Animator back on, plays a sound, steps each button's catType and calls its
 * CatLogic. It then shows the description for the second child's type.
 */
using UnityEngine;

public class ArrowCats : MonoBehaviour
{
    Vector3 originalSize;

    public bool leftRight;

    public GameObject catButtons;

    public EasyFontTextMesh catDescription;

    void Start()
    {
        originalSize = transform.localScale;
    }

    void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        transform.localScale *= 0.8F;
    }

    void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;

        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);

        // leftRight false steps each type down, true steps it up.
        if (!leftRight)
        {
            for (int i = 0; i < catButtons.transform.childCount; i++)
            {
                catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().catType--;
                // Wraps downward: a type of 1 becomes 0 here and is set to 9.
                if (catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().catType <= 0)
                {
                    catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().catType = 9;
                }
                catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().CatLogic();                
            }            
        }
        else
        {
            for (int i = 0; i < catButtons.transform.childCount; i++)
            {
                catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().catType++;
                // Wraps upward: a type of 9 becomes 10 here and is set to 1.
                if (catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().catType >= 10)
                {
                    catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().catType = 1;
                }
                catButtons.transform.GetChild(i).GetChild(0).GetComponent<CatCharacterButton>().CatLogic();                
            }            
        }

        // The key is built from the type of the child at index 1, for example "CatDescription4",
        // so catButtons needs at least two children.
        catDescription.Text = LocalizationText.GetText("CatDescription" + catButtons.transform.GetChild(1).GetChild(0).GetComponent<CatCharacterButton>().catType);

    }
}
