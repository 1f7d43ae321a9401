/*
 * Resets a row of balloons each time the object is enabled, then loops a puff cycle over them.
 * Each direct child holds a balloon at child index 0 with its own Animator, and that balloon's
 * first child carries the collider and particle system. OnEnable gives each balloon a random
 * mirror and spin, then starts PuffCicle, which flips the shared "Puff" flag every three seconds,
 * starting from the side chosen by circleBalloon.
 */
using UnityEngine;
using System.Collections;

public class Barrier2Controller : MonoBehaviour {

    int rand;
    public int circleBalloon;
    float velRotation;

    void OnEnable()
    {
        // Rebind returns the animators to their default state, so a reused barrier starts fresh.
        GetComponent<Animator>().Rebind();
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetChild(0).GetComponent<Animator>().Rebind();
            // The int overload of Range(0, 2) yields 0 or 1, so each balloon has even odds of
            // being mirrored on x.
            rand = Random.Range(0, 2);
            if (rand == 0)
            {
                transform.GetChild(i).GetChild(0).localScale = new Vector3(-.9f, .9f, 1);
            }
            else
            {
                transform.GetChild(i).GetChild(0).localScale = new Vector3(.9f, .9f, 1);
            }
            transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
            rand = Random.Range(0, 2);
            if (rand == 0)
            {
                // Spin speed is a float in either [-3, -1.51] or [1.5, 3.01], so no balloon spins
                // slower than about 1.5 in either direction.
                velRotation = Random.Range(-3, -1.51f);
            }
            else
            {
                velRotation = Random.Range(1.5f, 3.01f);
            }
            transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetFloat("speed", velRotation);
        }
        StartCoroutine(PuffCicle());

    }



    IEnumerator PuffCicle()
    {
        // A circleBalloon of 1 starts with every balloon puffed, and any other value starts them
        // deflated; the second half of the cycle inverts this.
        if (circleBalloon == 1)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetBool("Puff", true);
            }
        }
        else
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetBool("Puff", false);
            }
        }
        yield return new WaitForSeconds(.5f);
        for (int i = 0; i < transform.childCount; i++)
        {
            // Only balloons currently puffed emit 5 particles, half a second after the flag
            // changes.
            if (transform.GetChild(i).GetChild(0).GetComponent<Animator>().GetBool("Puff"))
                transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(5);
        }
        yield return new WaitForSeconds(2.5f);

        if (circleBalloon == 1)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetBool("Puff", false);
            }
        }
        else
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).GetChild(0).GetComponent<Animator>().SetBool("Puff", true);
            }
        }
        yield return new WaitForSeconds(.5f);

        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetChild(0).GetComponent<Animator>().GetBool("Puff"))
                transform.GetChild(i).GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(5);
        }
        yield return new WaitForSeconds(2.5f);
        // One pass takes 0.5 + 2.5 + 0.5 + 2.5 = 6 seconds, after which the coroutine restarts
        // itself to repeat.
        StopAllCoroutines();
        StartCoroutine(PuffCicle());
    }

}
