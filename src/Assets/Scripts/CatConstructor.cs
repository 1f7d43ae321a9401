/*
 * Dresses one cat from saved choices read through EncryptedPlayerPrefs. Start compares this
 * object's slot, catBuild, with "ExtraSlot" and calls BuildCat when the slot is unlocked. BuildCat
 * first adjusts some saved values. It then shows the rod, reel and line when the slot has an
 * "IdleTime" entry. Next it copies part sprites from the chosen Cats entry onto the renderers in
 * actualCatBody, and last it picks a face through MissedTapCat. Saved selections are 1-based, so
 * each is reduced by 1 before it indexes rodSprites, reelSprites, lineColors or cats.
 */
using System.Collections.Generic;
using UnityEngine;

public class CatConstructor : MonoBehaviour
{
    /// <summary>
    /// Slot number used as the suffix of most keys; Start builds only for values 1 through 3.
    /// </summary>
    public int catBuild;
    /// <summary>
    /// Index 0 is the body renderer whose child hierarchy holds the rod, reel and line and the
    /// renderer at child 9/3; indices 1 and 4 through 32 receive part sprites in BuildCat.
    /// </summary>
    public SpriteRenderer[] actualCatBody;
    public Sprite[] rodSprites;
    public Sprite[] reelSprites;
    public List<Cats> cats = new List<Cats>();
    public Gradient[] lineColors;
    public MiniGame1 miniGame;

    private void Start()
    {
        // Called before the first read of EncryptedPlayerPrefs in this component.
        EncryptedPlayerPrefs.Init();
        // A slot builds when catBuild is between 1 and ExtraSlot + 1. With ExtraSlot 1, slots 1
        // and 2 build and slot 3 is left alone. An ExtraSlot outside 0 to 2 builds nothing.
        if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 0)
        {
            if (catBuild == 1)
            {
                BuildCat();
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 1)
        {
            if (catBuild == 1)
            {
                BuildCat();
            }
            else if (catBuild == 2)
            {
                BuildCat();
            }

        }
        else if (EncryptedPlayerPrefs.GetInt("ExtraSlot") == 2)
        {
            if (catBuild == 1)
            {
                BuildCat();
            }
            else if (catBuild == 2)
            {
                BuildCat();
            }
            else if (catBuild == 3)
            {
                BuildCat();
            }
        }
    }
    public void BuildCat()
    {
        if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
        {
            // Once Tutorial is 9, each unlocked slot (ExtraSlot + 1 of them) is given a rod of at
            // least 1, so the rod lookup below reads index 0 or higher for those slots.
            for (int i = 0; i < EncryptedPlayerPrefs.GetInt("ExtraSlot") + 1; i++)
            {
                if (!EncryptedPlayerPrefs.HasKey("SlotSelectedRod" + (i + 1)) || EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + (i + 1)) < 1)
                {
                    EncryptedPlayerPrefs.SetInt("SlotSelectedRod" + (i + 1), 1);
                }
            }
        }

