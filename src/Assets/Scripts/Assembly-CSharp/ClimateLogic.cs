/*
 * Sets up the look of one fishing scene from a single stored integer, ActualClimate, which indexes
 * every sprite, colour and shadow table as ActualClimate - 1. On enable, ActivateComponents
 * dresses the "before" set of animated layers. Each later ChangeComponents call flips the
 * transition flag and builds the new climate on the other set through AfterComponents or
 * BeforeComponents. Meanwhile DelayLogic fades out the old mountains, docks, signals and cat
 * shadows, drains the particle systems and hands those objects back to the "before" set.
 * ActivateIdle ticks once a second to show pickups, and EventCountDown runs a timer while climate
 * 8 is active.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene component that owns two parallel sets of animated scenery, "before" and "after", and
/// cross-fades between them by setting the Animator bool hashed as "Fade" true on the set being
/// shown and false on the other. Everything here reads ActualClimate (and sometimes PastClimate)
/// straight from EncryptedPlayerPrefs at the moment of use, so these keys must already hold the new
/// values before ChangeComponents is called.
/// </summary>
public class ClimateLogic : MonoBehaviour
{
	private Vector3 originalSize;

	public GameLogic gamelogic;

	/// <summary>
	/// Tracks which set holds the current climate for sky, clouds, ocean and waves: false means the
	/// "before" set, true means the "after" set. OnEnable resets it to false because
	/// ActivateComponents only paints the "before" set. Each ChangeComponents call flips it and
	/// builds the new climate on the set it now points to.
	/// </summary>
	public bool transition;

	public Material pixelPerfect;

	public Material blackWhite;

	public ParticleSystem star;

	/// <summary>
	/// Emission modules are cached once in Awake. ParticleSystem.EmissionModule is a struct that
	/// writes through to its particle system, so assigning rateOverTime on these cached copies
	/// changes the live emitters. All the rain, drop and star rates below go through them.
	/// </summary>
	private ParticleSystem.EmissionModule starsParticle;

	public ParticleSystem rain;

	private ParticleSystem.EmissionModule rainParticle;

	public ParticleSystem droptop;

	private ParticleSystem.EmissionModule droptopParticle;

	public ParticleSystem dropmid;

	private ParticleSystem.EmissionModule dropmidParticle;

	public ParticleSystem dropbot;

	private ParticleSystem.EmissionModule dropbotParticle;

	public GameObject gradientBefore;

	public GameObject gradientAfter;

	public GameObject sunMoon;

	public GameObject stars;

	public GameObject clouds;

	/// <summary>
	/// Index 0 is repositioned and rescaled per climate, and index 1 is hidden for climate 8, so
	/// this array needs at least two entries.
	/// </summary>
	public SpriteRenderer[] mountainsMiniGame;

	public Animator beforeDockBorder;

	public Animator afterDockBorder;

	public Animator beforeDockFill;

	public Animator afterDockFill;

	public GameObject dockEndingGear;

	public GameObject dockGear;

	public GameObject dockFillGear;

	public GameObject dockEndGear;

	public GameObject oceanBefore;

	public GameObject oceanAfter;

	public GameObject oceanSunset;

	public GameObject shinesWater;

	public GameObject cats;

	public GameObject shadowCatGear;

	public GameObject weatherButton;

	public GameObject bottleParent;

	public GameObject envelopeParent;

	public GameObject redEnvelopeParent;

	public GameObject catnipParent;

	public SpriteRenderer climateSimbol;

	public SpriteRenderer buoyShadow;

	/// <summary>
	/// ActivateIdle reads phase on entries 0, 1 and 2, so at least three buttons are expected.
	/// </summary>
	public CatsButton[] catsButton;

	/// <summary>
	/// The before and after cloud groups are tinted from cloudsColors and faded in or out as a
	/// group. cloudsRainy is faded in only for climate 3, and faded out for the other climates
	/// whose branches handle clouds.
	/// </summary>
	public Animator[] cloudsBefore;

	public Animator[] cloudsAfter;

	public Animator[] cloudsRainy;

	public Animator[] mountainsBefore;

	public Animator[] mountainsAfter;

	public Animator[] docksBefore;

	public Animator[] docksAfter;

	public Animator[] beforeDarkWaves;

	public Animator[] afterDarkWaves;

	public Animator[] beforeClearWaves;

	public Animator[] afterClearWaves;

	public Animator[] shadowCatsBefore;

	public Animator[] shadowCatsAfter;

	public Animator[] shadowFishBefore;

	public Animator[] shadowFishAfter;

	public SpriteRenderer[] ShadowFishPuppet;

	public Animator[] signalCatsBefore;

	public Animator[] signalCatsAfter;

	/// <summary>
	/// Each of these tables is indexed by ActualClimate - 1. Climate 8 reads entry 7, so each table
	/// used that way needs eight entries, and a climate of 0 or below gives a negative index and
	/// throws. astrosImages is the exception for climate 8, which reuses entry 0.
	/// </summary>
	public Sprite[] skiesImages;

	public Sprite[] astrosImages;

	public Color[] cloudsColors;

	public Sprite[] mountainsImages;

	public Sprite[] docksImages;

	public Sprite[] docksBorders;

	public Sprite[] docksFills;

	public Color[] oceansColors;

	public Color[] darkWavesColor;

	public Color[] clearWavesColor;

	public Sprite[] signalImages;

	/// <summary>
	/// Tints for the cat shadows, chosen by ShadowsComponents, ActivateComponents and DelayLogic.
	/// DayNight serves climates 1 and 2, then Storm 3, Stars 4, Sunny 5, RedMoon 6, Sunset 7 and
	/// Soccer 8.
	/// </summary>
	private Color shadowDayNight = new Color(0.43137255f, 0.34509805f, 0.6745098f, 1f);

	private Color shadowSunny = new Color(0.5137255f, 0.25882354f, 0.3882353f, 1f);

	private Color shadowRedMoon = new Color(0.61960787f, 0.29411766f, 0.56078434f, 1f);

	private Color shadowStars = new Color(0.14901961f, 0.45882353f, 0.7294118f, 1f);

	private Color shadowStorm = new Color(0.34509805f, 0.40784314f, 0.5058824f, 1f);

	private Color shadowSunset = new Color(0.31764707f, 0.32156864f, 0.6745098f, 1f);

	private Color shadowSoccer = new Color(0.49803922f, 0.2784314f, 0.7254902f, 1f);

	/// <summary>
	/// Fish-shadow and buoy-shadow tints, one per climate in the same mapping as the cat tints. The
	/// exception is climates 1 and 2, which split here into DayFish and NightFish.
	/// </summary>
	private Color shadowDayFish = new Color(0.007843138f, 0.5372549f, 0.67058825f, 1f);

	private Color shadowNightFish = new Color(0.17254902f, 0.18431373f, 0.41960785f, 1f);

	private Color shadowSunnyFish = new Color(0.007843138f, 0.67058825f, 0.5803922f, 1f);

	private Color shadowRedMoonFish = new Color(0.4f, 0.14117648f, 0.28235295f, 1f);

	private Color shadowStarsFish = new Color(0.09019608f, 0.3372549f, 0.47843137f, 1f);

	private Color shadowStormFish = new Color(0.21960784f, 0.27058825f, 0.32941177f, 1f);

	private Color shadowSunsetFish = new Color(0.81960785f, 0.15294118f, 0.38039216f, 1f);

	private Color shadowSoccerFish = new Color(0f, 0.6313726f, 0.7176471f, 1f);

	/// <summary>
	/// Full-screen fade, driven with the same "Fade" bool as the scenery. DelayLogic raises it only
	/// when the change involves climate 8, either as the new or the previous climate, and lowers it
	/// at the very end of DelayLogic.
	/// </summary>
	public Animator fadeBlack;

	/// <summary>
	/// Hash of the "Fade" Animator parameter, computed once in Awake. Every SetBool on scenery
	/// animators uses it, so it must be set before OnEnable starts ActivateComponents; Awake runs
	/// first for an enabled component.
	/// </summary>
	private int FadeNameHash;

	/// <summary>
	/// Count of ActivateIdle ticks since the schedule last restarted. One tick is roughly one
	/// second.
	/// </summary>
	private int lapse;

	/// <summary>
	/// Tick count after which ActivateIdle restarts its schedule. ActivateIdle switches it between
	/// 60 and 80, and at 60 the case for tick 80 can never be reached.
	/// </summary>
	private int maxLapse = 60;

	public EasyFontTextMesh timerTextEventBanner;

	/// <summary>
	/// Public flag, set outside this class. When it is true and Tutorial is 9, DelayLogic clears it
	/// and opens the weather banner once, after a short pause.
	/// </summary>
	public bool activateBanner;

	/// <summary>
	/// Static, so one value is shared by every instance of this component. The date rule in
	/// ActivateIdle sets it the first time it pops the red envelope. Nothing in this class sets it
	/// back to false, so within this class the date rule shows the envelope at most once.
	/// </summary>
	public static bool redEnvelopeActive;

	/// <summary>
	/// Runs before OnEnable on first activation. The Animator hash and the emission modules that
	/// the coroutines started from OnEnable rely on are ready by then.
	/// </summary>
	private void Awake()
	{
		FadeNameHash = Animator.StringToHash("Fade");
		starsParticle = star.emission;
		rainParticle = rain.emission;
		droptopParticle = droptop.emission;
		dropmidParticle = dropmid.emission;
		dropbotParticle = dropbot.emission;
	}

	private void OnEnable()
	{
		// The "before" set is the one ActivateComponents paints, so the flag is reset to match.
		// The next ChangeComponents then builds on the "after" set.
		transition = false;
		// Waits inside until gamelogic's object is active, because the climate tables on gamelogic
		// (weatherSprite) are read at the end.
		StartCoroutine(ActivateComponents());
		// The countdown only runs when the scene is enabled while climate 8 is current. Switching
		// to 8 later through ChangeComponents does not start it here.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 8)
		{
			StartCoroutine(EventCountDown());
		}
		// The pickup schedule only starts once Tutorial is 9 and at least five rod launches are
		// stored. The three pickup parents are hidden first so each cycle begins with none
		// showing.
		if (EncryptedPlayerPrefs.GetInt("Tutorial") == 9 && EncryptedPlayerPrefs.GetInt("RodLaunches") >= 5)
		{
			bottleParent.gameObject.SetActive(value: false);
			envelopeParent.gameObject.SetActive(value: false);
			catnipParent.gameObject.SetActive(value: false);
			// Zero delay and a one-second period, so the first tick comes straight away and raises
			// lapse to 1. OnDisable cancels the schedule, so each enable starts with a single one.
			InvokeRepeating("ActivateIdle", 0f, 1f);
		}
	}

	/// <summary>
	/// Recolours the "after" cat shadows, the gear shadow, both fish-shadow sets, the puppet fish
	/// and the buoy shadow for the current climate, then fades in the "after" cat and fish shadows.
	/// It runs as the last step of AfterComponents and BeforeComponents. DelayLogic later colours
	/// shadowCatsBefore itself and swaps back to it.
	/// </summary>
	private void ShadowsComponents()
	{
		// Fixed at three, so shadowCatsAfter, shadowFishBefore, shadowFishAfter and
		// ShadowFishPuppet each need at least three entries. The gear and buoy colours are
		// rewritten on every pass, with the same value each time.
		for (int i = 0; i < 3; i++)
		{
			// Climates 1 and 2 share the cat tint and differ only in the fish tint. Any value
			// outside 1 to 8 matches no branch and leaves all colours as they were, but the fades
			// below still run.
			if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 2)
			{
				shadowCatsAfter[i].GetComponent<SpriteRenderer>().color = shadowDayNight;
				shadowCatGear.GetComponent<SpriteRenderer>().color = shadowDayNight;
				if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1)
				{
					shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowDayFish;
					shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowDayFish;
					ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowDayFish;
					buoyShadow.color = shadowDayFish;
				}
				else
				{
					shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowNightFish;
					shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowNightFish;
					ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowNightFish;
					buoyShadow.color = shadowNightFish;
				}
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3)
			{
				shadowCatsAfter[i].GetComponent<SpriteRenderer>().color = shadowStorm;
				shadowCatGear.GetComponent<SpriteRenderer>().color = shadowStorm;
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowStormFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowStormFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowStormFish;
				buoyShadow.color = shadowStormFish;
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
			{
				shadowCatsAfter[i].GetComponent<SpriteRenderer>().color = shadowStars;
				shadowCatGear.GetComponent<SpriteRenderer>().color = shadowStars;
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowStarsFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowStarsFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowStarsFish;
				buoyShadow.color = shadowStarsFish;
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
			{
				shadowCatsAfter[i].GetComponent<SpriteRenderer>().color = shadowSunny;
				shadowCatGear.GetComponent<SpriteRenderer>().color = shadowSunny;
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowSunnyFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowSunnyFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowSunnyFish;
				buoyShadow.color = shadowSunnyFish;
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 6)
			{
				shadowCatsAfter[i].GetComponent<SpriteRenderer>().color = shadowRedMoon;
				shadowCatGear.GetComponent<SpriteRenderer>().color = shadowRedMoon;
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowRedMoonFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowRedMoonFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowRedMoonFish;
				buoyShadow.color = shadowRedMoonFish;
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7)
			{
				shadowCatsAfter[i].GetComponent<SpriteRenderer>().color = shadowSunset;
				shadowCatGear.GetComponent<SpriteRenderer>().color = shadowSunset;
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowSunsetFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowSunsetFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowSunsetFish;
				buoyShadow.color = shadowSunsetFish;
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 8)
			{
				shadowCatsAfter[i].GetComponent<SpriteRenderer>().color = shadowSoccer;
				shadowCatGear.GetComponent<SpriteRenderer>().color = shadowSoccer;
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowSoccerFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowSoccerFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowSoccerFish;
				buoyShadow.color = shadowSoccerFish;
			}
			// Fading in the "after" shadows happens whichever branch ran. For example, climate 4
			// yields shadowStars cats and shadowStarsFish fish, both fading in.
			shadowCatsAfter[i].SetBool(FadeNameHash, value: true);
			shadowFishAfter[i].SetBool(FadeNameHash, value: true);
		}
	}

	/// <summary>
	/// One tick of the idle pickup schedule. With maxLapse 60, tick 20 shows the bottle, tick 40
	/// the bottle or catnip and tick 60 the envelope, then tick 61 restarts at 0. With maxLapse 80,
	/// tick 80 also shows the red envelope before tick 81 restarts. Ticks are skipped for pickups
	/// while the red envelope is on screen, but lapse still counts.
	/// </summary>
	private void ActivateIdle()
	{
		// Counts first, so the first tick after a restart is 1, and tick 20 arrives about twenty
		// seconds later.
		lapse++;
		// Until the red envelope has been clicked once (no ClickedRedEnvelope key), any save at
		// Level 5 or more keeps the red envelope shown every tick and never runs the timed
		// schedule.
		if (!EncryptedPlayerPrefs.HasKey("ClickedRedEnvelope") && EncryptedPlayerPrefs.GetInt("Level") >= 5)
		{
			redEnvelopeParent.SetActive(value: true);
			redEnvelopeParent.transform.GetChild(0).GetComponent<Animator>().SetBool("Stay", value: true);
		}
		else
		{
			// Once the stored RedEnvelope moment has been reached, it is overwritten with now, so
			// from then on it trails the current time. The value is written with DateTime.ToString
			// and read back with DateTime.Parse, both in the current culture format.
			if (EncryptedPlayerPrefs.HasKey("RedEnvelope") && DateTime.Now >= DateTime.Parse(EncryptedPlayerPrefs.GetString("RedEnvelope")))
			{
				EncryptedPlayerPrefs.SetString("RedEnvelope", DateTime.Now.ToString());
			}
			// Pops the red envelope by date: the stored date must be today or earlier, the soccer
			// event banner's parent must be hidden, and the climate must not be 8. For example,
			// with a stored time of tomorrow 09:00 checked today at 23:00, neither test passes and
			// maxLapse drops to 60.
			if (EncryptedPlayerPrefs.HasKey("RedEnvelope") && DateTime.Now.Date >= DateTime.Parse(EncryptedPlayerPrefs.GetString("RedEnvelope")).Date && !redEnvelopeParent.transform.GetChild(0).GetComponent<RedEnvelopeButton>().soccerEventBanner.transform.parent.gameObject.activeSelf && EncryptedPlayerPrefs.GetInt("ActualClimate") != 8)
			{
				if (!redEnvelopeActive)
				{
					redEnvelopeParent.SetActive(value: true);
					redEnvelopeParent.transform.GetChild(0).GetComponent<Animator>().SetBool("Stay", value: true);
					redEnvelopeActive = true;
				}
				// Lengthens the cycle so the tick-80 case that reshows the red envelope can be
				// reached.
				maxLapse = 80;
			}
			else
			{
				// At 60, lapse 61 restarts the cycle, so the tick-80 red envelope never shows.
				maxLapse = 60;
			}
			// While the red envelope is up, the schedule below is skipped, so bottle, catnip and
			// envelope never appear alongside it.
			if (!redEnvelopeParent.gameObject.activeSelf)
			{
				switch (lapse)
				{
				case 20:
					bottleParent.gameObject.SetActive(value: true);
					break;
				// The catnip replaces the second bottle if any of the three cat buttons is in
				// phase 2. If all three are in another phase, the bottle shows again.
				case 40:
					if (catsButton[0].phase != 2 && catsButton[1].phase != 2 && catsButton[2].phase != 2)
					{
						bottleParent.gameObject.SetActive(value: true);
					}
					else
					{
						catnipParent.gameObject.SetActive(value: true);
					}
					break;
				case 60:
					envelopeParent.gameObject.SetActive(value: true);
					break;
				// Reachable only when maxLapse is 80, that is, when the date rule above held on
				// this tick.
				case 80:
					redEnvelopeParent.gameObject.SetActive(value: true);
					redEnvelopeParent.transform.GetChild(0).GetComponent<Animator>().SetBool("Stay", value: true);
					break;
				}
			}
		}
		// Restart check. CancelInvoke with no arguments stops every Invoke pending on this
		// component, not only this schedule, before a fresh one starts. The new one fires with no
		// delay, so the tick after 61 (or 81) counts as 1.
		if (lapse > maxLapse)
		{
			CancelInvoke();
			lapse = 0;
			InvokeRepeating("ActivateIdle", 0f, 1f);
		}
	}

	/// <summary>
	/// Paints the full "before" set for the stored climate on enable, without any cross-fade from a
	/// previous climate. Each climate branch sets audio, the sun or moon sprite, placement and
	/// child glows, stars, clouds, particles and shadow tints. The shared tail then sets mountains,
	/// docks, ocean, waves, signals and the weather icons, and turns on the water shine after 0.3
	/// s.
	/// </summary>
	public IEnumerator ActivateComponents()
	{
		// Polls once per frame, so the method does nothing until gamelogic is active.
		// gamelogic.weatherSprite is read only at the end.
		yield return new WaitUntil(() => gamelogic.gameObject.activeSelf == true);
		// Example: ActualClimate 3 selects skiesImages[2].
		gradientBefore.GetComponent<SpriteRenderer>().sprite = skiesImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		gradientBefore.GetComponent<Animator>().SetBool(FadeNameHash, value: true);
		// Climate 1: both sun children are shown at full white, and the stars are shown still, at
		// half alpha, with their Animators switched off so they do not twinkle.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1)
		{
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			GetComponent<AudioFromAnim>().PlayAudioBackground2(1, 0.15f);
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: true);
			stars.gameObject.SetActive(value: true);
			// The star children each need both an Animator and a SpriteRenderer, since every child
			// is accessed for both.
			for (int i = 0; i < stars.transform.childCount; i++)
			{
				stars.transform.GetChild(i).GetComponent<Animator>().enabled = false;
				stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
			}
			clouds.transform.GetChild(0).gameObject.SetActive(value: true);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].GetComponent<SpriteRenderer>().color = cloudsColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				cloudsBefore[i].SetBool(FadeNameHash, value: true);
			}
			for (int i = 0; i < 3; i++)
			{
				cats.transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, value: true);
				cats.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().color = shadowDayNight;
				cats.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = shadowDayNight;
			}
			for (int i = 0; i < shadowFishBefore.Length; i++)
			{
				shadowFishBefore[i].SetBool(FadeNameHash, value: true);
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowDayFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowDayFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowDayFish;
				buoyShadow.color = shadowDayFish;
			}
			shadowCatGear.GetComponent<SpriteRenderer>().color = shadowDayNight;
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 2)
		{
			// Climate 2: only the first background track plays, both sun children are hidden, and
			// the stars twinkle at full alpha.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: true);
			stars.gameObject.SetActive(value: true);
			for (int j = 0; j < stars.transform.childCount; j++)
			{
				stars.transform.GetChild(j).GetComponent<Animator>().enabled = true;
				stars.transform.GetChild(j).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			clouds.transform.GetChild(0).gameObject.SetActive(value: true);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].GetComponent<SpriteRenderer>().color = cloudsColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				cloudsBefore[i].SetBool(FadeNameHash, value: true);
			}
			for (int i = 0; i < 3; i++)
			{
				cats.transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, value: true);
				cats.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().color = shadowDayNight;
				cats.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = shadowDayNight;
			}
			for (int i = 0; i < shadowFishBefore.Length; i++)
			{
				shadowFishBefore[i].SetBool(FadeNameHash, value: true);
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowNightFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowNightFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowNightFish;
				buoyShadow.color = shadowNightFish;
			}
			shadowCatGear.GetComponent<SpriteRenderer>().color = shadowDayNight;
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3)
		{
			// Climate 3: the sun or moon sprite is left as it was and its parent is scaled to
			// 1.85. Stars are hidden, the rainy cloud group fades in, and the rain and three drop
			// emitters are switched on at 10 particles per second each. The second track uses clip
			// 2 at 0.7 volume.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			GetComponent<AudioFromAnim>().PlayAudioBackground2(2, 0.7f);
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1.85f, 1.85f, 1f);
			stars.gameObject.SetActive(value: false);
			clouds.transform.GetChild(1).gameObject.SetActive(value: true);
			for (int i = 0; i < cloudsRainy.Length; i++)
			{
				cloudsRainy[i].SetBool(FadeNameHash, value: true);
			}
			rain.gameObject.SetActive(value: true);
			droptop.gameObject.SetActive(value: true);
			dropmid.gameObject.SetActive(value: true);
			dropbot.gameObject.SetActive(value: true);
			rainParticle.rateOverTime = 10f;
			droptopParticle.rateOverTime = 10f;
			dropmidParticle.rateOverTime = 10f;
			dropbotParticle.rateOverTime = 10f;
			for (int i = 0; i < 3; i++)
			{
				cats.transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, value: true);
				cats.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().color = shadowStorm;
				cats.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = shadowStorm;
			}
			for (int i = 0; i < shadowFishBefore.Length; i++)
			{
				shadowFishBefore[i].SetBool(FadeNameHash, value: true);
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowStormFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowStormFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowStormFish;
				buoyShadow.color = shadowStormFish;
			}
			shadowCatGear.GetComponent<SpriteRenderer>().color = shadowStorm;
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
		{
			// Climate 4: stars twinkle, and the star particle system is switched on as well.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: true);
			stars.gameObject.SetActive(value: true);
			star.gameObject.SetActive(value: true);
			// MinMaxCurve is a struct, so the curve is copied, edited and assigned back. Setting
			// constantMin 0.5 and constantMax 1.5 gives a random rate between those bounds when
			// the curve is in the random-between-two-constants mode.
			ParticleSystem.MinMaxCurve rateOverTime = starsParticle.rateOverTime;
			rateOverTime.constantMin = 0.5f;
			rateOverTime.constantMax = 1.5f;
			starsParticle.rateOverTime = rateOverTime;
			for (int i = 0; i < stars.transform.childCount; i++)
			{
				stars.transform.GetChild(i).GetComponent<Animator>().enabled = true;
				stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			clouds.transform.GetChild(0).gameObject.SetActive(value: true);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].GetComponent<SpriteRenderer>().color = cloudsColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				cloudsBefore[i].SetBool(FadeNameHash, value: true);
			}
			for (int i = 0; i < 3; i++)
			{
				cats.transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, value: true);
				cats.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().color = shadowStars;
				cats.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = shadowStars;
			}
			for (int i = 0; i < shadowFishBefore.Length; i++)
			{
				shadowFishBefore[i].SetBool(FadeNameHash, value: true);
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowStarsFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowStarsFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowStarsFish;
				buoyShadow.color = shadowStarsFish;
			}
			shadowCatGear.GetComponent<SpriteRenderer>().color = shadowStars;
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
		{
			// Climate 5: the sun parent moves to y = -3.13 at scale 1.85, both sun children are
			// shown, stars are hidden, and the rainy cloud child is switched off. Cloud tints are
			// not set in this branch.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			GetComponent<AudioFromAnim>().PlayAudioBackground2(1, 0.15f);
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			// The lowered y and larger scale are specific to climate 5. DelayLogic applies the
			// same pair when a change lands on climate 5.
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, -3.13f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1.85f, 1.85f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: true);
			stars.gameObject.SetActive(value: false);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			for (int i = 0; i < 3; i++)
			{
				cats.transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, value: true);
				cats.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().color = shadowSunny;
				cats.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = shadowSunny;
			}
			for (int i = 0; i < shadowFishBefore.Length; i++)
			{
				shadowFishBefore[i].SetBool(FadeNameHash, value: true);
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowSunnyFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowSunnyFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowSunnyFish;
				buoyShadow.color = shadowSunnyFish;
			}
			shadowCatGear.GetComponent<SpriteRenderer>().color = shadowSunny;
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 6)
		{
			// Climate 6: only the first sun child is shown. Both children get the same pink tint,
			// so the hidden one already has it if later code enables it.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			// This tint is written again in DelayLogic for climate 6, so the two must be kept in
			// step.
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 0.4117647f, 0.7764706f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 0.4117647f, 0.7764706f, 1f);
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: true);
			stars.gameObject.SetActive(value: true);
			for (int i = 0; i < stars.transform.childCount; i++)
			{
				stars.transform.GetChild(i).GetComponent<Animator>().enabled = true;
				stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			clouds.transform.GetChild(0).gameObject.SetActive(value: true);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].GetComponent<SpriteRenderer>().color = cloudsColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				cloudsBefore[i].SetBool(FadeNameHash, value: true);
			}
			for (int i = 0; i < 3; i++)
			{
				cats.transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, value: true);
				cats.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().color = shadowRedMoon;
				cats.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = shadowRedMoon;
			}
			for (int i = 0; i < shadowFishBefore.Length; i++)
			{
				shadowFishBefore[i].SetBool(FadeNameHash, value: true);
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowRedMoonFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowRedMoonFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowRedMoonFish;
				buoyShadow.color = shadowRedMoonFish;
			}
			shadowCatGear.GetComponent<SpriteRenderer>().color = shadowRedMoon;
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7)
		{
			// Climate 7 is the only branch that sets Sunset true with Enter false on the sun or
			// moon, and fades in oceanSunset.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			GetComponent<AudioFromAnim>().PlayAudioBackground2(1, 0.15f);
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			// Enter and Sunset are kept opposite here. Other climates set Enter true and Sunset
			// false.
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: true);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: false);
			oceanSunset.GetComponent<Animator>().SetBool("Enter", value: true);
			stars.gameObject.SetActive(value: true);
			for (int i = 0; i < stars.transform.childCount; i++)
			{
				stars.transform.GetChild(i).GetComponent<Animator>().enabled = true;
				stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			clouds.transform.GetChild(0).gameObject.SetActive(value: true);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].GetComponent<SpriteRenderer>().color = cloudsColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				cloudsBefore[i].SetBool(FadeNameHash, value: true);
			}
			for (int i = 0; i < 3; i++)
			{
				cats.transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, value: true);
				cats.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().color = shadowSunset;
				cats.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = shadowSunset;
			}
			for (int i = 0; i < shadowFishBefore.Length; i++)
			{
				shadowFishBefore[i].SetBool(FadeNameHash, value: true);
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowSunsetFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowSunsetFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowSunsetFish;
				buoyShadow.color = shadowSunsetFish;
			}
			shadowCatGear.GetComponent<SpriteRenderer>().color = shadowSunset;
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 8)
		{
			// Climate 8: a copy of climate 1's sky setup, including still, half-alpha stars, but
			// with the cat and fish shadows in the Soccer tints.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			GetComponent<AudioFromAnim>().PlayAudioBackground2(1, 0.15f);
			// Climate 8 has no entry of its own in astrosImages and reuses entry 0.
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[0];
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: true);
			stars.gameObject.SetActive(value: true);
			for (int i = 0; i < stars.transform.childCount; i++)
			{
				stars.transform.GetChild(i).GetComponent<Animator>().enabled = false;
				stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
			}
			clouds.transform.GetChild(0).gameObject.SetActive(value: true);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].GetComponent<SpriteRenderer>().color = cloudsColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				cloudsBefore[i].SetBool(FadeNameHash, value: true);
			}
			for (int i = 0; i < 3; i++)
			{
				cats.transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetBool(FadeNameHash, value: true);
				cats.transform.GetChild(i).GetChild(0).GetComponent<SpriteRenderer>().color = shadowSoccer;
				cats.transform.GetChild(i).GetChild(1).GetComponent<SpriteRenderer>().color = shadowSoccer;
			}
			for (int i = 0; i < shadowFishBefore.Length; i++)
			{
				shadowFishBefore[i].SetBool(FadeNameHash, value: true);
				shadowFishBefore[i].GetComponent<SpriteRenderer>().color = shadowSoccerFish;
				shadowFishAfter[i].GetComponent<SpriteRenderer>().color = shadowSoccerFish;
				ShadowFishPuppet[i].GetComponent<SpriteRenderer>().color = shadowSoccerFish;
				buoyShadow.color = shadowSoccerFish;
			}
			shadowCatGear.GetComponent<SpriteRenderer>().color = shadowSoccer;
			// Shows the first child of the weather button. EventCountDown writes its timer text
			// into an EasyFontTextMesh on that child.
			weatherButton.transform.GetChild(0).gameObject.SetActive(value: true);
		}
		// Climate 8 lays out a single mountain: the second mini-game mountain is hidden, and the
		// first mountain in each set is raised to y = 0.78 at scale 1.6. Every other climate puts
		// them back at y = 0.272 and scale 1.405892, keeping the current x.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 8)
		{
			mountainsMiniGame[1].gameObject.SetActive(value: false);
			mountainsBefore[0].transform.localPosition = new Vector3(mountainsBefore[0].transform.localPosition.x, 0.78f, 0f);
			mountainsMiniGame[0].transform.localPosition = new Vector3(mountainsMiniGame[0].transform.localPosition.x, 0.78f, 0f);
			mountainsMiniGame[0].transform.localScale = new Vector3(1.6f, 1.6f, 1f);
		}
		else
		{
			mountainsMiniGame[1].gameObject.SetActive(value: true);
			mountainsBefore[0].transform.localPosition = new Vector3(mountainsBefore[0].transform.localPosition.x, 0.272f, 0f);
			mountainsMiniGame[0].transform.localPosition = new Vector3(mountainsMiniGame[0].transform.localPosition.x, 0.272f, 0f);
			mountainsMiniGame[0].transform.localScale = new Vector3(1.405892f, 1.405892f, 1f);
		}
		// Climate 8 sets the sprite on the first "before" mountain only. Other climates fill every
		// "before" mountain, and the y = 0.272 reset is repeated here for them.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 8)
		{
			mountainsBefore[0].GetComponent<SpriteRenderer>().sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			mountainsBefore[0].SetBool(FadeNameHash, value: true);
		}
		else
		{
			mountainsBefore[0].transform.localPosition = new Vector3(mountainsBefore[0].transform.localPosition.x, 0.272f, 0f);
			mountainsMiniGame[0].transform.localPosition = new Vector3(mountainsMiniGame[0].transform.localPosition.x, 0.272f, 0f);
			for (int i = 0; i < mountainsBefore.Length; i++)
			{
				mountainsBefore[i].GetComponent<SpriteRenderer>().sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				mountainsBefore[i].SetBool(FadeNameHash, value: true);
			}
		}
		// The mini-game mountains take the same climate sprite, for example mountainsImages[7] for
		// climate 8.
		for (int i = 0; i < mountainsMiniGame.Length; i++)
		{
			mountainsMiniGame[i].sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		}
		// The dock sprites, borders and fills also feed the gear copies below, so those gear
		// objects match the visible dock without any fade.
		for (int i = 0; i < docksBefore.Length; i++)
		{
			docksBefore[i].GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			docksBefore[i].SetBool(FadeNameHash, value: true);
		}
		beforeDockBorder.GetComponent<SpriteRenderer>().sprite = docksBorders[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		beforeDockBorder.SetBool(FadeNameHash, value: true);
		beforeDockFill.GetComponent<SpriteRenderer>().sprite = docksFills[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		beforeDockFill.SetBool(FadeNameHash, value: true);
		dockEndingGear.GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		dockGear.GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		dockFillGear.GetComponent<SpriteRenderer>().sprite = docksFills[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		dockEndGear.GetComponent<SpriteRenderer>().sprite = docksBorders[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		// The ocean is coloured by tint, not by sprite, from oceansColors.
		oceanBefore.GetComponent<SpriteRenderer>().color = oceansColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		oceanBefore.GetComponent<Animator>().SetBool(FadeNameHash, value: true);
		for (int i = 0; i < beforeDarkWaves.Length; i++)
		{
			beforeDarkWaves[i].GetComponent<SpriteRenderer>().color = darkWavesColor[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			beforeDarkWaves[i].SetBool(FadeNameHash, value: true);
		}
		for (int i = 0; i < beforeClearWaves.Length; i++)
		{
			beforeClearWaves[i].GetComponent<SpriteRenderer>().color = clearWavesColor[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			beforeClearWaves[i].SetBool(FadeNameHash, value: true);
		}
		for (int i = 0; i < signalCatsBefore.Length; i++)
		{
			signalCatsBefore[i].GetComponent<SpriteRenderer>().sprite = signalImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			signalCatsBefore[i].SetBool(FadeNameHash, value: true);
		}
		// Both the weather button and the climate symbol read gamelogic's weatherSprite table with
		// the same index. ChangeComponents updates both the same way.
		weatherButton.GetComponent<SpriteRenderer>().sprite = gamelogic.weatherSprite[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		climateSimbol.sprite = gamelogic.weatherSprite[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		// The water shine appears 0.3 s after the rest of the scene is set. The rest of the method
		// runs in a single frame.
		yield return new WaitForSeconds(0.3f);
		shinesWater.gameObject.SetActive(value: true);
	}

	/// <summary>
	/// Builds the new climate on the "before" sky, clouds, ocean and waves, and fades out the
	/// "after" versions. It also loads the new mountain, dock and signal sprites onto the "after"
	/// set and fades them in, because DelayLogic is fading the "before" ones out at the same time.
	/// ChangeComponents starts it when transition flips back to false. waitTime is 0.5 s when
	/// climate 8 is involved, so the swap happens behind the black fade, and 0 otherwise.
	/// </summary>
	private IEnumerator BeforeComponents(float waitTime)
	{
		// A WaitForSeconds of 0 still suspends until a later frame. That is enough for DelayLogic
		// to be started in the same ChangeComponents call.
		yield return new WaitForSeconds(waitTime);
		gradientBefore.GetComponent<SpriteRenderer>().sprite = skiesImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		gradientBefore.GetComponent<Animator>().SetBool(FadeNameHash, value: true);
		// The two skies cross-fade: the "before" sky fades in while the "after" sky fades out.
		gradientAfter.GetComponent<Animator>().SetBool(FadeNameHash, value: false);
		sunMoon.GetComponent<Animator>().SetBool("Enter", value: false);
		sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
		// First star pass. Climate 1 sets still, half-alpha stars, climates 3 and 5 hide them, and
		// the rest twinkle.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1)
		{
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			GetComponent<AudioFromAnim>().PlayAudioBackground2(1, 0.15f);
			stars.gameObject.SetActive(value: true);
			for (int i = 0; i < stars.transform.childCount; i++)
			{
				stars.transform.GetChild(i).GetComponent<Animator>().enabled = false;
				stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
			}
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
		{
			// Hiding the stars object here does not stop the star particle system, which is a
			// separate field handled below.
			stars.gameObject.SetActive(value: false);
		}
		else
		{
			stars.gameObject.SetActive(value: true);
			for (int i = 0; i < stars.transform.childCount; i++)
			{
				stars.transform.GetChild(i).GetComponent<Animator>().enabled = true;
				stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
		}
		// Second pass, particles and clouds. For the climates listed below, the emitters that
		// DelayLogic waits on are set to zero here, so its drain loops can end: climate 3 zeroes
		// only the stars, climate 4 only rain and drops, and the rest zero all five.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3)
		{
			ParticleSystem.MinMaxCurve rateOverTime = starsParticle.rateOverTime;
			rateOverTime.constantMin = 0f;
			rateOverTime.constantMax = 0f;
			starsParticle.rateOverTime = rateOverTime;
			// Rain stays on after the change, and DelayLogic's climate 3 branch waits only on the
			// star particles, so these emitters stay active.
			rain.gameObject.SetActive(value: true);
			droptop.gameObject.SetActive(value: true);
			dropmid.gameObject.SetActive(value: true);
			dropbot.gameObject.SetActive(value: true);
			clouds.transform.GetChild(1).gameObject.SetActive(value: true);
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].SetBool(FadeNameHash, value: false);
			}
			for (int i = 0; i < cloudsAfter.Length; i++)
			{
				cloudsAfter[i].SetBool(FadeNameHash, value: false);
			}
			for (int i = 0; i < cloudsRainy.Length; i++)
			{
				cloudsRainy[i].SetBool(FadeNameHash, value: true);
			}
			// Each emitter gets a constant 10 particles per second. climates other than 3 set 0.
			rainParticle.rateOverTime = new ParticleSystem.MinMaxCurve(10f);
			droptopParticle.rateOverTime = new ParticleSystem.MinMaxCurve(10f);
			dropmidParticle.rateOverTime = new ParticleSystem.MinMaxCurve(10f);
			dropbotParticle.rateOverTime = new ParticleSystem.MinMaxCurve(10f);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
		{
			// Climate 4: the star emitter is switched on with a random rate between 0.5 and 1.5.
			// Rain and drops go to zero, so DelayLogic can switch those objects off once their
			// particles are gone.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			rainParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			droptopParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropmidParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropbotParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			clouds.transform.GetChild(0).gameObject.SetActive(value: true);
			star.gameObject.SetActive(value: true);
			ParticleSystem.MinMaxCurve rateOverTime = starsParticle.rateOverTime;
			rateOverTime.constantMin = 0.5f;
			rateOverTime.constantMax = 1.5f;
			starsParticle.rateOverTime = rateOverTime;
			for (int i = 0; i < cloudsRainy.Length; i++)
			{
				cloudsRainy[i].SetBool(FadeNameHash, value: false);
			}
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].GetComponent<SpriteRenderer>().color = cloudsColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				cloudsBefore[i].SetBool(FadeNameHash, value: true);
			}
			for (int i = 0; i < cloudsAfter.Length; i++)
			{
				cloudsAfter[i].SetBool(FadeNameHash, value: false);
			}
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
		{
			// Climate 5: every emitter goes to zero, and every cloud group fades out, leaving a
			// clear sky.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			GetComponent<AudioFromAnim>().PlayAudioBackground2(1, 0.3f);
			ParticleSystem.MinMaxCurve rateOverTime = starsParticle.rateOverTime;
			rateOverTime.constantMin = 0f;
			rateOverTime.constantMax = 0f;
			starsParticle.rateOverTime = rateOverTime;
			rainParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			droptopParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropmidParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropbotParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			for (int i = 0; i < cloudsRainy.Length; i++)
			{
				cloudsRainy[i].SetBool(FadeNameHash, value: false);
			}
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].SetBool(FadeNameHash, value: false);
			}
			for (int i = 0; i < cloudsAfter.Length; i++)
			{
				cloudsAfter[i].SetBool(FadeNameHash, value: false);
			}
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 6)
		{
			// Climate 6: the "before" clouds take the climate 6 tint and fade in, the other groups
			// fade out, and every emitter is zeroed.
			ParticleSystem.MinMaxCurve rateOverTime = starsParticle.rateOverTime;
			rateOverTime.constantMin = 0f;
			rateOverTime.constantMax = 0f;
			starsParticle.rateOverTime = rateOverTime;
			rainParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			droptopParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropmidParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropbotParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			clouds.transform.GetChild(0).gameObject.SetActive(value: true);
			for (int i = 0; i < cloudsRainy.Length; i++)
			{
				cloudsRainy[i].SetBool(FadeNameHash, value: false);
			}
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].GetComponent<SpriteRenderer>().color = cloudsColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				cloudsBefore[i].SetBool(FadeNameHash, value: true);
			}
			for (int i = 0; i < cloudsAfter.Length; i++)
			{
				cloudsAfter[i].SetBool(FadeNameHash, value: false);
			}
		}
		else
		{
			// Covers every climate other than 3 to 6, which here means 1, 2, 7, 8 or an unexpected
			// value. Stars are set to twinkle at full alpha even where the first pass made them
			// still, and the star emitter is reactivated but given a rate of zero.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			GetComponent<AudioFromAnim>().PlayAudioBackground2(1, 0.15f);
			stars.gameObject.SetActive(value: true);
			for (int i = 0; i < stars.transform.childCount; i++)
			{
				stars.transform.GetChild(i).GetComponent<Animator>().enabled = true;
				stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			// Assigning a new MinMaxCurve(0f) replaces the whole curve, unlike the constantMin and
			// constantMax edits used elsewhere.
			starsParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			rainParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			droptopParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropmidParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropbotParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			clouds.transform.GetChild(0).gameObject.SetActive(value: true);
			star.gameObject.SetActive(value: true);
			for (int i = 0; i < cloudsRainy.Length; i++)
			{
				cloudsRainy[i].SetBool(FadeNameHash, value: false);
			}
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].GetComponent<SpriteRenderer>().color = cloudsColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				cloudsBefore[i].SetBool(FadeNameHash, value: true);
			}
			for (int i = 0; i < cloudsAfter.Length; i++)
			{
				cloudsAfter[i].SetBool(FadeNameHash, value: false);
			}
		}
		// Climate 8 brings in only the first mountain, matching the single-mountain layout that
		// DelayLogic sets up afterwards.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 8)
		{
			mountainsAfter[0].GetComponent<SpriteRenderer>().sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			mountainsAfter[0].speed = 1f;
			mountainsAfter[0].SetBool(FadeNameHash, value: true);
		}
		else
		{
			for (int i = 0; i < mountainsAfter.Length; i++)
			{
				mountainsAfter[i].GetComponent<SpriteRenderer>().sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				mountainsAfter[i].speed = 1f;
				mountainsAfter[i].SetBool(FadeNameHash, value: true);
			}
		}
		// The dock, border, fill and signal sprites are loaded onto the "after" set here.
		// DelayLogic later copies the same sprites onto the "before" set and snaps it back in.
		for (int i = 0; i < docksAfter.Length; i++)
		{
			docksAfter[i].GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			docksAfter[i].SetBool(FadeNameHash, value: true);
		}
		afterDockBorder.GetComponent<SpriteRenderer>().sprite = docksBorders[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		afterDockBorder.SetBool(FadeNameHash, value: true);
		afterDockFill.GetComponent<SpriteRenderer>().sprite = docksFills[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		afterDockFill.SetBool(FadeNameHash, value: true);
		dockEndingGear.GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		dockGear.GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		dockFillGear.GetComponent<SpriteRenderer>().sprite = docksFills[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		dockEndGear.GetComponent<SpriteRenderer>().sprite = docksBorders[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		// The ocean is a cross-fade: the "before" ocean takes the new colour and fades in, while
		// the "after" ocean fades out.
		oceanBefore.GetComponent<SpriteRenderer>().color = oceansColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		oceanBefore.GetComponent<Animator>().SetBool(FadeNameHash, value: true);
		oceanAfter.GetComponent<Animator>().SetBool(FadeNameHash, value: false);
		// The sunset overlay is explicitly switched off for every other climate, so it does not
		// linger after leaving climate 7.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7)
		{
			oceanSunset.GetComponent<Animator>().SetBool("Enter", value: true);
		}
		else
		{
			oceanSunset.GetComponent<Animator>().SetBool("Enter", value: false);
		}
		for (int i = 0; i < beforeDarkWaves.Length; i++)
		{
			beforeDarkWaves[i].GetComponent<SpriteRenderer>().color = darkWavesColor[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			beforeDarkWaves[i].SetBool(FadeNameHash, value: true);
		}
		for (int i = 0; i < beforeClearWaves.Length; i++)
		{
			beforeClearWaves[i].GetComponent<SpriteRenderer>().color = clearWavesColor[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			beforeClearWaves[i].SetBool(FadeNameHash, value: true);
		}
		// The "after" wave groups only fade out here. They are not recoloured, since they are
		// leaving.
		for (int i = 0; i < afterDarkWaves.Length; i++)
		{
			afterDarkWaves[i].SetBool(FadeNameHash, value: false);
		}
		for (int i = 0; i < afterClearWaves.Length; i++)
		{
			afterClearWaves[i].SetBool(FadeNameHash, value: false);
		}
		// Speed is reset to 1 because DelayLogic runs the "before" signals at speed 3 while fading
		// them out.
		for (int i = 0; i < signalCatsAfter.Length; i++)
		{
			signalCatsAfter[i].GetComponent<SpriteRenderer>().sprite = signalImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			signalCatsAfter[i].speed = 1f;
			signalCatsAfter[i].SetBool(FadeNameHash, value: true);
		}
		// Shadows come last, after the scenery. ShadowsComponents re-reads the climate and fades
		// in the "after" cat and fish shadows.
		ShadowsComponents();
	}

	/// <summary>
	/// Mirror of BeforeComponents for the opposite direction. It builds the new sky, ocean and
	/// waves on the "after" set and fades the "before" ones out, along with the same hand-off of
	/// mountains, docks and signals to the "after" set. ChangeComponents starts it when transition
	/// flips to true. The branches differ from BeforeComponents in which cloud group carries each
	/// climate.
	/// </summary>
	private IEnumerator AfterComponents(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		gradientAfter.GetComponent<SpriteRenderer>().sprite = skiesImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		gradientAfter.GetComponent<Animator>().SetBool(FadeNameHash, value: true);
		// The "after" sky fades in while the "before" sky fades out.
		gradientBefore.GetComponent<Animator>().SetBool(FadeNameHash, value: false);
		sunMoon.GetComponent<Animator>().SetBool("Enter", value: false);
		sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
		// Star pass. Climate 1 has still, half-alpha stars, climates 3 and 5 hide them, and
		// climate 7 and the rest twinkle at full alpha. Only climates 1 and 7 restart the two
		// background tracks in this pass.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1)
		{
			stars.gameObject.SetActive(value: true);
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			GetComponent<AudioFromAnim>().PlayAudioBackground2(1, 0.15f);
			for (int i = 0; i < stars.transform.childCount; i++)
			{
				stars.transform.GetChild(i).GetComponent<Animator>().enabled = false;
				stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.5f);
			}
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
		{
			// As in BeforeComponents, only the stars object is hidden. The star emitter's rate is
			// zeroed further down.
			stars.gameObject.SetActive(value: false);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7)
		{
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			GetComponent<AudioFromAnim>().PlayAudioBackground2(1, 0.15f);
			stars.gameObject.SetActive(value: true);
			for (int i = 0; i < stars.transform.childCount; i++)
			{
				stars.transform.GetChild(i).GetComponent<Animator>().enabled = true;
				stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
		}
		else
		{
			stars.gameObject.SetActive(value: true);
			for (int i = 0; i < stars.transform.childCount; i++)
			{
				stars.transform.GetChild(i).GetComponent<Animator>().enabled = true;
				stars.transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
		}
		// Climate 4 carries its clouds on the "before" cloud group even in this method, fading in
		// cloudsBefore and fading out cloudsAfter. The rain and drop rates are zeroed so that
		// DelayLogic's climate 4 branch can drain them.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
		{
			rainParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			droptopParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropmidParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropbotParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			clouds.transform.GetChild(0).gameObject.SetActive(value: true);
			for (int i = 0; i < cloudsRainy.Length; i++)
			{
				cloudsRainy[i].SetBool(FadeNameHash, value: false);
			}
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].GetComponent<SpriteRenderer>().color = cloudsColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				cloudsBefore[i].SetBool(FadeNameHash, value: true);
			}
			for (int i = 0; i < cloudsAfter.Length; i++)
			{
				cloudsAfter[i].SetBool(FadeNameHash, value: false);
			}
			// The star particle system is activated before its rate is raised to the 0.5 to 1.5
			// range. Later changes set this rate to zero again, for climates other than 4, so
			// DelayLogic can switch it off.
			star.gameObject.SetActive(value: true);
			ParticleSystem.MinMaxCurve rateOverTime = starsParticle.rateOverTime;
			rateOverTime.constantMin = 0.5f;
			rateOverTime.constantMax = 1.5f;
			starsParticle.rateOverTime = rateOverTime;
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3)
		{
			// Climate 3: storm audio with clip 2 at 0.7 volume, stars zeroed, rain and the three
			// drop emitters on at 10 per second, and only the rainy clouds fading in.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			GetComponent<AudioFromAnim>().PlayAudioBackground2(2, 0.7f);
			ParticleSystem.MinMaxCurve rateOverTime = starsParticle.rateOverTime;
			rateOverTime.constantMin = 0f;
			rateOverTime.constantMax = 0f;
			starsParticle.rateOverTime = rateOverTime;
			rain.gameObject.SetActive(value: true);
			droptop.gameObject.SetActive(value: true);
			dropmid.gameObject.SetActive(value: true);
			dropbot.gameObject.SetActive(value: true);
			clouds.transform.GetChild(1).gameObject.SetActive(value: true);
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].SetBool(FadeNameHash, value: false);
			}
			for (int i = 0; i < cloudsAfter.Length; i++)
			{
				cloudsAfter[i].SetBool(FadeNameHash, value: false);
			}
			for (int i = 0; i < cloudsRainy.Length; i++)
			{
				cloudsRainy[i].SetBool(FadeNameHash, value: true);
			}
			rainParticle.rateOverTime = new ParticleSystem.MinMaxCurve(10f);
			droptopParticle.rateOverTime = new ParticleSystem.MinMaxCurve(10f);
			dropmidParticle.rateOverTime = new ParticleSystem.MinMaxCurve(10f);
			dropbotParticle.rateOverTime = new ParticleSystem.MinMaxCurve(10f);
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
		{
			// Climate 5: every emitter zeroed and every cloud group fading out. The second track
			// plays at 0.3 volume, louder than the 0.15 used by climates 1, 7 and 8.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			GetComponent<AudioFromAnim>().PlayAudioBackground2(1, 0.3f);
			ParticleSystem.MinMaxCurve rateOverTime = starsParticle.rateOverTime;
			rateOverTime.constantMin = 0f;
			rateOverTime.constantMax = 0f;
			starsParticle.rateOverTime = rateOverTime;
			rainParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			droptopParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropmidParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropbotParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			for (int i = 0; i < cloudsRainy.Length; i++)
			{
				cloudsRainy[i].SetBool(FadeNameHash, value: false);
			}
			for (int i = 0; i < cloudsAfter.Length; i++)
			{
				cloudsAfter[i].SetBool(FadeNameHash, value: false);
			}
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].SetBool(FadeNameHash, value: false);
			}
		}
		else
		{
			// Covers climates 1, 2, 6, 7, 8 and any unexpected value. Every emitter is zeroed, and
			// the "after" clouds take the climate tint and fade in, while the "before" and rainy
			// clouds fade out. Example: climate 6 tints cloudsAfter with cloudsColors[5].
			ParticleSystem.MinMaxCurve rateOverTime = starsParticle.rateOverTime;
			rateOverTime.constantMin = 0f;
			rateOverTime.constantMax = 0f;
			starsParticle.rateOverTime = rateOverTime;
			rainParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			droptopParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropmidParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			dropbotParticle.rateOverTime = new ParticleSystem.MinMaxCurve(0f);
			clouds.transform.GetChild(0).gameObject.SetActive(value: true);
			for (int i = 0; i < cloudsRainy.Length; i++)
			{
				cloudsRainy[i].SetBool(FadeNameHash, value: false);
			}
			// The "after" cloud group is tinted only in this branch. Climate 4 tints the "before"
			// group instead.
			for (int i = 0; i < cloudsAfter.Length; i++)
			{
				cloudsAfter[i].GetComponent<SpriteRenderer>().color = cloudsColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				cloudsAfter[i].SetBool(FadeNameHash, value: true);
			}
			for (int i = 0; i < cloudsBefore.Length; i++)
			{
				cloudsBefore[i].SetBool(FadeNameHash, value: false);
			}
		}
		// Unlike BeforeComponents, every "after" mountain is faded in here, including for climate
		// 8.
		for (int i = 0; i < mountainsAfter.Length; i++)
		{
			mountainsAfter[i].GetComponent<SpriteRenderer>().sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			mountainsAfter[i].speed = 1f;
			mountainsAfter[i].SetBool(FadeNameHash, value: true);
		}
		for (int i = 0; i < docksAfter.Length; i++)
		{
			docksAfter[i].GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			docksAfter[i].SetBool(FadeNameHash, value: true);
		}
		afterDockBorder.GetComponent<SpriteRenderer>().sprite = docksBorders[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		afterDockBorder.SetBool(FadeNameHash, value: true);
		afterDockFill.GetComponent<SpriteRenderer>().sprite = docksFills[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		afterDockFill.SetBool(FadeNameHash, value: true);
		dockEndingGear.GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		dockGear.GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		dockFillGear.GetComponent<SpriteRenderer>().sprite = docksFills[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		dockEndGear.GetComponent<SpriteRenderer>().sprite = docksBorders[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		// The ocean is cross-faded in the opposite direction to BeforeComponents: the "after"
		// ocean takes the colour and fades in, and the "before" ocean fades out.
		oceanAfter.GetComponent<SpriteRenderer>().color = oceansColors[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		oceanAfter.GetComponent<Animator>().SetBool(FadeNameHash, value: true);
		oceanBefore.GetComponent<Animator>().SetBool(FadeNameHash, value: false);
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7)
		{
			oceanSunset.GetComponent<Animator>().SetBool("Enter", value: true);
		}
		else
		{
			oceanSunset.GetComponent<Animator>().SetBool("Enter", value: false);
		}
		// The new wave colours go on the "after" groups, and the "before" groups below only fade
		// out.
		for (int i = 0; i < afterDarkWaves.Length; i++)
		{
			afterDarkWaves[i].GetComponent<SpriteRenderer>().color = darkWavesColor[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			afterDarkWaves[i].SetBool(FadeNameHash, value: true);
		}
		for (int i = 0; i < afterClearWaves.Length; i++)
		{
			afterClearWaves[i].GetComponent<SpriteRenderer>().color = clearWavesColor[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			afterClearWaves[i].SetBool(FadeNameHash, value: true);
		}
		for (int i = 0; i < beforeDarkWaves.Length; i++)
		{
			beforeDarkWaves[i].SetBool(FadeNameHash, value: false);
		}
		for (int i = 0; i < beforeClearWaves.Length; i++)
		{
			beforeClearWaves[i].SetBool(FadeNameHash, value: false);
		}
		// Speed goes back to 1 after DelayLogic's speed-3 fade-out of the "before" signals.
		for (int i = 0; i < signalCatsAfter.Length; i++)
		{
			signalCatsAfter[i].GetComponent<SpriteRenderer>().sprite = signalImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			signalCatsAfter[i].speed = 1f;
			signalCatsAfter[i].SetBool(FadeNameHash, value: true);
		}
		// Shadow tints and fades are applied last, through the same ShadowsComponents used by
		// BeforeComponents.
		ShadowsComponents();
	}

	/// <summary>
	/// Second half of every climate change, started by ChangeComponents alongside the layer
	/// coroutine. After 0.5 s it fast-fades the "before" mountains, docks, signals and cat shadows
	/// and positions the sun or moon. It then waits for the relevant emitters to lose all particles
	/// and switches those emitters off. After another 0.3 s it loads the new sprites onto the
	/// "before" objects, snaps them in with StayFadeIn, and snaps the "after" copies out with
	/// StayFadeOut.
	/// </summary>
	private IEnumerator DelayLogic()
	{
		// The black overlay covers any change into or out of climate 8. It is lowered only at the
		// very end of this method, after roughly 0.8 s plus the particle drain time.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 8 || EncryptedPlayerPrefs.GetInt("PastClimate") == 8)
		{
			fadeBlack.SetBool("Fade", value: true);
		}
		// This 0.5 s matches the delay given to the layer coroutine in climate 8 changes. For
		// other climates, the layer coroutine has already run by now and zeroed the emitter rates
		// that the drain loops below rely on.
		yield return new WaitForSeconds(0.5f);
		for (int i = 0; i < mountainsBefore.Length; i++)
		{
			// Play with normalized time 0 restarts the FadeOut state from its beginning, even if
			// it was already playing. Speed 3 makes it run three times faster.
			mountainsBefore[i].Play("FadeOut", 0, 0f);
			mountainsBefore[i].SetBool(FadeNameHash, value: false);
			mountainsBefore[i].speed = 3f;
		}
		for (int j = 0; j < docksBefore.Length; j++)
		{
			docksBefore[j].Play("FadeOut", 0, 0f);
			docksBefore[j].SetBool(FadeNameHash, value: false);
			docksBefore[j].speed = 3f;
		}
		beforeDockBorder.Play("FadeOut", 0, 0f);
		beforeDockBorder.SetBool(FadeNameHash, value: false);
		beforeDockBorder.speed = 3f;
		beforeDockFill.Play("FadeOut", 0, 0f);
		beforeDockFill.SetBool(FadeNameHash, value: false);
		beforeDockFill.speed = 3f;
		for (int k = 0; k < signalCatsBefore.Length; k++)
		{
			signalCatsBefore[k].Play("FadeOut", 0, 0f);
			signalCatsBefore[k].SetBool(FadeNameHash, value: false);
			signalCatsBefore[k].speed = 3f;
		}
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1)
		{
			// Climate 1: the sun sprite and full-white children are restored, the rainy cloud
			// child is switched off, and the branch then waits for all five emitters to drain.
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: true);
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			// Polls once per frame until every system reports zero live particles. Particles
			// already emitted finish their lifetime instead of vanishing. The loop ends only
			// because the layer coroutine zeroed all five rates for this climate; a system still
			// emitting would keep it waiting.
			while (star.particleCount > 0 || rain.particleCount > 0 || droptop.particleCount > 0 || dropmid.particleCount > 0 || dropbot.particleCount > 0)
			{
				yield return null;
			}
			// Each emitter object is deactivated only once it is empty, and only if it is active.
			if (star.gameObject.activeSelf)
			{
				star.gameObject.SetActive(value: false);
			}
			if (rain.gameObject.activeSelf)
			{
				rain.gameObject.SetActive(value: false);
			}
			if (droptop.gameObject.activeSelf)
			{
				droptop.gameObject.SetActive(value: false);
			}
			if (dropmid.gameObject.activeSelf)
			{
				dropmid.gameObject.SetActive(value: false);
			}
			if (dropbot.gameObject.activeSelf)
			{
				dropbot.gameObject.SetActive(value: false);
			}
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 2)
		{
			// Climate 2 also restarts only the first background track here, then does the same
			// drain and shutdown of all five emitters.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: true);
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			while (star.particleCount > 0 || rain.particleCount > 0 || droptop.particleCount > 0 || dropmid.particleCount > 0 || dropbot.particleCount > 0)
			{
				yield return null;
			}
			if (star.gameObject.activeSelf)
			{
				star.gameObject.SetActive(value: false);
			}
			if (rain.gameObject.activeSelf)
			{
				rain.gameObject.SetActive(value: false);
			}
			if (droptop.gameObject.activeSelf)
			{
				droptop.gameObject.SetActive(value: false);
			}
			if (dropmid.gameObject.activeSelf)
			{
				dropmid.gameObject.SetActive(value: false);
			}
			if (dropbot.gameObject.activeSelf)
			{
				dropbot.gameObject.SetActive(value: false);
			}
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3)
		{
			// Climate 3 hides the normal cloud child and waits only on the star particles. The
			// rain and drop emitters are left running for the storm.
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1.85f, 1.85f, 1f);
			clouds.transform.GetChild(0).gameObject.SetActive(value: false);
			// Ends once the star particles are gone, which requires the star rate zeroed by the
			// layer coroutine for climate 3.
			while (star.particleCount > 0)
			{
				yield return null;
			}
			if (star.gameObject.activeSelf)
			{
				star.gameObject.SetActive(value: false);
			}
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
		{
			// Climate 4 keeps the star emitter running and drains only rain and the three drop
			// emitters, which the layer coroutine set to zero.
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: true);
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			// For example, arriving from climate 3, the rain at 10 per second was zeroed; this
			// waits out the last drops and then switches all four objects off.
			while (rain.particleCount > 0 || droptop.particleCount > 0 || dropmid.particleCount > 0 || dropbot.particleCount > 0)
			{
				yield return null;
			}
			if (rain.gameObject.activeSelf)
			{
				rain.gameObject.SetActive(value: false);
			}
			if (droptop.gameObject.activeSelf)
			{
				droptop.gameObject.SetActive(value: false);
			}
			if (dropmid.gameObject.activeSelf)
			{
				dropmid.gameObject.SetActive(value: false);
			}
			if (dropbot.gameObject.activeSelf)
			{
				dropbot.gameObject.SetActive(value: false);
			}
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
		{
			// Climate 5 applies the same lowered, enlarged sun placement as ActivateComponents,
			// and hides both cloud children.
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, -3.13f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1.85f, 1.85f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: true);
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
			clouds.transform.GetChild(0).gameObject.SetActive(value: false);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			while (star.particleCount > 0 || rain.particleCount > 0 || droptop.particleCount > 0 || dropmid.particleCount > 0 || dropbot.particleCount > 0)
			{
				yield return null;
			}
			if (star.gameObject.activeSelf)
			{
				star.gameObject.SetActive(value: false);
			}
			if (rain.gameObject.activeSelf)
			{
				rain.gameObject.SetActive(value: false);
			}
			if (droptop.gameObject.activeSelf)
			{
				droptop.gameObject.SetActive(value: false);
			}
			if (dropmid.gameObject.activeSelf)
			{
				dropmid.gameObject.SetActive(value: false);
			}
			if (dropbot.gameObject.activeSelf)
			{
				dropbot.gameObject.SetActive(value: false);
			}
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 6)
		{
			// Climate 6 sets the same pink tint as ActivateComponents but hides both sun children.
			// ActivateComponents shows the first one.
			GetComponent<AudioFromAnim>().PlayAudioBackground1(0, 0.1f);
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 0.4117647f, 0.7764706f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 0.4117647f, 0.7764706f, 1f);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: true);
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			while (star.particleCount > 0 || rain.particleCount > 0 || droptop.particleCount > 0 || dropmid.particleCount > 0 || dropbot.particleCount > 0)
			{
				yield return null;
			}
			if (star.gameObject.activeSelf)
			{
				star.gameObject.SetActive(value: false);
			}
			if (rain.gameObject.activeSelf)
			{
				rain.gameObject.SetActive(value: false);
			}
			if (droptop.gameObject.activeSelf)
			{
				droptop.gameObject.SetActive(value: false);
			}
			if (dropmid.gameObject.activeSelf)
			{
				dropmid.gameObject.SetActive(value: false);
			}
			if (dropbot.gameObject.activeSelf)
			{
				dropbot.gameObject.SetActive(value: false);
			}
		}
		else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7)
		{
			// Climate 7 sets Sunset true and Enter false, the opposite of every other branch, and
			// keeps the normal cloud child shown.
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = false;
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: true);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: false);
			clouds.transform.GetChild(0).gameObject.SetActive(value: true);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			while (star.particleCount > 0 || rain.particleCount > 0 || droptop.particleCount > 0 || dropmid.particleCount > 0 || dropbot.particleCount > 0)
			{
				yield return null;
			}
			if (star.gameObject.activeSelf)
			{
				star.gameObject.SetActive(value: false);
			}
			if (rain.gameObject.activeSelf)
			{
				rain.gameObject.SetActive(value: false);
			}
			if (droptop.gameObject.activeSelf)
			{
				droptop.gameObject.SetActive(value: false);
			}
			if (dropmid.gameObject.activeSelf)
			{
				dropmid.gameObject.SetActive(value: false);
			}
			if (dropbot.gameObject.activeSelf)
			{
				dropbot.gameObject.SetActive(value: false);
			}
		}
		else
		{
			// Climate 8 and any unexpected value use the climate 1 sun setup, reusing
			// astrosImages[0] as ActivateComponents does.
			sunMoon.GetComponent<SpriteRenderer>().sprite = astrosImages[0];
			sunMoon.transform.parent.localPosition = new Vector3(6.197f, 0f, 0f);
			sunMoon.transform.parent.localScale = new Vector3(1f, 1f, 1f);
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().enabled = true;
			sunMoon.transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.transform.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			sunMoon.GetComponent<Animator>().SetBool("Enter", value: true);
			sunMoon.GetComponent<Animator>().SetBool("Sunset", value: false);
			clouds.transform.GetChild(1).gameObject.SetActive(value: false);
			while (star.particleCount > 0 || rain.particleCount > 0 || droptop.particleCount > 0 || dropmid.particleCount > 0 || dropbot.particleCount > 0)
			{
				yield return null;
			}
			if (star.gameObject.activeSelf)
			{
				star.gameObject.SetActive(value: false);
			}
			if (rain.gameObject.activeSelf)
			{
				rain.gameObject.SetActive(value: false);
			}
			if (droptop.gameObject.activeSelf)
			{
				droptop.gameObject.SetActive(value: false);
			}
			if (dropmid.gameObject.activeSelf)
			{
				dropmid.gameObject.SetActive(value: false);
			}
			if (dropbot.gameObject.activeSelf)
			{
				dropbot.gameObject.SetActive(value: false);
			}
		}
		// The "before" cat shadows get the same fast restart of FadeOut at speed 3 as the scenery,
		// but only after the particle drain has finished.
		for (int i = 0; i < 3; i++)
		{
			shadowCatsBefore[i].Play("FadeOut", 0, 0f);
			shadowCatsBefore[i].SetBool(FadeNameHash, value: false);
			shadowCatsBefore[i].speed = 3f;
		}
		// After this pause, the code below snaps every hand-off object back to the "before" set.
		yield return new WaitForSeconds(0.3f);
		// For climate 8, the first "before" mountain moves to y = 0.78 and takes the climate 8
		// sprite, the second mini-game mountain hides, and every "after" mountain snaps out.
		// Unlike ActivateComponents, the mini-game scale is not changed here.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 8)
		{
			mountainsBefore[0].GetComponent<SpriteRenderer>().sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			mountainsBefore[0].transform.localPosition = new Vector3(mountainsBefore[0].transform.localPosition.x, 0.78f, 0f);
			mountainsMiniGame[1].gameObject.SetActive(value: false);
			mountainsMiniGame[0].transform.localPosition = new Vector3(mountainsMiniGame[0].transform.localPosition.x, 0.78f, 0f);
			mountainsBefore[0].SetBool(FadeNameHash, value: true);
			for (int l = 0; l < mountainsAfter.Length; l++)
			{
				mountainsAfter[l].SetBool(FadeNameHash, value: false);
				mountainsAfter[l].Play("StayFadeOut", 0, 0f);
				mountainsAfter[l].speed = 1f;
			}
		}
		else
		{
			// Other climates put both first mountains back at y = 0.272 and reshow the second
			// mini-game mountain. Each "before" mountain then takes the new sprite and snaps in,
			// while its "after" partner at the same index snaps out.
			mountainsBefore[0].transform.localPosition = new Vector3(mountainsBefore[0].transform.localPosition.x, 0.272f, 0f);
			mountainsMiniGame[0].transform.localPosition = new Vector3(mountainsMiniGame[0].transform.localPosition.x, 0.272f, 0f);
			mountainsMiniGame[1].gameObject.SetActive(value: true);
			for (int i = 0; i < mountainsBefore.Length; i++)
			{
				mountainsBefore[i].GetComponent<SpriteRenderer>().sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
				mountainsBefore[i].SetBool(FadeNameHash, value: true);
				// The StayFadeIn and StayFadeOut states are entered at normal speed, replacing the
				// speed-3 FadeOut started earlier. This loop also indexes mountainsAfter by the
				// "before" index, so mountainsAfter needs at least as many entries as
				// mountainsBefore.
				mountainsBefore[i].Play("StayFadeIn", 0, 0f);
				mountainsBefore[i].speed = 1f;
				mountainsAfter[i].SetBool(FadeNameHash, value: false);
				mountainsAfter[i].Play("StayFadeOut", 0, 0f);
				mountainsAfter[i].speed = 1f;
			}
		}
		// The mini-game mountains are updated here as well, with the same climate sprite.
		for (int i = 0; i < mountainsMiniGame.Length; i++)
		{
			mountainsMiniGame[i].sprite = mountainsImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		}
		// The "after" docks are indexed by the "before" index, so docksAfter needs at least as
		// many entries as docksBefore. The same holds for signalCatsAfter in the signal loop.
		for (int i = 0; i < docksBefore.Length; i++)
		{
			docksBefore[i].GetComponent<SpriteRenderer>().sprite = docksImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			docksBefore[i].SetBool(FadeNameHash, value: true);
			docksBefore[i].Play("StayFadeIn", 0, 0f);
			docksBefore[i].speed = 1f;
			docksAfter[i].SetBool(FadeNameHash, value: false);
			docksAfter[i].Play("StayFadeOut", 0, 0f);
			docksAfter[i].speed = 1f;
		}
		// The single border and fill animators follow the same swap: the "before" ones take the
		// new sprite and snap in, and the "after" ones snap out.
		beforeDockBorder.GetComponent<SpriteRenderer>().sprite = docksBorders[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		beforeDockBorder.SetBool(FadeNameHash, value: true);
		beforeDockBorder.Play("StayFadeIn", 0, 0f);
		beforeDockBorder.speed = 1f;
		beforeDockFill.GetComponent<SpriteRenderer>().sprite = docksFills[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		beforeDockFill.SetBool(FadeNameHash, value: true);
		beforeDockFill.Play("StayFadeIn", 0, 0f);
		beforeDockFill.speed = 1f;
		afterDockBorder.SetBool(FadeNameHash, value: false);
		afterDockBorder.Play("StayFadeOut", 0, 0f);
		afterDockBorder.speed = 1f;
		afterDockFill.SetBool(FadeNameHash, value: false);
		afterDockFill.Play("StayFadeOut", 0, 0f);
		afterDockFill.speed = 1f;
		for (int i = 0; i < signalCatsBefore.Length; i++)
		{
			signalCatsBefore[i].GetComponent<SpriteRenderer>().sprite = signalImages[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
			signalCatsBefore[i].SetBool(FadeNameHash, value: true);
			signalCatsBefore[i].Play("StayFadeIn", 0, 0f);
			signalCatsBefore[i].speed = 1f;
			signalCatsAfter[i].SetBool(FadeNameHash, value: false);
			signalCatsAfter[i].Play("StayFadeOut", 0, 0f);
			signalCatsAfter[i].speed = 1f;
		}
		// The tint mapping for the "before" cat shadows copies the one in ShadowsComponents, which
		// tints the "after" set, so the two must be edited together.
		for (int i = 0; i < 3; i++)
		{
			if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 1 || EncryptedPlayerPrefs.GetInt("ActualClimate") == 2)
			{
				shadowCatsBefore[i].GetComponent<SpriteRenderer>().color = shadowDayNight;
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 3)
			{
				shadowCatsBefore[i].GetComponent<SpriteRenderer>().color = shadowStorm;
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 4)
			{
				shadowCatsBefore[i].GetComponent<SpriteRenderer>().color = shadowStars;
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 5)
			{
				shadowCatsBefore[i].GetComponent<SpriteRenderer>().color = shadowSunny;
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 6)
			{
				shadowCatsBefore[i].GetComponent<SpriteRenderer>().color = shadowRedMoon;
			}
			else if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 7)
			{
				shadowCatsBefore[i].GetComponent<SpriteRenderer>().color = shadowSunset;
			}
			else
			{
				// This else also catches climate 8, and any value outside 1 to 7 gets the Soccer
				// tint here. ShadowsComponents leaves such values untinted.
				shadowCatsBefore[i].GetComponent<SpriteRenderer>().color = shadowSoccer;
			}
			// The "before" cat shadows snap in and the "after" ones snap out, completing the
			// return of the shadow cats to the "before" set.
			shadowCatsBefore[i].SetBool(FadeNameHash, value: true);
			shadowCatsBefore[i].Play("StayFadeIn", 0, 0f);
			shadowCatsBefore[i].speed = 1f;
			shadowCatsAfter[i].SetBool(FadeNameHash, value: false);
			shadowCatsAfter[i].Play("StayFadeOut", 0, 0f);
			shadowCatsAfter[i].speed = 1f;
		}
		// Runs only after the swap above. activateBanner is cleared before the pause, so the
		// banner opens once per setting of the flag.
		if (activateBanner && EncryptedPlayerPrefs.GetInt("Tutorial") == 9)
		{
			activateBanner = false;
			yield return new WaitForSeconds(0.2f);
			// The banner coroutine is started on the WeatherButton component itself. Coroutines
			// belong to the MonoBehaviour that starts them, so it keeps running if this object is
			// disabled.
			weatherButton.GetComponent<WeatherButton>().StartCoroutine(weatherButton.GetComponent<WeatherButton>().ActivateBanner());
		}
		// Lowers the black overlay raised at the start for changes to or from climate 8. It uses
		// the same test, so both parts of a pair are skipped together.
		if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 8 || EncryptedPlayerPrefs.GetInt("PastClimate") == 8)
		{
			fadeBlack.SetBool("Fade", value: false);
		}
	}

	/// <summary>
	/// Entry point for a climate change, called after ActualClimate and PastClimate are stored. It
	/// flips transition and starts the matching layer coroutine, updates the two weather icons at
	/// once, and clears the daily fish entries. It then calls gamelogic.DailyFish and starts
	/// DelayLogic. A second call before the first finishes runs its coroutines alongside the
	/// earlier ones; nothing here cancels them.
	/// </summary>
	public void ChangeComponents()
	{
		// First change after enable: transition is false, so the new climate is built on the
		// "after" set. The next change goes back to the "before" set, and so on in alternation.
		if (!transition)
		{
			transition = true;
			// A 0.5 s delay holds the layer swap until DelayLogic has raised the black overlay for
			// climate 8 changes. For example, going from 3 to 8 or from 8 to 3 both wait, since
			// PastClimate 8 counts too.
			if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 8 || EncryptedPlayerPrefs.GetInt("PastClimate") == 8)
			{
				StartCoroutine(AfterComponents(0.5f));
			}
			else
			{
				StartCoroutine(AfterComponents(0f));
			}
		}
		else
		{
			transition = false;
			if (EncryptedPlayerPrefs.GetInt("ActualClimate") == 8 || EncryptedPlayerPrefs.GetInt("PastClimate") == 8)
			{
				StartCoroutine(BeforeComponents(0.5f));
			}
			else
			{
				StartCoroutine(BeforeComponents(0f));
			}
		}
		// The icons switch immediately, without waiting for either coroutine.
		climateSimbol.sprite = gamelogic.weatherSprite[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		weatherButton.GetComponent<SpriteRenderer>().sprite = gamelogic.weatherSprite[EncryptedPlayerPrefs.GetInt("ActualClimate") - 1];
		// Deletes the keys DailyFishes0 to DailyFishes4, so none of the previous climate's entries
		// remain when DailyFish runs.
		for (int i = 0; i < 5; i++)
		{
			EncryptedPlayerPrefs.DeleteKey("DailyFishes" + i);
		}
		gamelogic.DailyFish();
		// Started last but waits 0.5 s internally, so it works on the scene after the layer
		// coroutine's first frame.
		StartCoroutine(DelayLogic());
	}

	/// <summary>
	/// Shows the time left until the stored EventEnd moment, updated once a second on the weather
	/// button's child and on the event banner. When the loop ends, it waits for the collider on its
	/// parent's sixth child to be enabled, then asks the weather button to open its time-over
	/// window. It is started from OnEnable only while ActualClimate is 8. EventEnd must parse as a
	/// DateTime, or the first check throws.
	/// </summary>
	public IEnumerator EventCountDown()
	{
		// The condition reads only the Seconds component of the remaining span, which runs from
		// -59 to 59 and does not include minutes or hours.
		while ((DateTime.Parse(EncryptedPlayerPrefs.GetString("EventEnd")) - DateTime.Now).Seconds >= 0)
		{
			TimeSpan timeSpan = DateTime.Parse(EncryptedPlayerPrefs.GetString("EventEnd")) - DateTime.Now;
			// Example: with 1 hour, 5 minutes and 9 seconds left, both texts show "01:05:09".
			// Hours is the hours component of the span, so whole days are not added into it.
			weatherButton.transform.GetChild(0).GetComponent<EasyFontTextMesh>().Text = timeSpan.Hours.ToString("00") + ":" + (timeSpan.Minutes % 60).ToString("00") + ":" + timeSpan.Seconds.ToString("00");
			timerTextEventBanner.Text = timeSpan.Hours.ToString("00") + ":" + (timeSpan.Minutes % 60).ToString("00") + ":" + timeSpan.Seconds.ToString("00");
			yield return new WaitForSeconds(1f);
		}
		// Polls every frame until the CircleCollider2D on the parent's child at index 5 is
		// enabled. It needs the parent to have at least six children, and that child to carry the
		// collider.
		while (!transform.parent.GetChild(5).GetComponent<CircleCollider2D>().enabled)
		{
			yield return null;
		}
		// Started on the WeatherButton component, so the time-over window's coroutine runs under
		// that behaviour rather than this one.
		weatherButton.GetComponent<WeatherButton>().StartCoroutine(weatherButton.GetComponent<WeatherButton>().OpenWindowTimeOver());
	}

	/// <summary>
	/// Stops the ActivateIdle schedule and any other Invoke pending on this component. OnEnable
	/// starts a new schedule, so re-enabling does not leave two running at once.
	/// </summary>
	private void OnDisable()
	{
		CancelInvoke();
	}
}
