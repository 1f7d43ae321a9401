/*
 * Starts cloud and storm animations at staggered points. Each plain cloud also gets a random speed
 * and a row from 0 to 4 that differs from the row of the last cloud placed.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloudController : MonoBehaviour
{
	public bool storm;

	public int cloudNumber;

	/// <summary>
	/// Shared by all instances. 5 is not a row, so the first cloud may take any of the five.
	/// </summary>
	private static int lastUsed = 5;

	public List<int> cloudPos;

	private void OnEnable()
	{
		if (!storm)
		{
			// Normalized start time is 0.25 per cloudNumber, so cloud 2 starts halfway through the
			// clip.
			GetComponent<Animator>().Play("CloudMovement", 0, 0.25f * (float)cloudNumber);
			ResetClouds();
			return;
		}
		if (cloudNumber == 1)
		{
			GetComponent<Animator>().Play("StormMovement", 0, 0.5f);
		}
		else
		{
			GetComponent<Animator>().Play("StormMovement", 0, 0f);
		}
		GetComponent<Animator>().speed = 0.3f;
	}

	private void ResetClouds()
	{
		if (!storm)
		{
			cloudPos = new List<int>
			{
				0,
				1,
				2,
				3,
				4
			};
			GetComponent<Animator>().speed = Random.Range(0.2f, 0.6f);
			cloudPos.Remove(lastUsed);
			lastUsed = cloudPos[Random.Range(0, cloudPos.Count)];
			base.transform.parent.localPosition = new Vector3(0f, lastUsed);
		}
	}
}
