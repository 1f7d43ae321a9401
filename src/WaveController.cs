/*
 * Starts WaveMovement at normalized time waveNumber times 0.25, staggering waves.
 */
using UnityEngine;

public class WaveController : MonoBehaviour
{
    public int waveNumber;

    private void OnEnable()
    {
        GetComponent<Animator>().Play("WaveMovement", 0, waveNumber * 0.25f);
    }
}
