/*
 * Drives one fish that swims back and forth across a tank, reacts to taps, and darts away from
 * nearby touches. OnEnable subscribes to touch start and schedules MoveFish every 0.02 seconds,
 * while Start picks the horizontal bound sizeTank from the device model and camera aspect.
 * MoveFish either cruises toward the far edge with a sine bob or, while escape is set, flees along
 * escapeVector and eases back to speed. On_TouchStart handles taps on this fish (step counter,
 * sound, bubbles, rare coin or jewel rewards) and sets up the escape state. OnDisable and
 * OnDestroy undo the subscription, the repeating invoke and the coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FishBehaviour : MonoBehaviour
{
    public bool inTank;
    public bool inScreen;
    public int id;
    public float speed;
    public float startHeight;
    public UnityEngine.Camera bgCamera;
    private float fastSpeed;
    private float initialYPos;
    private float sizeTank;
    private bool escape;
    private Vector3 escapeVector;
    private Vector3 iPosition;
    /// <summary>
    /// Each escape tick multiplies escapeVector.y by this, so the vertical push decays: after 10
    /// ticks it is about 0.35 of its start.
    /// </summary>
    private float deaccelerationFactor = 0.9f;
    private ParticleSystem.EmissionModule emi;
    public Animator jewelCoinCount;

    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        InvokeRepeating("MoveFish", 0, 0.02f);
        // Scales playback so that a speed of 0.2 plays at 1x; a speed of 0.4 plays at 2x.
        transform.GetChild(0).GetChild(0).GetComponent<Animator>().speed = speed / 0.2f;
        // Random phase for the sine bob, so fish do not rise and fall in step with each other.
        initialYPos = Random.Range(1f, 50f);
        // Cached emission module; writing rateOverTime on it changes the live particle system.
        emi = GetComponent<ParticleSystem>().emission;

    }

    void Start()
    {
        // The first matching branch wins, and the ranges overlap. Any iPhone model without
        // "iPhone10" lands here whatever its aspect, and an aspect of 1.4 takes the iPad branch
        // before the 1.4–1.43 one. Example: a non-iPhone at aspect 1.65 gets 8.82.
        if ((SystemInfo.deviceModel.Contains("iPhone") && !SystemInfo.deviceModel.Contains("iPhone10")) || (Camera.main.aspect <= 1.8f && Camera.main.aspect >= 1.7f) || (Camera.main.aspect >= 1.6f && Camera.main.aspect <= 1.61f))
        {
            sizeTank = 8.2f;
        }
        else if (Camera.main.aspect >= 1.62f && Camera.main.aspect <= 1.68f)
        {
            sizeTank = 8.82f;
        }
        else if (Camera.main.aspect == 2f)
        {
            sizeTank = 9.58f;
        }
        else if (Camera.main.aspect >= 2.05f && Camera.main.aspect <= 2.06f)
        {
            sizeTank = 8.8f;
        }
        else if (SystemInfo.deviceModel.Contains("iPhone10") || (Camera.main.aspect >= 2.16f && Camera.main.aspect <= 2.17))
        {
            sizeTank = 9f;
        }
        else if (SystemInfo.deviceModel.Contains("iPad") || (Camera.main.aspect >= 1.3f && Camera.main.aspect <= 1.4f))
        {
            sizeTank = 7.72f;
        }
        else if (Camera.main.aspect >= 1.4f && Camera.main.aspect <= 1.43f)
        {
            sizeTank = 6.82f;
        }
        else
        {
            sizeTank = 8.2f;
        }

    }

    /// <summary>
    /// Inclusive absolute-difference test: a=8.15, b=8.2 and threshold 0.1 give 0.05, which is
    /// true.
    /// </summary>
    public static bool Approximately(float a, float b, float threshold)
    {
        return ((a < b) ? (b - a) : (a - b)) <= threshold;
    }

    /// <summary>
    /// Turns the bubbles off half a second after a tap raised their emission to 10.
    /// </summary>
    IEnumerator BubbleParticlesOff()
    {
        yield return new WaitForSeconds(0.5f);
        emi.rateOverTime = 0;
    }

    IEnumerator DeActivate()
    {
        // Waits until the Body sprite is seen by no camera and the fish has been on screen at
        // least once.
        yield return new WaitUntil(() => (!transform.GetChild(0).GetChild(0).Find("Body").GetComponent<SpriteRenderer>().isVisible && (inScreen == true)));
        gameObject.SetActive(false);
    }

    /// <summary>
    /// While cruising, the target x is -sizeTank * sign(scale.x). With sizeTank 8.2 and scale.x 1
    /// the fish heads to -8.2. Within 0.1 of that target, its x scale flips and the target becomes
    /// +8.2.
    /// </summary>
    void MoveFish()
    {
        // Keeps the y scale so each flip only negates x and resets z to 1.
        float tmp = transform.localScale.y;
        if (!escape)
        {
            Vector3 actualPosition = new Vector3();

            if (Approximately(transform.localPosition.x, -sizeTank * Mathf.Sign(transform.localScale.x), 0.1f))
            {
                transform.localScale = new Vector3(transform.localScale.x * -1, tmp, 1);
                actualPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(-sizeTank * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
            }
            else
            {
                actualPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(-sizeTank * Mathf.Sign(transform.localScale.x), startHeight, 0), speed * Time.deltaTime);
            }

            // inScreen latches true once x is strictly inside ±sizeTank; nothing here resets it.
            if (transform.localPosition.x > -sizeTank && transform.localPosition.x < sizeTank)
            {
                inScreen = true;
            }

            // The y value is overwritten by a bob of amplitude 0.5 around startHeight, so
            // MoveTowards only drives x.
            actualPosition.y = startHeight + (Mathf.Sin(Time.time + initialYPos) / 2.0f);
            transform.localPosition = actualPosition;
        }
        else
        {
            Vector3 actualPosition = new Vector3();
            // The x target sits 1.8·escapeVector.x ahead of the current position, so it keeps
            // moving ahead. The y target is the bob height plus 40·escapeVector.y.
            actualPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(transform.localPosition.x + escapeVector.x * 1.8f, (startHeight + (Mathf.Sin(Time.time + initialYPos) / 2.0f)) + escapeVector.y * 40, 0), fastSpeed * Time.deltaTime);
            // Eases fastSpeed toward speed with t = fastSpeed·deltaTime. From 3 with a 0.02 step,
            // t is 0.06, so it closes 6% of the gap each tick.
            fastSpeed = Mathf.Lerp(fastSpeed, speed, fastSpeed * Time.deltaTime);
            transform.GetChild(0).GetChild(0).GetComponent<Animator>().speed = fastSpeed / 0.2f;
            escapeVector.y = escapeVector.y * deaccelerationFactor;
            transform.localPosition = actualPosition;

            // At a bound the fish is clamped, turned around and its horizontal escape direction is
            // reversed, so it bounces off the walls.
            if (transform.localPosition.x >= sizeTank)
            {
                transform.localPosition = new Vector3(sizeTank, transform.localPosition.y, 0);
                transform.localScale = new Vector3(transform.localScale.x * -1, tmp, 1);
                escapeVector.x = escapeVector.x * -1;
            }
            else if (transform.localPosition.x <= -sizeTank)
            {
                transform.localPosition = new Vector3(-sizeTank, transform.localPosition.y, 0);
                transform.localScale = new Vector3(transform.localScale.x * -1, tmp, 1);
                escapeVector.x = escapeVector.x * -1;
            }

            // Once the decaying vertical push lets y come within 0.005 of the bob curve, the
            // escape ends and normal animation speed returns.
            if (Approximately(transform.localPosition.y, (startHeight + (Mathf.Sin(Time.time + initialYPos) / 2.0f)), 0.005f))
            {
                transform.GetChild(0).GetChild(0).GetComponent<Animator>().speed = speed / 0.2f;
                escape = false;
            }
        }
    }

    /// <summary>
    /// Two separate checks run here: a tap picked on this fish, and a touch within 2 units of it
    /// (projected through bgCamera at depth 10). Both can fire for the same touch.
    /// </summary>
    void On_TouchStart(Gesture gesture)
    {
        if (gesture.pickObject == gameObject)
        {
            // Steps drops only during task 1 or 2 and only while positive, so it never goes below
            // zero.
            if (EncryptedPlayerPrefs.GetInt("ActualTask") == 1 || EncryptedPlayerPrefs.GetInt("ActualTask") == 2)
            {
                if (EncryptedPlayerPrefs.GetInt("Steps") > 0)
                {
                    EncryptedPlayerPrefs.SetInt("Steps", EncryptedPlayerPrefs.GetInt("Steps") - 1);
                }
            }

            // A static field, shared by every fish, recording the last tapped id.
            AquariumGameLogic2.fishSelected = id;
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.3f);
            transform.GetChild(0).GetComponent<Animator>().SetTrigger("Boing");
            emi.rateOverTime = 10;
            StopCoroutine(BubbleParticlesOff());
            StartCoroutine(BubbleParticlesOff());

            // The roll is 0..599. A 0 (1 in 600) gives a jewel, 1..119 (119 in 600) gives a coin,
            // and the other 480 give nothing.
            int random = Random.Range(0, 600);
            if (random == 0)
            {
                CoinParticle.particlePosition = this.transform.position;
                CoinParticle.direct = true;
                CoinParticle.CallNonStaticEmission(1, 0);
                GetComponent<AudioFromAnim>().PlayAudioSFX(2, 1);
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 1);
                jewelCoinCount.SetBool("Enter", true);
            }
            else if (random >= 1 && random < 120)
            {
                CoinParticle.particlePosition = this.transform.position;
                CoinParticle.direct = true;
                CoinParticle.CallNonStaticEmission(1, 1);
                GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1);
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 1);
                jewelCoinCount.SetBool("Enter", true);
            }

        }

        // While this fish's CircleCollider2D is disabled, nearby touches do not scare it.
        if (GetComponent<CircleCollider2D>().enabled && Vector3.Distance(gesture.GetTouchToWordlPoint(10, false, bgCamera), this.transform.position) < 2)
        {
            Vector3 pos = gesture.GetTouchToWordlPoint(10, false, bgCamera);
            escape = true;
            // Points from the touch to the fish, so the fish flees away from the finger.
            escapeVector = Vector3.Normalize(transform.position - pos);
            // Each scare restarts at speed 3, and MoveFish then eases it back down.
            fastSpeed = 3;
            transform.GetChild(0).GetChild(0).GetComponent<Animator>().speed = fastSpeed / 0.2f;
            // Faces the flight direction: positive escapeVector.x gives a negative x scale, which
            // matches the cruise rule where negative scale heads to +x.
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * -Mathf.Sign(escapeVector.x), transform.localScale.y, 1);
        }
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        // Stops MoveFish so that re-enabling schedules it once again, not twice.
        CancelInvoke();
        StopAllCoroutines();
    }

    void OnDestroy()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        CancelInvoke();
        StopAllCoroutines();
    }
}
