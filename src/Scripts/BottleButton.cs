/*
 * Handles a tappable bottle that pays a random coin reward and, during task 3 or 4, counts down
 * the steps shown on the task button. A tap first updates the step counter and task label. It then
 * disables the bottle's collider, animates the bottle down, plays sounds, emits coin particles at
 * the bottle and adds coins. OnEnable restores the collider only while the settings button's
 * collider is enabled.
 */
using UnityEngine;

public class BottleButton : MonoBehaviour
{
    public CircleCollider2D settingsButton;
    public GameObject taskButton;

    void OnEnable()
    {
        if (settingsButton.enabled)
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    void DownBottle()
    {
        GetComponent<Animator>().SetBool("Down", true);
        GetComponent<AudioFromAnim>().PlayAudioSFX3(2, 1f, 1f);
    }

    void DeactivateBottle()
    {
        transform.parent.gameObject.SetActive(false);
    }

    void OnMouseDown()
    {
        if (EncryptedPlayerPrefs.GetInt("ActualTask") == 3 || EncryptedPlayerPrefs.GetInt("ActualTask") == 4)
        {
            // Steps is only decremented while it is positive. Reaching 0 marks the task complete;
            // otherwise "#" in the mission text is replaced by the remaining count. SetTag runs
            // for task 3 or 4 even when Steps was already 0.
            if (EncryptedPlayerPrefs.GetInt("Steps") > 0)
            {
                EncryptedPlayerPrefs.SetInt("Steps", EncryptedPlayerPrefs.GetInt("Steps") - 1);
                if (EncryptedPlayerPrefs.GetInt("Steps") == 0)
                {
                    taskButton.GetComponent<Animator>().SetBool("Task", true);
                    taskButton.GetComponent<Animator>().SetTrigger("Boing");
                    taskButton.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
                    taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("TaskComplete");
                }
                else
                {
                    taskButton.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
                    taskButton.transform.GetChild(1).GetComponent<EasyFontTextMesh>().Text = LocalizationText.GetText("Mission2").Replace("#", EncryptedPlayerPrefs.GetInt("Steps").ToString());
                }
            }
            taskButton.GetComponent<TaskButton>().SetTag();
        }

        // Disabling the collider stops a second tap from paying out again before the bottle is
        // enabled anew.
        GetComponent<BoxCollider2D>().enabled = false;
        
        GetComponent<Animator>().SetBool("Down", true);

        GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1f);

        
        CoinParticle.direct = false;
        CoinParticle.particlePosition = transform.position;
        GetComponent<AudioFromAnim>().PlayAudioSFX2(2, 1f);
        CoinParticle.CallNonStaticEmission(10, 1);
        GetComponent<AudioFromAnim>().PlayAudioSFX3(0, 1f, 1f);

        int rnd = 0;
        // Random.Range with ints excludes the upper bound, so rnd is 1, 2 or 3. That gives 15, 20
        // or 25 coins, each with equal chance.
        rnd = Random.Range(1, 4);
        if (rnd == 1)
        {
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 15);
        }
        else if (rnd == 2)
        {
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 20);
        }
        else
        {
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 25);
        }
    }
}
