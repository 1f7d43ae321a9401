/*
 * Writes each of seven stored bait quantities into its text field as a two-digit count, refreshed
 * each time the object is enabled.
 */
using UnityEngine;

public class BaitCount : MonoBehaviour
{

    public EasyFontTextMesh[] baitNumbers;

    void OnEnable()
    {
        BaitsLogicNumber();
    }

    public void BaitsLogicNumber()
    {
        // baitNumbers needs at least seven entries. A count of 5 shows as "x05", 42 as "x42", and
        // 100 or more is capped at "x99".
        for (int i = 0; i < 7; i++)
        {
            if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + i) <= 9)
            {
                baitNumbers[i].Text = ("x0" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + i).ToString());
            }
            else
            {
                if (EncryptedPlayerPrefs.GetInt("BaitQuantity" + i) >= 100)
                {
                    baitNumbers[i].Text = "x99";
                }
                else
                {
                    baitNumbers[i].Text = ("x" + EncryptedPlayerPrefs.GetInt("BaitQuantity" + i).ToString());
                }
            }
        }
    }

}
