/*
 * Starts WaveGrow a quarter further into the cycle per wavesNumber.
 */
using UnityEngine;

public class DockWavesComtroller : MonoBehaviour
{
	public int wavesNumber;

	private void OnEnable()
	{
		GetComponent<Animator>().Play("WaveGrow", 0, 0.25f * (float)wavesNumber);
	}
}
