/*
 * Resets a single tutorial balloon barrier when enabled: it jumps the movement animation to an
 * offset, puffs the balloon with a particle burst, and re-arms its collider.
 */
using UnityEngine;

public class Barrier1Controller : MonoBehaviour {

    public float typeBarrier;
    int rand;
    float velRotation;
    public float barrierNumber;

    void OnEnable()
    {
        
            GetComponent<Animator>().Rebind();
            transform.GetChild(0).GetComponent<Animator>().Rebind();
            transform.GetChild(0).localScale = new Vector3(.9f, .9f, 1);
            // The normalized start time is barrierNumber times typeBarrier; for example, 2 and
            // 0.25 start the Movement state halfway through.
            GetComponent<Animator>().Play("Movement", 0, (barrierNumber * typeBarrier));
            transform.GetChild(0).GetComponent<Animator>().SetBool("Puff", true);
            transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Emit(5);
            transform.GetChild(0).GetChild(0).GetComponent<CircleCollider2D>().enabled = true;

            rand = Random.Range(0, 2);
            if (rand == 0)
            {
                // This random mirror overrides the scale set above but keeps its 0.9 size.
                transform.GetChild(0).localScale = new Vector3(-.9f, .9f, 1);
            }
            else
            {
                transform.GetChild(0).localScale = new Vector3(.9f, .9f, 1);
            }
            rand = Random.Range(0, 2);
            if (rand == 0)
            {
                velRotation = Random.Range(-3, -1.51f);
            }
            else
            {
                velRotation = Random.Range(1.5f, 3.01f);
            }
            transform.GetChild(0).GetComponent<Animator>().SetFloat("speed", velRotation);
        
       
    }
}
