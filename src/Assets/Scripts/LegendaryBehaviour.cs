/*
 * A legendary fish that bobs in place and can pay out a random reward when touched. Unless
 * extraTanks is set, OnEnable takes a random unused spot from a static pool shared by every
 * instance, so enabled fish get distinct positions. The pool is refilled with seven positions when
 * empty and is cleared whenever any instance is disabled. MoveFish runs every 0.02 s for the
 * bobbing, and each touch plays sound and animation, bursts bubbles and rolls for a jewel or coin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LegendaryBehaviour : MonoBehaviour
{
    ParticleSystem.EmissionModule emi;
    /// <summary>
    /// Shared by all instances; each enable removes the slot it takes.
    /// </summary>
    private static List<Vector3> randomPositions = new List<Vector3>();
    public Animator jewelCoinCount;
    private float startYPosition;
    private float randomStart;
    public bool extraTanks;

    void OnEnable()
    {
        EasyTouch.On_TouchStart += On_TouchStart;
        if(randomPositions.Count == 0 && !extraTanks)
        {
            List<Vector3> positions = new List<Vector3>();
            positions.Add(new Vector3(4.6f, -41.361f, 0));
            positions.Add(new Vector3(6.85f, -44.721f, 0));
            positions.Add(new Vector3(-3.41f, -41.41312f, 0));
            positions.Add(new Vector3(2.55f, -44.391f, 0));
            positions.Add(new Vector3(-6.8f, -43.351f, 0));
            positions.Add(new Vector3(.77f, -41.291f, 0));
            positions.Add(new Vector3(-1.74f, -44.221f, 0));
            randomPositions = positions;
        }
        emi = GetComponent<ParticleSystem>().emission;

        if (!extraTanks)
        {
            // Random.Range with ints excludes the maximum, so every remaining index can be chosen,
            // and removing it prevents a repeat.
            int randomPosition = Random.Range(0, randomPositions.Count);
            transform.localPosition = randomPositions[randomPosition];
            randomPositions.RemoveAt(randomPosition);
        }     
        

        // The fish faces by the sign of x, so a negative x mirrors it; Mathf.Sign(0) gives 1.
        transform.localScale = new Vector3(Mathf.Sign(transform.localPosition.x), 1, 1);

        startYPosition = this.transform.localPosition.y;
        // A random phase of 0–50 s keeps the fish from bobbing in step.
        randomStart = Random.Range(0f, 50f);

        InvokeRepeating("MoveFish", 0f, 0.02f);
    }

    void MoveFish()
    {
        Vector3 newPos = transform.localPosition;
        // The fish bobs 0.5 units above and below its starting y, with a period of 2π seconds.
        newPos.y = startYPosition + Mathf.Sin(Time.time + randomStart) / 2;
        transform.localPosition = newPos;
    }

    IEnumerator BubbleParticlesOff()
    {
        yield return new WaitForSeconds(0.5f);
        // Touch raises bubble emission to 10 per second, and this sets it back to 0 after 0.5 s.
        emi.rateOverTime = 0;
    }

    private void On_TouchStart(Gesture gesture)
    {

        if (gesture.pickObject == this.gameObject)
        {
            GetComponent<AudioFromAnim>().PlayAudioSFX(0, 0.3f);
            transform.GetComponent<Animator>().SetTrigger("Touched");
            emi.rateOverTime = 10;
            StopCoroutine(BubbleParticlesOff());
            StartCoroutine(BubbleParticlesOff());
            // A roll of 0–599 decides the reward: 0 (1 in 600) adds a jewel, 1–8 (8 in 600) adds a
            // coin, and any other roll gives nothing.
            int itemNumber = Random.Range(0, 600);
            CoinParticle.direct = true;
            if (itemNumber == 0)
            {
                CoinParticle.particlePosition = transform.position;
                CoinParticle.CallNonStaticEmission(1, 0);
                GetComponent<AudioFromAnim>().PlayAudioSFX(2, 1);
                EncryptedPlayerPrefs.SetInt("jewel_currency_ID", EncryptedPlayerPrefs.GetInt("jewel_currency_ID") + 1);
                jewelCoinCount.SetBool("Enter", true);
            }
            else if (itemNumber >= 1 && itemNumber < 9)
            {
                CoinParticle.particlePosition = transform.position;
                CoinParticle.CallNonStaticEmission(1, 1);
                GetComponent<AudioFromAnim>().PlayAudioSFX(1, 1);
                EncryptedPlayerPrefs.SetInt("coin_currency_ID", EncryptedPlayerPrefs.GetInt("coin_currency_ID") + 1);
                jewelCoinCount.SetBool("Enter", true);
            }
        }
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= On_TouchStart;
        // Because the pool is cleared here, the next enable refills all seven positions.
        randomPositions.Clear();
    }


    void OnDestroy()
    {
        // Unsubscribe
        EasyTouch.On_TouchStart -= On_TouchStart;
    }
}
