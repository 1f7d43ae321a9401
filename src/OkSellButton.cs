/*
 * Runs the confirm button on a panel shown after a minigame. Releasing it takes one of two paths.
 * The keep path (sell false) may award coins and then runs DeactivateBanner. The sell path (sell
 * true) runs SellFish, which credits coins or jewels for the caught item. Both coroutines close
 * the panel, fade to black and reset the main-menu scene: camera size, cat and fish slots, sky and
 * sea layout, the MiniGame1 component and the music. Both then enable the share banner, the rate
 * banner or the menu colliders, and deactivate the panel hierarchy last. State is shared through
 * GameLogic.Instance, static CoinParticle fields and EncryptedPlayerPrefs keys.
 */
using System;
using System.Collections;
using UnityEngine;

public class OkSellButton : MonoBehaviour
{
    /// <summary>
    /// Local scale captured once in Start. OnMouseUp assigns it back rather than dividing by 0.8,
    /// so repeated presses cannot make the button drift in size.
    /// </summary>
    private Vector3 originalSize;

    /// <summary>
    /// Picks the path on release: true runs SellFish, false runs the optional coin award and then
    /// DeactivateBanner.
    /// </summary>
    public bool sell;
    /// <summary>
    /// Compared against the sentinel values -2, -3 and -4 in SellFish. It is also compared with
    /// GameLogic.Instance.fishes.Count to decide whether the share banner appears. Any other value
    /// falls to the ordinary coin roll.
    /// </summary>
    public float fishId;
    public int treasureId;        // -1 coins, -2 joias, qualquer outro id em treasure
    /// <summary>
    /// Scales every reward. SellFish handles 1 to 3 in its random rolls, and OnMouseUp also accepts
    /// 4. Any other value makes those rolls add 0 coins.
    /// </summary>
    public int difficulty;
    /// <summary>
    /// One-based slot of the cat and fish that took part, read as cats[catSlot - 1] and
    /// fishes[catSlot - 1]. It must be at least 1 and within both arrays, or the indexing throws.
    /// </summary>
    public int catSlot;
    public Camera backgroundCamera;
    public GameObject rateBanner;
    public GameObject shareButton;
    public GameObject mainMenu;
    public GameObject miniGame1;
    public GameObject astro;
    public GameObject stars;
    public GameObject clouds;
    public GameObject mountains;
    public GameObject sea;
    public GameObject shinesWater;
    public GameObject docks;
    public GameObject waves;
    public GameObject miniGameMountains;
    public SpriteRenderer plusStore;
    public LevelButton level;
    public GameObject[] cats;
    public GameObject[] fishes;
    /// <summary>
    /// Colliders switched back on at the end of each path so the cats can be tapped again.
    /// </summary>
    public Collider2D[] catsColliders;
    public Animator fadeBlack;
    public Animator storeCount;
    public Animator fadeRate;
    public TutorialButton tutorialButton;
    public GameObject shareBanner;

