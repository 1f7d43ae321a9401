/*
 * Confirms quitting a mini-game and returns the scene to the main menu. Pressing shrinks the
 * button, and releasing it starts one of two exit coroutines picked by yesQuitType. Path 1 resets
 * the miniGame1 scene; any other value tears down the treasure mini-game and the aquarium
 * background. Both clear per-slot saved keys, fade to black and wait in real time. They then reset
 * the cat in catSlot and lay the scene out for the current screen aspect. After a second wait they
 * set Time.timeScale back to 1, show the main menu and deactivate this button's parent and
 * grandparent.
 */
using System.Collections;
using UnityEngine;

public class YesQuit : MonoBehaviour
{
    /// <summary>
    /// Captured once in Start and restored in OnMouseUp, which undoes the 0.8 shrink applied in
    /// OnMouseDown without compounding it.
    /// </summary>
    private Vector3 originalSize;

    /// <summary>
    /// yesQuitType 1 runs ExitMiniGame1 and every other value runs ExitMiniGame2. catSlot is
    /// 1-based: slot 1 maps to cats[0] and fishes[0], so a value of 0 would index -1 and throw.
    /// </summary>
    public int yesQuitType, catSlot;
    public Camera backgroundCamera;
    public GameObject rateBanner, shareBanner, bgMainMenu, bgAquarium, mainMenu, pauseButton, storeButton, miniGame1;
    public TreasureGameLogic miniGame3Logic;
    public TreasurePlayer miniGame3Player;
    public GameObject miniGame3Components;
    public GameObject astro, stars, clouds, mountains, sea, shinesWater, docks, waves, splash, speedParticles, miniGameMountains, noQuitButton;
    public Animator quitText, fadeRate, fadeBlack, arrowMiniGame;
    public CoinParticle coinParticles, jewelParticles;
    /// <summary>
    /// Each array needs at least three entries, because ExitMiniGame1 writes the positions of
    /// indices 0 to 2 directly, whatever catSlot is.
    /// </summary>
    public GameObject[] cats, fishes;
    public BoxCollider2D[] catsButtons;

    void Start()
    {
        originalSize = transform.localScale;
    }

    /// <summary>
    /// Public exit path, started from OnMouseUp when yesQuitType is 1.
    /// </summary>
    public IEnumerator ExitMiniGame1()
    {
        EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
        // The fish id is read before its key is deleted, so the share-banner decision near the end
        // still sees this slot's saved value.
        int fishId = EncryptedPlayerPrefs.GetInt("PossibleCaptureFish" + catSlot);
        EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);
        quitText.SetBool("Fade", false);
        fadeBlack.SetBool("Fade", true);
        // With this collider and the No button's collider off, neither button can be tapped again
        // during the waits, so this coroutine is not started a second time.
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Animator>().SetBool("Grow", false);
        pauseButton.GetComponent<Animator>().SetBool("Fade", false);
        noQuitButton.GetComponent<BoxCollider2D>().enabled = false;
        noQuitButton.GetComponent<Animator>().SetBool("Grow", false);
        // WaitForSecondsRealtime ignores Time.timeScale, which is only set back to 1 further down,
        // so this wait elapses even while the game runs at another time scale.
        yield return new WaitForSecondsRealtime(1f);

        // Unscaled time lets the arrow animate regardless of Time.timeScale.
        arrowMiniGame.updateMode = AnimatorUpdateMode.UnscaledTime;
        EasyTouch.SetEnabled(true);


        // Only with the music preference at 1: the stored enumerator is stopped and a fresh one is
        // created, stored and started, so later code can stop this instance through musicLoop. The
        // camera's first child then switches to clip sound[1].
        if (PlayerPrefs.GetInt("music") == 1)
        {
            GameLogic.Instance.StopCoroutine(GameLogic.Instance.musicLoop);
            GameLogic.Instance.musicLoop = GameLogic.Instance.MusicLoop();
            GameLogic.Instance.StartCoroutine(GameLogic.Instance.musicLoop);
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Stop();
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[1];
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Play();
        }