        // Only slots with an IdleTime entry show gear. The rod and reel sprites share the
        // SlotSelectedRod index, so rod 2 selects rodSprites[1] and reelSprites[1].
        if (EncryptedPlayerPrefs.HasKey("IdleTime" + catBuild))
        {
            actualCatBody[0].transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = rodSprites[EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + catBuild) - 1];
            actualCatBody[0].transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sprite = reelSprites[EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + catBuild) - 1];
            actualCatBody[0].transform.GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(true);
            actualCatBody[0].transform.GetChild(9).GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
            actualCatBody[0].transform.GetChild(0).GetChild(0).GetChild(1).GetComponent<LineRenderer>().colorGradient = lineColors[EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + catBuild) - 1];
        }

        // Runs over all three slots whatever catBuild is. A slot with item 6 selected gets its
        // Slot{i}Rod6 or Slot{i}Line6 flag set to 1, and a flag that is already set stays as it
        // is.
        for (int i = 1; i < 4; i++)
        {
            if (EncryptedPlayerPrefs.GetInt("Slot" + i + "Rod6") == 0 && EncryptedPlayerPrefs.GetInt("SlotSelectedRod" + i) == 6)
            {
                EncryptedPlayerPrefs.SetInt("Slot" + i + "Rod6", 1);
            }
            if (EncryptedPlayerPrefs.GetInt("Slot" + i + "Line6") == 0 && EncryptedPlayerPrefs.GetInt("SlotSelectedLine" + i) == 6)
            {
                EncryptedPlayerPrefs.SetInt("Slot" + i + "Line6", 1);
            }
        }

        // Every part comes from one Cats entry, chosen by this slot's CatSelected minus 1; entries
        // 2 and 3 of actualCatBody are not assigned here.
        actualCatBody[0].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].body;
        actualCatBody[1].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].leftArm;
        actualCatBody[4].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].leftLegFlexed;
        actualCatBody[5].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].leftLegStraight;
        actualCatBody[6].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].tail;
        actualCatBody[7].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].TailStraight;
        actualCatBody[8].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].head;
        actualCatBody[9].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].leftEar;
        actualCatBody[10].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].rightEar;
        actualCatBody[11].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyeLeft;
        actualCatBody[12].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].pupilLeft;
        actualCatBody[13].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyelashesLeft;
        actualCatBody[14].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].blinkLeft;
        actualCatBody[15].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyebrowLeft;
        actualCatBody[16].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyeRight;
        actualCatBody[17].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].pupilRight;
        actualCatBody[18].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyelashesRight;
        actualCatBody[19].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].blinkRight;
        actualCatBody[20].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyebrowRight;
        actualCatBody[21].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].mouthIdle;
        actualCatBody[22].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].nose;
        actualCatBody[23].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyes9;
        actualCatBody[24].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].helmetFront;
        actualCatBody[25].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].helmetBack;
        actualCatBody[26].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].glasses;
        actualCatBody[27].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].goldenHair;
        actualCatBody[28].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyebrowLeft8;
        actualCatBody[29].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].eyebrowRight8;
        actualCatBody[30].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].rightArm;
        actualCatBody[31].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].rightLegFlexed;
        actualCatBody[32].sprite = cats[EncryptedPlayerPrefs.GetInt("CatSelected" + catBuild) - 1].rightLegStraight;

        // Only a cat whose parent's name contains "Puppet" picks its face from the climate and
        // bait; every other cat gets "o,D".
        if (transform.parent.name.Contains("Puppet"))
        {
            // "o,D" covers climate 7 or 8, bait 7, 0 or -1, and a bait equal to the climate; any
            // other pairing gets "Ò,c". With climate 3, bait 3 gives "o,D" and bait 5 gives "Ò,c".
            if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 8 || EncryptedPlayerPrefs.GetInt("SelectedBait" + catBuild) == 7 || EncryptedPlayerPrefs.GetInt("SelectedBait" + catBuild) == 0)
            {
                actualCatBody[0].GetComponent<MissedTapCat>().BuildCatFace("o,D");
            }
            else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + catBuild) == EncryptedPlayerPrefs.GetInt("ActualClimate"))
            {
                actualCatBody[0].GetComponent<MissedTapCat>().BuildCatFace("o,D");
            }
            else if (EncryptedPlayerPrefs.GetInt("SelectedBait" + catBuild) == -1)
            {
                actualCatBody[0].GetComponent<MissedTapCat>().BuildCatFace("o,D");
            }
            else
            {
                actualCatBody[0].GetComponent<MissedTapCat>().BuildCatFace("Ò,c");
            }
        }
        else
        {
            actualCatBody[0].GetComponent<MissedTapCat>().BuildCatFace("o,D");
        }
    }
    /// <summary>
    /// Passes the jump-finished signal on to the assigned MiniGame1, so miniGame must be set before
    /// this runs.
    /// </summary>
    void JumpEnded()
    {
        miniGame.JumpEnded();
    }
}
/// <summary>
/// Serializable so Unity can show and save the cats list in the inspector; each entry holds the
/// sprites BuildCat reads for one cat.
/// </summary>
[System.Serializable]
public class Cats
{
    /// <summary>
    /// Copies parts by fixed position, so bodyParts must hold at least 33 sprites in this order.
    /// </summary>
    public Cats(Sprite[] bodyParts)
    {
        body = bodyParts[0];
        leftArm = bodyParts[1];
        reel = bodyParts[3];
        leftLegFlexed = bodyParts[4];
        leftLegStraight = bodyParts[5];
        tail = bodyParts[6];
        TailStraight = bodyParts[7];
        head = bodyParts[8];
        leftEar = bodyParts[9];
        rightEar = bodyParts[10];
        eyeLeft = bodyParts[11];
        pupilLeft = bodyParts[12];
        eyelashesLeft = bodyParts[13];
        blinkLeft = bodyParts[14];
        eyebrowLeft = bodyParts[15];
        eyeRight = bodyParts[16];
        pupilRight = bodyParts[17];
        eyelashesRight = bodyParts[18];
        blinkRight = bodyParts[19];
        eyebrowRight = bodyParts[20];
        mouthIdle = bodyParts[21];
        nose = bodyParts[22];
        eyes9 = bodyParts[23];
        helmetFront = bodyParts[24];
        helmetBack = bodyParts[25];
        glasses = bodyParts[26];
        goldenHair = bodyParts[27];
        rightArm = bodyParts[28];
        rightLegFlexed = bodyParts[29];
        rightLegStraight = bodyParts[30];
        eyebrowLeft8 = bodyParts[31];
        eyebrowRight8 = bodyParts[32];
    }
    public Sprite body;
    public Sprite leftArm;
    public Sprite reel;
    public Sprite leftLegFlexed;
    public Sprite leftLegStraight;
    public Sprite tail;
    public Sprite TailStraight;
    public Sprite head;
    public Sprite leftEar;
    public Sprite rightEar;
    public Sprite eyeLeft;
    public Sprite pupilLeft;
    public Sprite eyelashesLeft;
    public Sprite blinkLeft;
    public Sprite eyebrowLeft;
    public Sprite eyebrowLeft8;
    public Sprite eyeRight;
    public Sprite pupilRight;
    public Sprite eyelashesRight;
    public Sprite blinkRight;
    public Sprite eyebrowRight;
    public Sprite eyebrowRight8;
    public Sprite mouthIdle;
    public Sprite nose;
    public Sprite eyes9;
    public Sprite helmetFront;
    public Sprite helmetBack;
    public Sprite glasses;
    public Sprite goldenHair;
    public Sprite rightArm;
    public Sprite rightLegFlexed;
    public Sprite rightLegStraight;
}
