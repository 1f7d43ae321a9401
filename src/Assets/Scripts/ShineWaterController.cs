/*
 * On enable, each child's "Shine" animation starts at a random normalized time of 0.2–1 and runs
 * at a random speed of 0.2–0.5, so the children animate out of step.
 */
using UnityEngine;

public class ShineWaterController : MonoBehaviour
{
    private void OnEnable()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).GetComponent<Animator>().Play("Shine", 0, Random.Range(0.2f, 1f));
            transform.GetChild(i).GetComponent<Animator>().speed = Random.Range(0.2f, 0.5f);
        }
    }
}