        // Set CAT's animator and breakingline to normal
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).GetComponent<LineBehaviour>().breakingLine = false;
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("Level", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetTrigger("Lose");
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", true);
        // Play at normalized time 0 on layer 0 forces the idle state from its first frame instead
        // of waiting for the parameters above to drive a transition.
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, 0);
        cats[catSlot - 1].transform.GetChild(2).transform.GetChild(0).GetChild(5).GetChild(2).GetChild(0).localScale = Vector3.one;
        cats[catSlot - 1].transform.GetChild(2).transform.GetChild(0).GetChild(5).GetChild(4).GetChild(0).localScale = Vector3.one;

        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().BuildCatFace("o,D");
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(10).gameObject.SetActive(false);

        cats[catSlot - 1].transform.GetChild(0).gameObject.SetActive(true);

        // The emission module is a struct view onto the particle system, so setting rateOverTime
        // on the copy still changes the system. A rate of 0 stops new particles, while live ones
        // finish their lifetime.
        var emi = cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(5).GetChild(4).GetComponent<ParticleSystem>().emission;
        emi.rateOverTime = 0;


        // The first matching branch wins, so order matters. Any iPhone model that does not contain
        // "iPhone10" takes this branch whatever its aspect. Example: aspect 1.777 lands here for
        // size 5, and 2.165 reaches the "iPhone10" branch for size 4.35. Aspects in no range, such
        // as 1.5 or 1.9, leave orthographicSize and the mountains unchanged.
        if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
        {
            backgroundCamera.orthographicSize = 5f;
            mountains.transform.localPosition = new Vector2(-6.87f, -0.77f);
        }
        else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
        {
            backgroundCamera.orthographicSize = 5.5f;
            mountains.transform.localPosition = new Vector2(-6.87f, -0.77f);
        }
        else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
        {
            backgroundCamera.orthographicSize = 5.5f;
            mountains.transform.localPosition = new Vector2(-6.87f, -0.77f);
        }
        else if (Camera.main.aspect >= 2f && Camera.main.aspect <= 2.01f)
        {
            backgroundCamera.orthographicSize = 5f;
            mountains.transform.localPosition = new Vector2(-7.56f, -0.77f);
        }
        else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
        {
            backgroundCamera.orthographicSize = 4.5f;
            mountains.transform.localPosition = new Vector2(-6.78f, -0.77f);
        }
        // Edge 2436
        else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17))
        {
            backgroundCamera.orthographicSize = 4.35f;
            mountains.transform.localPosition = new Vector2(-7.1f, -0.77f);
        }
        else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
        {
            backgroundCamera.orthographicSize = 6f;
            mountains.transform.localPosition = new Vector2(-6.87f, -0.77f);
        }
        else if (Camera.main.aspect >= 1.401f && Camera.main.aspect <= 1.43f)
        {
            backgroundCamera.orthographicSize = 5f;
            mountains.transform.localPosition = new Vector2(-6.87f, -0.77f);
        }

        // Recentres the background camera after any movement made during the mini-game.
        backgroundCamera.transform.localPosition = Vector3.zero;

        // This tests MiniGame1's own fishId field, not the local fishId read from saved data. Only
        // when it is at least the GameLogic fish count are the dock scene, animation speeds and
        // mountains restored.
        if (miniGame1.GetComponent<MiniGame1>().fishId >= GameLogic.Instance.fishes.Count)
        {
            cats[catSlot - 1].transform.GetChild(2).GetComponent<Animator>().enabled = false;
            cats[catSlot - 1].transform.GetChild(2).localPosition = Vector3.zero;
            splash.gameObject.SetActive(false);
            docks.SetActive(true);

            for (int i = 0; i < waves.transform.childCount; i++)
            {
                // Speeds are divided from their current value rather than set, so the result
                // depends on what the mini-game left them at. For example, 10 becomes 1 here, and
                // clouds below go from 2 to 1.
                waves.transform.GetChild(i).GetComponent<Animator>().speed /= 10;
            }

            for (int i = 0; i < shinesWater.transform.childCount; i++)
            {
                shinesWater.transform.GetChild(i).GetComponent<Animator>().speed /= 10;
            }

            for (int i = 0; i < clouds.transform.GetChild(0).childCount; i++)
            {
                clouds.transform.GetChild(0).GetChild(i).GetChild(0).GetComponent<Animator>().speed /= 2;
            }

            speedParticles.SetActive(false);

            miniGameMountains.GetComponent<Animator>().enabled = false;
            mountains.GetComponent<Animator>().enabled = false;
            miniGameMountains.transform.localPosition = new Vector2(7.59f, -0.94f);
            mountains.GetComponent<PlatformSpecifics>().ApplyLocalPosition(Platforms.platform);
        }

        // Home layout: the three cats sit 2.792 units apart on x (-0.13, -2.922, -5.714), and the
        // three fishes use the same spacing (6.1, 3.308, 0.516). Each cat's first child gets the
        // same offset.
        cats[0].transform.localPosition = new Vector3(-0.13f, -2.19f);
        cats[0].transform.GetChild(0).localPosition = new Vector3(0.138f, -0.288f);

        cats[1].transform.localPosition = new Vector3(-2.922f, -2.19f);
        cats[1].transform.GetChild(0).localPosition = new Vector3(0.138f, -0.288f);

        cats[2].transform.localPosition = new Vector3(-5.714f, -2.19f);
        cats[2].transform.GetChild(0).localPosition = new Vector3(0.138f, -0.288f);

        fishes[0].transform.localPosition = new Vector3(6.1f, -3.9f);
        fishes[1].transform.localPosition = new Vector3(3.308f, -3.9f);
        fishes[2].transform.localPosition = new Vector3(0.516f, -3.9f);
        fishes[catSlot - 1].transform.GetChild(2).gameObject.SetActive(false);
        // Disabling a MonoBehaviour does not stop its pending Invoke calls or running coroutines.
        // Cancelling and stopping them first keeps MiniGame1 from acting after it is switched off.
        miniGame1.GetComponent<MiniGame1>().CancelInvoke();
        miniGame1.GetComponent<MiniGame1>().StopAllCoroutines();
        miniGame1.GetComponent<MiniGame1>().enabled = false;

        astro.transform.localPosition = new Vector3(6.197f, 1, 0);
        astro.transform.localScale = new Vector3(1, 1, 1);
        stars.transform.localPosition = Vector3.zero;
        clouds.transform.localPosition = Vector3.zero;
        sea.transform.localPosition = new Vector3(0, -4.772f, 0);

        // Only when the saved ActualClimate equals 7. Playing Enter at normalized time 1 shows the
        // state already finished. The x copies astro's x, which must therefore be set first
        // (6.197, above).
        if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7)
        {
            sea.transform.GetChild(3).gameObject.SetActive(true);
            sea.transform.GetChild(3).GetComponent<Animator>().SetBool("Enter", true);
            sea.transform.GetChild(3).GetComponent<Animator>().Play("Enter", 0, 1f);
            sea.transform.GetChild(3).localPosition = new Vector3(astro.transform.localPosition.x, sea.transform.GetChild(3).localPosition.y, 0);
        }

        docks.transform.localPosition = new Vector3(-0.44f, -3.2f);

        // Unlike the aspect chain above, this test comes first, so an iPhone with a 1.3 to 1.4
        // aspect also takes the lower positions. Every other device takes the else branch.
        if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
        {
            shinesWater.transform.localPosition = new Vector3(0, -4.97f, 0);
            waves.transform.localPosition = new Vector3(-1.34f, -6f, 0);
        }
        else
        {
            shinesWater.transform.localPosition = new Vector3(0, -4.33f, 0);
            waves.transform.localPosition = new Vector3(-1.34f, -5f, 0);
        }

        miniGameMountains.gameObject.SetActive(false);

        yield return new WaitForSecondsRealtime(.5f);
        // Restoring normal time only after the scene is rebuilt keeps scaled-time behaviour from
        // resuming against the mini-game layout.
        Time.timeScale = 1;
        fadeBlack.SetBool("Fade", false);
        mainMenu.gameObject.SetActive(true);
        fishes[catSlot - 1].gameObject.SetActive(false);

        // The share banner appears when the pre-deletion fishId is at least the fish count and
        // ShareLater is below 2. Otherwise Later picks the rate-banner threshold: 0 needs ShareApp
        // of 10 or more, 1 needs 15 or more, and 2 never shows it. Example: Later 1 with ShareApp
        // 12 only re-enables the menu colliders. In the share-banner case, or with any other Later
        // value, the menu colliders are left as they are.
        if (fishId >= GameLogic.Instance.fishes.Count && EncryptedPlayerPrefs.GetInt("ShareLater") < 2)
        {
            shareBanner.gameObject.SetActive(true);
            shareBanner.transform.GetChild(0).GetComponent<Animator>().SetBool("Grow", true);
            shareBanner.transform.GetChild(1).GetComponent<Animator>().SetBool("Fade", true);

            // Language value 10 gets the smaller text size, 0.84 instead of 1.04.
            if (PlayerPrefs.GetInt("language") == 10)
            {
                shareBanner.transform.GetChild(0).GetChild(0).GetComponent<EasyFontTextMesh>().Size = .84f;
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
                // The banner's parent is activated, the animators on children 3 to 7 and the
                // colliders on children 0 to 2 are enabled, so rateBanner must have at least eight
                // children.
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
                foreach (Collider2D col in mainMenu.transform.GetComponentsInChildren<Collider2D>())
                {
                    col.enabled = true;
                }
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("Later") == 1)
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
                foreach (Collider2D col in mainMenu.transform.GetComponentsInChildren<Collider2D>())
                {
                    col.enabled = true;
                }
            }
        }
        else if (EncryptedPlayerPrefs.GetInt("Later") == 2)
        {
            foreach (Collider2D col in mainMenu.transform.GetComponentsInChildren<Collider2D>())
            {
                col.enabled = true;
            }
        }

        // Deactivating the hierarchy that contains this component stops its coroutines, so these
        // two lines must stay last; any step placed after them would not run.
        transform.parent.gameObject.SetActive(false);
        transform.parent.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Exit path for every yesQuitType other than 1. It clears four per-slot keys, where
    /// ExitMiniGame1 clears two, and it does not change arrowMiniGame.
    /// </summary>
    IEnumerator ExitMiniGame2()
    {
        EncryptedPlayerPrefs.DeleteKey("IdleTime" + catSlot);
        EncryptedPlayerPrefs.DeleteKey("notif" + catSlot);
        EncryptedPlayerPrefs.DeleteKey("PossibleCaptureFish" + catSlot);
        EncryptedPlayerPrefs.DeleteKey("PossibleLevelFish" + catSlot);
        quitText.SetBool("Fade", false);
        fadeBlack.SetBool("Fade", true);
        GetComponent<BoxCollider2D>().enabled = false;
        GetComponent<Animator>().SetBool("Grow", false);
        pauseButton.GetComponent<Animator>().SetBool("Fade", false);
        noQuitButton.GetComponent<BoxCollider2D>().enabled = false;
        noQuitButton.GetComponent<Animator>().SetBool("Grow", false);
        yield return new WaitForSecondsRealtime(1f);
        EasyTouch.SetEnabled(true);

        if (PlayerPrefs.GetInt("music") == 1)
        {
            GameLogic.Instance.StopCoroutine(GameLogic.Instance.musicLoop);
            GameLogic.Instance.musicLoop = GameLogic.Instance.MusicLoop();
            GameLogic.Instance.StartCoroutine(GameLogic.Instance.musicLoop);
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Stop();
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().clip = GetComponent<AudioFromAnim>().sound[1];
            Camera.main.transform.GetChild(0).GetComponent<AudioSource>().Play();
        }

        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("miniGame", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetInteger("Level", 0);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetTrigger("Lose");
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().SetBool("EndMinigame", true);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<Animator>().Play("CatIdleSinEquipo", 0, 0);
        cats[catSlot - 1].transform.GetChild(2).transform.GetChild(0).GetChild(5).GetChild(2).GetChild(0).localScale = Vector3.one;
        cats[catSlot - 1].transform.GetChild(2).transform.GetChild(0).GetChild(5).GetChild(4).GetChild(0).localScale = Vector3.one;
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(0).GetChild(0).GetChild(1).gameObject.SetActive(false);
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetComponent<MissedTapCat>().BuildCatFace("o,D");
        cats[catSlot - 1].transform.GetChild(2).GetChild(0).GetChild(10).gameObject.SetActive(false);
        cats[catSlot - 1].transform.GetChild(0).gameObject.SetActive(true);

        // Re-enables the first three children of bgMainMenu's child 15 and of mainMenu, with the
        // collider on each menu child's first child, so all three slots are shown again.
        for (int i = 0; i < 3; i++)
        {
            bgMainMenu.transform.GetChild(15).GetChild(i).gameObject.SetActive(true);
            mainMenu.transform.GetChild(i).gameObject.SetActive(true);
            mainMenu.transform.GetChild(i).GetChild(0).GetComponent<Collider2D>().enabled = true;
        }

        bgAquarium.transform.GetChild(4).localScale = new Vector3(28, 11, 1);
        bgAquarium.transform.GetChild(4).localPosition = new Vector2(0, -43.241f);

        // Same order-sensitive aspect chain as ExitMiniGame1, minus its 1.401 to 1.43 branch.
        // Children 9 and 10 are placed as an x-mirrored pair, e.g. aspect 2.0 puts them at -7.3
        // and 7.3. Unmatched aspects keep the previous size and positions.
        if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f))
        {
            backgroundCamera.orthographicSize = 5f;
            bgAquarium.transform.GetChild(9).localPosition = new Vector2(-6.19f, -42.36f);
            bgAquarium.transform.GetChild(10).localPosition = new Vector2(6.19f, -42.36f);
        }
        else if (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f)
        {
            backgroundCamera.orthographicSize = 5.5f;
            bgAquarium.transform.GetChild(9).localPosition = new Vector2(-6.1f, -42.93f);
            bgAquarium.transform.GetChild(10).localPosition = new Vector2(6.1f, -42.93f);
        }
        else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
        {
            backgroundCamera.orthographicSize = 5.5f;
            bgAquarium.transform.GetChild(9).localPosition = new Vector2(-6.47f, -42.93f);
            bgAquarium.transform.GetChild(10).localPosition = new Vector2(6.47f, -42.93f);
        }
        else if (Camera.main.aspect >= 2f && Camera.main.aspect <= 2.01f)
        {
            backgroundCamera.orthographicSize = 5f;
            bgAquarium.transform.GetChild(9).localPosition = new Vector2(-7.3f, -42.38f);
            bgAquarium.transform.GetChild(10).localPosition = new Vector2(7.3f, -42.38f);
        }
        else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
        {
            backgroundCamera.orthographicSize = 4.5f;
            bgAquarium.transform.GetChild(9).localPosition = new Vector2(-6.52f, -42.38f);
            bgAquarium.transform.GetChild(10).localPosition = new Vector2(6.52f, -42.38f);
        }
        // Edge 2436
        else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17))
        {
            backgroundCamera.orthographicSize = 4.35f;
            bgAquarium.transform.GetChild(9).localPosition = new Vector2(-8.3f, -42.38f);
            bgAquarium.transform.GetChild(10).localPosition = new Vector2(8.3f, -42.38f);
        }
        else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
        {
            backgroundCamera.orthographicSize = 6f;
            bgAquarium.transform.GetChild(9).localPosition = new Vector2(-6f, -44.43f);
            bgAquarium.transform.GetChild(10).localPosition = new Vector2(6f, -44.43f);
        }

        // Pending invokes and coroutines are stopped before the player is disabled, since
        // disabling alone would not halt them. CancelInvoke is called only on the player.
        miniGame3Player.CancelInvoke();
        miniGame3Logic.StopAllCoroutines();
        miniGame3Player.StopAllCoroutines();
        miniGame3Logic.ResetBarrierComponents();
        miniGame3Player.enabled = false;

        fishes[catSlot - 1].gameObject.SetActive(false);
        fishes[catSlot - 1].transform.GetChild(2).gameObject.SetActive(false);

        // Points the coin and jewel particles at the store button's children 3 and 4.
        coinParticles.Target = storeButton.transform.GetChild(3);
        jewelParticles.Target = storeButton.transform.GetChild(4);

        // Turns off the reverb and low-pass filters on the camera's first child, leaving the menu
        // music unfiltered.
        Camera.main.transform.GetChild(0).GetComponent<AudioReverbFilter>().enabled = false;
        Camera.main.transform.GetChild(0).GetComponent<AudioLowPassFilter>().enabled = false;

        yield return new WaitForSecondsRealtime(.5f);
        Time.timeScale = 1;
        fadeBlack.SetBool("Fade", false);

        // Every collider under mainMenu is enabled unconditionally here, unlike ExitMiniGame1,
        // which may leave them off while a banner is shown.
        foreach (Collider2D col in mainMenu.transform.GetComponentsInChildren<Collider2D>())
        {
            col.enabled = true;
        }

        bgMainMenu.gameObject.SetActive(true);
        mainMenu.gameObject.SetActive(true);
      
        bgAquarium.gameObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);
        transform.parent.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Requires the collider on this object. The animator is disabled first so it cannot overwrite
    /// the scale change; a scale of 1 becomes 0.8.
    /// </summary>
    void OnMouseDown()
    {
        GetComponent<Animator>().enabled = false;
        transform.localScale *= .8f;
    }

    /// <summary>
    /// Unity calls OnMouseUp on release even if the pointer has left the collider, so releasing
    /// anywhere after a press starts an exit. The animator is re-enabled only after the saved scale
    /// is restored.
    /// </summary>
    void OnMouseUp()
    {
        transform.localScale = originalSize;
        GetComponent<Animator>().enabled = true;
        // Plays SFX index 0; the exit paths use sound[1] as the music clip.
        GetComponent<AudioFromAnim>().PlayAudioSFX(0);

        if (yesQuitType == 1)
        {
            StartCoroutine(ExitMiniGame1());
        }
        else
        {
            StartCoroutine(ExitMiniGame2());
        }
    }
}