    /// <summary>
    /// Shrinks the label on child 0 for language indices 0, 1, 5 and 6. Any other language keeps
    /// the size already set on the EasyFontTextMesh. Because this runs on every enable, the size is
    /// reapplied each time the panel reappears.
    /// </summary>
    void OnEnable()
    {
        if (PlayerPrefs.GetInt("language") == 0)
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.63f;
        }
        else if (PlayerPrefs.GetInt("language") == 1)
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.55f;
        }
        else if (PlayerPrefs.GetInt("language") == 5)
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.38f;
        }
        else if (PlayerPrefs.GetInt("language") == 6)
        {
            transform.GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.45f;
        }
    }

    void Start()
    {
        originalSize = transform.localScale;
    }

    /// <summary>
    /// Keep path. It closes the share button's panel, then this button's panel, and fades to black.
    /// After a one-second realtime wait it either advances the tutorial or unlocks the cats, then
    /// rebuilds the menu scene. The real-time waits keep running even if Time.timeScale is 0, and
    /// timeScale is restored to 1 later in this method.
    /// </summary>
    IEnumerator DeactivateBanner()
    {
        shareButton.transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSecondsRealtime(0.1f);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        fadeBlack.SetBool("Fade", true);
        // Both colliders are turned off here so neither button can start another coroutine while
        // this one runs.
        GetComponent<BoxCollider2D>().enabled = false;
        shareButton.GetComponent<BoxCollider2D>().enabled = false;

        yield return new WaitForSecondsRealtime(1f);

        // While the Tutorial key is not 9, the tutorial moves to node 27 and three of the tutorial
        // button's deactivateObjects are shown. Collider input on index 2 is disabled so it only
        // displays. The cats stay locked in this case, since their colliders are only re-enabled
        // in the else branch.
        if (EncryptedPlayerPrefs.GetInt("Tutorial") != 9)
        {
            GameLogic.Instance.tutorialTexts.SetNextNode(27);
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[2].gameObject.SetActive(true);
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[2].GetComponent<CircleCollider2D>().enabled = false;
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[3].gameObject.SetActive(true);
            tutorialButton.GetComponent<TutorialButton>().deactivateObjects[11].gameObject.SetActive(true);
            // The balloon index comes from CatSizeBalloon and is looked up again on each of these
            // lines. Its text is replaced with CatNodeText.
            GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].GetComponent<Animator>().SetBool("Grow", true);
            GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = GameLogic.Instance.tutorialTexts.CatNodeText();
            SpriteRenderer[] balloonRenderers = GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].GetComponentsInChildren<SpriteRenderer>();
            for (int i = 0; i < balloonRenderers.Length; i++)
            {
                // CatColorBalloon 0 gives white sprites with the coloured text top. Any other
                // value swaps them, giving coloured sprites with white text. The two colour values
                // are reused crosswise between the sprites and the text.
                if (GameLogic.Instance.tutorialTexts.CatColorBalloon() == 0)
                {
                    balloonRenderers[i].color = Color.white;
                }
                else
                {
                    balloonRenderers[i].color = new Color(0.003921569f, 0.6745098f, 0.7921569f, 1f);
                }
            }

            if (GameLogic.Instance.tutorialTexts.CatColorBalloon() == 0)
            {
                GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().FontColorTop = new Color(0, 0.6745098f, 0.7921569f, 1);
            }
            else
            {
                GameLogic.Instance.balloons[GameLogic.Instance.tutorialTexts.CatSizeBalloon()].transform.GetChild(0).GetComponent<EasyFontTextMesh>().FontColorTop = Color.white;
            }
        }
        else
        {
            for (int i = 0; i < catsColliders.Length; i++)
            {
                catsColliders[i].enabled = true;
            }
        }

        // The music setting 1 restarts GameLogic's loop. The old enumerator is stopped and a fresh
        // one is made from MusicLoop(), because a finished or stopped IEnumerator cannot be
        // restarted. Stopping first prevents two loops from running at once. The camera child's
        // AudioSource is then switched to this component's sound[2].
        if (PlayerPrefs.GetInt("music") == 1)
        {
            GameLogic.Instance.StopCoroutine(GameLogic.Instance.musicLoop);
            GameLogic.Instance.musicLoop = GameLogic.Instance.MusicLoop();
            GameLogic.Instance.StartCoroutine(GameLogic.Instance.musicLoop);
            // Looping is cleared here before the clip changes. SellFish does not touch loop, so
            // there the source keeps whatever loop state it had.
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().loop = false;
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Stop();
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[2];
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Play();
        }

        backgroundCamera.transform.localPosition = Vector3.zero;

        // First matching branch wins. Any model string containing "iPhone" but not "iPhone10"
        // takes size 5 regardless of aspect. For other devices, a 16:9 screen (aspect about 1.778)
        // gives size 5 and an 18:9 screen (2.0) gives size 5 with mountains at x -7.56. Models
        // containing "iPhone10" fall to the 4.35 branch, and a 4:3 iPad (1.333) reaches the size 6
        // branch. Aspects between the listed ranges, such as 1.9, match nothing and leave the
        // camera size and mountain position unchanged.
        if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
        {
            backgroundCamera.orthographicSize = 5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -0.77f, 0);
        }
        else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
        {
            backgroundCamera.orthographicSize = 5.5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -0.77f, 0);
        }
        else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
        {
            backgroundCamera.orthographicSize = 5.5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -0.77f, 0);
        }
        else if (Camera.main.aspect >= 2f && Camera.main.aspect <= 2.01f)
        {
            backgroundCamera.orthographicSize = 5f;
            mountains.transform.localPosition = new Vector3(-7.56f, -0.77f, 0);
        }
        else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
        {
            backgroundCamera.orthographicSize = 4.5f;
            mountains.transform.localPosition = new Vector3(-6.78f, -0.77f, 0);
        }
        else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17))
        {
            backgroundCamera.orthographicSize = 4.35f;
            mountains.transform.localPosition = new Vector3(-7.1f, -0.77f, 0);

        }
        else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
        {
            backgroundCamera.orthographicSize = 6f;
            mountains.transform.localPosition = new Vector3(-6.87f, -0.77f, 0);
        }
        else if (Camera.main.aspect >= 1.401f && Camera.main.aspect <= 1.43f)
        {
            backgroundCamera.orthographicSize = 5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -0.77f, 0);
        }

        // Tells the LevelButton the minigame was won before the menu reappears.
        level.winMiniGame = true;
        // Cat slots are fixed at x -0.13, -2.922 and -5.714, which are 2.792 apart. Each cat's
        // child 0 gets the same local offset.
        cats[0].transform.localPosition = new Vector3(-0.13f, -2.19f, 0);
        cats[0].transform.GetChild(0).localPosition = new Vector3(0.138f, -0.288f, 0);
        cats[1].transform.localPosition = new Vector3(-2.922f, -2.19f, 0);
        cats[1].transform.GetChild(0).localPosition = new Vector3(0.138f, -0.288f, 0);
        cats[2].transform.localPosition = new Vector3(-5.714f, -2.19f, 0);
        cats[2].transform.GetChild(0).localPosition = new Vector3(0.138f, -0.288f, 0);
        // Resets the chosen cat's Animator (child 2, child 0) in this order: integers cleared, Win
        // triggered, Caught cleared, EndMinigame set. Play then jumps straight to the start of
        // CatIdleSinEquipo on layer 0, so no transition from the minigame pose is shown.
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("RandomIdle", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("Level", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetTrigger("Win");
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("Caught", false);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", true);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, 0f);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        // Child 4 under child 9 is hidden, its sprite cleared and its rotation zeroed, so nothing
        // from the minigame stays attached to the cat.
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(9).GetChild(4).gameObject.SetActive(false);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(9).GetChild(4).GetComponent<SpriteRenderer>().sprite = null;
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(9).GetChild(4).localRotation = Quaternion.Euler(0, 0, 0);
        // Children from index 6 to the end of child 9 are hidden. Indices 0 to 5 are left as they
        // are, apart from index 4, which was handled above.
        for (int i = 6; i < cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(9).childCount; i++)
        {
            cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(9).GetChild(i).gameObject.SetActive(false);
        }
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().BuildCatFace("o,D");
        // Fish slots are x 6.1, 3.308 and 0.516, which share the same 2.792 spacing as the cats.
        fishes[0].transform.localPosition = new Vector3(6.1f, -3.9f, 0);
        fishes[1].transform.localPosition = new Vector3(3.308f, -3.9f, 0);
        fishes[2].transform.localPosition = new Vector3(0.516f, -3.9f, 0);
        fishes[catSlot - 1].transform.GetChild(2).gameObject.SetActive(false);

        // Pending Invoke calls and coroutines on MiniGame1 are cancelled before the component is
        // disabled, because disabling a MonoBehaviour does not cancel Invoke calls.
        miniGame1.GetComponent<MiniGame1>().CancelInvoke();
        miniGame1.GetComponent<MiniGame1>().StopAllCoroutines();
        miniGame1.GetComponent<MiniGame1>().enabled = false;
        astro.transform.localPosition = new Vector3(6.197f, 1, 0);
        astro.transform.localScale = new Vector3(1, 1, 1);
        stars.transform.localPosition = Vector3.zero;
        clouds.transform.localPosition = Vector3.zero;
        sea.transform.localPosition = new Vector3(0, -4.772f, 0);
        docks.transform.localPosition = new Vector3(-0.44f, -3.2f, 0);
        // The iPad / 4:3 test here is the same one used for the camera. It places the water shine
        // and waves lower on those screens.
        if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
        {
            shinesWater.transform.localPosition = new Vector3(0f, -4.97f, 0);
            waves.transform.localPosition = new Vector3(-1.34f, -6f, 0);
        }
        else
        {
            shinesWater.transform.localPosition = new Vector3(0f, -4.33f, 0);
            waves.transform.localPosition = new Vector3(-1.34f, -5f, 0);
        }

        // With ActualClimate 7, sea child 3 is shown already at the end of its Enter clip
        // (normalizedTime 1) and moved to the astro's x. That x was set to 6.197 just above, so
        // astro must be placed before this line. Otherwise Enter is cleared and the object stays
        // active.
        if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7)
        {
            sea.transform.GetChild(3).gameObject.SetActive(true);
            sea.transform.GetChild(3).GetComponent<Animator>().SetBool("Enter", true);
            sea.transform.GetChild(3).GetComponent<Animator>().Play("Enter", 0, 1f);
            sea.transform.GetChild(3).localPosition = new Vector3(astro.transform.localPosition.x, sea.transform.GetChild(3).localPosition.y, 0);
        }
        else
        {
            sea.transform.GetChild(3).GetComponent<Animator>().SetBool("Enter", false);
            sea.transform.GetChild(3).gameObject.SetActive(true);
        }
        miniGameMountains.gameObject.SetActive(false);
        // Restores normal time before the menu is shown, because the waits above were real-time
        // and did not depend on it.
        Time.timeScale = 1;
        fadeBlack.SetBool("Fade", false);
        mainMenu.gameObject.SetActive(true);
        fishes[catSlot - 1].gameObject.SetActive(false);

        // fishId is a float compared against the integer count. Any id at or past the end of
        // GameLogic.Instance.fishes shows the share banner, unless ShareLater has reached 2.
        // Language 10 gets a smaller title size.
        if (fishId >= GameLogic.Instance.fishes.Count && EncryptedPlayerPrefs.GetInt("ShareLater") < 2)
        {
            shareBanner.gameObject.SetActive(true);
            shareBanner.transform.GetChild(0).GetComponent<Animator>().SetBool("Grow", true);
            shareBanner.transform.GetChild(1).GetComponent<Animator>().SetBool("Fade", true);
            if (PlayerPrefs.GetInt("language") == 10)
            {
                shareBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.84f;
            }
            else
            {
                shareBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 1.04f;
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("Later") == 0)
        {
            if (EncryptedPlayerPrefs.GetInt("ShareApp") >= 10)
            {
                rateBanner.transform.parent.gameObject.SetActive(true);
                fadeRate.SetBool("Fade", true);
                plusStore.enabled = false;
                rateBanner.GetComponent<Animator>().SetBool("Grow", true);
                rateBanner.transform.GetChild(3).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(4).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(5).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(6).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(7).GetComponent<Animator>().enabled = true;
                if (PlayerPrefs.GetInt("language") == 8)
                {
                    rateBanner.transform.GetChild(8).GetComponent<EasyFontTextMesh>().Size = 0.9f;
                }
                else
                {
                    rateBanner.transform.GetChild(8).GetComponent<EasyFontTextMesh>().Size = 0.95f;
                }
                rateBanner.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
                rateBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
                rateBanner.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
            }
            else if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
            {
                Collider2D[] colliders = mainMenu.transform.GetComponentsInChildren<Collider2D>();
                foreach (Collider2D c in colliders)
                {
                    c.enabled = true;
                }
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("ShareLater") == 1)
        {
            if (EncryptedPlayerPrefs.GetInt("ShareApp") >= 15)
            {
                rateBanner.transform.parent.gameObject.SetActive(true);
                fadeRate.SetBool("Fade", true);
                rateBanner.GetComponent<Animator>().SetBool("Grow", true);
                rateBanner.transform.GetChild(3).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(4).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(5).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(6).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(7).GetComponent<Animator>().enabled = true;
                rateBanner.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
                rateBanner.transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;
                rateBanner.transform.GetChild(2).GetComponent<BoxCollider2D>().enabled = true;
            }
            else
            {
                Collider2D[] colliders = mainMenu.transform.GetComponentsInChildren<Collider2D>();
                foreach (Collider2D c in colliders)
                {
                    c.enabled = true;
                }
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("ShareLater") == 2)
        {
            Collider2D[] colliders = mainMenu.transform.GetComponentsInChildren<Collider2D>();
            foreach (Collider2D c in colliders)
            {
                c.enabled = true;
            }
        }
        // Deactivating the grandparent also deactivates this object, and Unity stops coroutines on
        // an inactive object. So this must stay the final statement.
        transform.parent.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sell path. It first credits the reward and spawns coin or jewel particles from the button's
    /// position. It then waits in real time, closes the panels, restores the same menu scene as
    /// DeactivateBanner, and finally shows either the share banner or the enabled menu.
    /// </summary>
    IEnumerator SellFish()
    {
        GetComponent<BoxCollider2D>().enabled = false;
        shareButton.GetComponent<BoxCollider2D>().enabled = false;

        // CoinParticle reads static fields. The position and the direct flag are set before any
        // CallNonStaticEmission call so the emission uses them.
        CoinParticle.particlePosition = transform.position;
        int random = 0;
        int valor = 0;
        CoinParticle.direct = false;

        // fishId -2 adds 150 + (difficulty - 1) * 100 coins, so difficulty 1 gives 150 and
        // difficulty 3 gives 350.
        if (fishId == -2f)
        {
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 150 + (difficulty - 1) * 100);
            CoinParticle.CallNonStaticEmission(10, 1);
        }
        else if (fishId == -3f)
        {
            valor = difficulty;
            EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + difficulty);
            CoinParticle.CallNonStaticEmission(valor, 0);
        }
        else if (fishId == -4f)
        {
            // The treasure sprite under the cat is raised to sorting order 31 before the reward is
            // shown.
            cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(9).GetChild(4).GetComponent<SpriteRenderer>().sortingOrder = 31;
            if (treasureId == -1)
            {
                // Here the coin formula uses difficulty without the -1, so difficulty 2 gives 150
                // + 200 = 350.
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 150 + (difficulty) * 100);
                CoinParticle.CallNonStaticEmission(10, 1);
            }
            else if (treasureId == -2)
            {
                // Jewel treasure pays difficulty + 1, so difficulty 1 yields 2 jewels.
                valor = difficulty + 1;
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + valor);
                CoinParticle.CallNonStaticEmission(valor, 0);
            }
            else
            {  // todo tesouro normal deve ficar de 35-50 | 50-75 | 75-125
                // Random.Range with int arguments excludes the upper bound, which is why 50 + 1
                // yields 35 to 50 inclusive. A difficulty outside 1 to 3 leaves random at 0,
                // adding no coins while still emitting particles.
                switch (difficulty)
                {
                    case 1:
                        random = UnityEngine.Random.Range(35, 50 + 1);
                        break;
                    case 2:
                        random = UnityEngine.Random.Range(50, 75 + 1);
                        break;
                    case 3:
                        random = UnityEngine.Random.Range(75, 125);
                        break;
                }
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + random);
                CoinParticle.CallNonStaticEmission(10, 1);
            }
        }
        else
        {
            // Ordinary catch: the same difficulty roll as a regular treasure.
            switch (difficulty)
            {
                case 1:
                    random = UnityEngine.Random.Range(35, 50 + 1);
                    break;
                case 2:
                    random = UnityEngine.Random.Range(50, 75 + 1);
                    break;
                case 3:
                    random = UnityEngine.Random.Range(75, 125);
                    break;
            }
            EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + random);
            CoinParticle.CallNonStaticEmission(10, 1);

        }
        GetComponent<AudioFromAnim>().PlayAudioSFX2(1, 1f);
        // The storeCount Animator enters so the currency counter is on screen while the coins fly.
        storeCount.SetBool("Enter", true);

        yield return new WaitForSecondsRealtime(1f);

        shareButton.transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        GetComponent<AudioFromAnim>().PlayAudioSFX(0, 1f);
        // In this path the sound plays first and the 0.1 s pause comes after, the reverse of
        // DeactivateBanner.
        yield return new WaitForSecondsRealtime(0.1f);
        transform.parent.GetComponent<Animator>().SetBool("Grow", false);
        fadeBlack.SetBool("Fade", true);

        GetComponent<BoxCollider2D>().enabled = false;
        shareButton.GetComponent<BoxCollider2D>().enabled = false;

        yield return new WaitForSecondsRealtime(1f);

        // Child 4 of this button's parent and the first three children of mainMenu are switched
        // back on before the scene reset.
        transform.parent.GetChild(4).gameObject.SetActive(true);
        mainMenu.transform.GetChild(0).gameObject.SetActive(true);
        mainMenu.transform.GetChild(1).gameObject.SetActive(true);
        mainMenu.transform.GetChild(2).gameObject.SetActive(true);

        if (PlayerPrefs.GetInt("music") == 1)
        {
            GameLogic.Instance.StopCoroutine(GameLogic.Instance.musicLoop);
            GameLogic.Instance.musicLoop = GameLogic.Instance.MusicLoop();
            GameLogic.Instance.StartCoroutine(GameLogic.Instance.musicLoop);
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Stop();
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[2];
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Play();
        }

        backgroundCamera.transform.localPosition = Vector3.zero;

        // Same camera table as in DeactivateBanner. A change to one copy needs the same change in
        // the other to keep both paths consistent.
        if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
        {
            backgroundCamera.orthographicSize = 5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -0.77f, 0);
        }
        else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
        {
            backgroundCamera.orthographicSize = 5.5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -0.77f, 0);
        }
        else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
        {
            backgroundCamera.orthographicSize = 5.5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -0.77f, 0);
        }
        else if (Camera.main.aspect >= 2f && Camera.main.aspect <= 2.01f)
        {
            backgroundCamera.orthographicSize = 5f;
            mountains.transform.localPosition = new Vector3(-7.56f, -0.77f, 0);
        }
        else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
        {
            backgroundCamera.orthographicSize = 4.5f;
            mountains.transform.localPosition = new Vector3(-6.78f, -0.77f, 0);
        }
        else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17))
        {
            backgroundCamera.orthographicSize = 4.35f;
            mountains.transform.localPosition = new Vector3(-7.1f, -0.77f, 0);

        }
        else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
        {
            backgroundCamera.orthographicSize = 6f;
            mountains.transform.localPosition = new Vector3(-6.87f, -0.77f, 0);
        }
        else if (Camera.main.aspect >= 1.401f && Camera.main.aspect <= 1.43f)
        {
            backgroundCamera.orthographicSize = 5f;
            mountains.transform.localPosition = new Vector3(-6.87f, -0.77f, 0);
        }

        level.winMiniGame = true;

        cats[0].transform.localPosition = new Vector3(-0.13f, -2.19f, 0);
        cats[0].transform.GetChild(0).localPosition = new Vector3(0.138f, -0.288f, 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("RandomIdle", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("Level", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetTrigger("Win");
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", true);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, 0f);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(9).GetChild(4).gameObject.SetActive(false);
        for (int i = 6; i < cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(9).childCount; i++)
        {
            cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(9).GetChild(i).gameObject.SetActive(false);
        }
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().BuildCatFace("o,D");

        // If the cat was in a treasure game, the flag is cleared and its blink coroutine is
        // restarted. That coroutine runs on the MissedTapCat itself, not on this button, so it
        // survives this panel being deactivated.
        if (cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().treasureGame)
        {
            cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().treasureGame = false;
            cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().StartCoroutine(cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().blink);
        }

        cats[1].transform.localPosition = new Vector3(-2.922f, -2.19f, 0);
        cats[1].transform.GetChild(0).localPosition = new Vector3(0.138f, -0.288f, 0);
        cats[2].transform.localPosition = new Vector3(-5.714f, -2.19f, 0);
        cats[2].transform.GetChild(0).localPosition = new Vector3(0.138f, -0.288f, 0);
        fishes[catSlot - 1].transform.GetChild(2).gameObject.SetActive(false);

        fishes[0].transform.localPosition = new Vector3(6.1f, -3.9f, 0);
        fishes[1].transform.localPosition = new Vector3(3.308f, -3.9f, 0);
        fishes[2].transform.localPosition = new Vector3(0.516f, -3.9f, 0);
        // Unlike DeactivateBanner, this path unlocks the cats unconditionally, whatever the
        // tutorial state.
        for (int i = 0; i < catsColliders.Length; i++)
        {
            catsColliders[i].enabled = true;
        }

        miniGame1.GetComponent<MiniGame1>().CancelInvoke();
        miniGame1.GetComponent<MiniGame1>().StopAllCoroutines();
        miniGame1.GetComponent<MiniGame1>().enabled = false;
        astro.transform.localPosition = new Vector3(6.197f, 1, 0);
        astro.transform.localScale = new Vector3(1, 1, 1);
        stars.transform.localPosition = Vector3.zero;
        clouds.transform.localPosition = Vector3.zero;
        sea.transform.localPosition = new Vector3(0, -4.772f, 0);
        docks.transform.localPosition = new Vector3(-0.44f, -3.2f, 0);
        if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
        {
            shinesWater.transform.localPosition = new Vector3(0f, -4.97f, 0);
            waves.transform.localPosition = new Vector3(-1.34f, -6f, 0);
        }
        else
        {
            shinesWater.transform.localPosition = new Vector3(0f, -4.33f, 0);
            waves.transform.localPosition = new Vector3(-1.34f, -5f, 0);
        }

        if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7)
        {
            sea.transform.GetChild(3).gameObject.SetActive(true);
            sea.transform.GetChild(3).GetComponent<Animator>().SetBool("Enter", true);
            sea.transform.GetChild(3).GetComponent<Animator>().Play("Enter", 0, 1f);
            sea.transform.GetChild(3).localPosition = new Vector3(astro.transform.localPosition.x, sea.transform.GetChild(3).localPosition.y, 0);
        }
        else
        {
            sea.transform.GetChild(3).GetComponent<Animator>().SetBool("Enter", false);
            sea.transform.GetChild(3).gameObject.SetActive(true);
        }
        miniGameMountains.gameObject.SetActive(false);
        Time.timeScale = 1;
        fadeBlack.SetBool("Fade", false);
        mainMenu.gameObject.SetActive(true);
        fishes[catSlot - 1].gameObject.SetActive(false);

        // The share-banner check matches DeactivateBanner. Otherwise every collider under mainMenu
        // is re-enabled directly, with no rate-banner check on this path.
        if (fishId >= GameLogic.Instance.fishes.Count && EncryptedPlayerPrefs.GetInt("ShareLater") < 2)
        {
            shareBanner.gameObject.SetActive(true);
            shareBanner.transform.GetChild(0).GetComponent<Animator>().SetBool("Grow", true);
            shareBanner.transform.GetChild(1).GetComponent<Animator>().SetBool("Fade", true);
            if (PlayerPrefs.GetInt("language") == 10)
            {
                shareBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 0.84f;
            }
            else
            {
                shareBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = 1.04f;
            }
        }
        else
        {
            Collider2D[] colliders = mainMenu.transform.GetComponentsInChildren<Collider2D>();
            foreach (Collider2D c in colliders)
            {
                c.enabled = true;
            }
        }
        // The parent is deactivated before the grandparent. Both must come last, since
        // deactivation ends this coroutine.
        transform.parent.gameObject.SetActive(false);
        transform.parent.parent.gameObject.SetActive(false);
    }
    void OnMouseDown()
    {
        // Multiplies the current scale, so the pressed look is 80% of whatever scale is current.
        transform.localScale *= 0.8f;
    }
    void OnMouseUp()
    {
        transform.localScale = originalSize;
        // Disabling the collider on release blocks a second tap from starting another coroutine.
        // Each coroutine later re-enables input through other colliders. GameLogic's achievement
        // window is updated on every release, before either path begins.
        GetComponent<BoxCollider2D>().enabled = false;
        GameLogic.Instance.AchievementWindowUpdate();
        if (!sell)
        {
            // Coins on the keep path are paid only when the Tutorial key is 9. Difficulty 4 draws
            // 100 to 200 inclusive. A difficulty outside 1 to 4 adds nothing but still plays the
            // particles and sound.
            if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
            {
                int coins = 0;
                switch (difficulty)
                {
                    case 1:
                        coins = UnityEngine.Random.Range(35, 50 + 1);
                        EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + coins);
                        break;
                    case 2:
                        coins = UnityEngine.Random.Range(50, 75 + 1);
                        EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + coins);
                        break;
                    case 3:
                        coins = UnityEngine.Random.Range(75, 125);
                        EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + coins);
                        break;
                    case 4:
                        coins = UnityEngine.Random.Range(100, 200 + 1);
                        EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + coins);
                        break;
                }
                CoinParticle.particlePosition = transform.position;
                CoinParticle.CallNonStaticEmission(10, 1);
                GetComponent<AudioFromAnim>().PlayAudioSFX2(1, 1f);
            }
            // While the tutorial is not at 9, no coins are given here, and DeactivateBanner takes
            // its tutorial branch instead.
            StartCoroutine(DeactivateBanner());
        }
        else
        {

            StartCoroutine(SellFish());
        }
    }
}
