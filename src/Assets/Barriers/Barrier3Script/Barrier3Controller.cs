/*
 * Resets a grid of balloons on enable and loops a deflate-then-puff cycle whose timing scales with
 * speed. Balloons sit two levels deep: each child of this object is a group, and each group member
 * holds the balloon at index 0 with the collider and particles beneath it. The first step of a
 * cycle can also hand control back to the referenced TreasurePlayer.
 */
using UnityEngine;
using System.Collections;

public class Barrier3Controller : MonoBehaviour
{

    int rand;
    public float speed;
    public TreasurePlayer player;

    void OnEnable()
    {
        // Stops any cycle still running, so re-enabling starts exactly one.
        StopAllCoroutines();
        for (int i = 0; i < transform.childCount; i++)
        {
            for (int j = 0; j < transform.GetChild(i).childCount; j++)
            {
                transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<Animator>().Rebind();
                transform.GetChild(i).GetChild(j).GetChild(0).GetChild(0).GetComponent<CircleCollider2D>().enabled = true;
                rand = Random.Range(0, 2);
                if (rand == 0)
                {
                    transform.GetChild(i).GetChild(j).GetChild(0).localScale = new Vector3(-.9f, .9f, 1);
                }
                else
                {
                    transform.GetChild(i).GetChild(j).GetChild(0).localScale = new Vector3(.9f, .9f, 1);
                }
            }
        }
        StartCoroutine(PuffCicle());
    }

    IEnumerator PuffCicle()
    {
        // A stopMovTutorial of 1 is moved to 2 before ActivateComponents runs, so this branch
        // fires once each time the player sets it to 1.
        if (player.stopMovTutorial == 1)
        {
            player.stopMovTutorial = 2;
            player.ActivateComponents();
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            for (int j = 0; j < transform.GetChild(i).childCount; j++)
            {
                transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<Animator>().SetBool("Puff", false);
            }
        }
        // Every wait is divided by speed; with a speed of 2 the pauses are 0.25 s and 1.25 s,
        // giving a 3 s cycle instead of 6 s.
        yield return new WaitForSeconds(.5f / speed);
        for (int i = 0; i < transform.childCount; i++)
        {
            for (int j = 0; j < transform.GetChild(i).childCount; j++)
            {
                if (transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<Animator>().GetBool("Puff"))
                    transform.GetChild(i).GetChild(j).GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(5);
            }
        }
        yield return new WaitForSeconds(2.5f / speed);



        for (int i = 0; i < transform.childCount; i++)
        {
            for (int j = 0; j < transform.GetChild(i).childCount; j++)
            {
                // The second half puffs every balloon, so the emit below fires 5 particles from
                // each one.
                transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<Animator>().SetBool("Puff", true);
            }
        }

        yield return new WaitForSeconds(.5f / speed);
        for (int i = 0; i < transform.childCount; i++)
        {
            for (int j = 0; j < transform.GetChild(i).childCount; j++)
            {
                if (transform.GetChild(i).GetChild(j).GetChild(0).GetComponent<Animator>().GetBool("Puff"))
                    transform.GetChild(i).GetChild(j).GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(5);
            }
        }
        yield return new WaitForSeconds(2.5f / speed);

        StopAllCoroutines();
        StartCoroutine(PuffCicle());
    }

}
