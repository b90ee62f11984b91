/*
 * Moves a cloud across the sky in endless passes. Each pass starts at x -100 or 100, chosen at
 * random, and ends on the other side at a random height.
 */
using System;
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Cloud : MonoBehaviour
{
	IEnumerator Start()
	{
		while (true)
		{
			// Both bounds are ints, so this waits 0, 1 or 2 whole seconds. The same applies below:
			// heights come out as 25 to 44 and durations as 25 to 34 seconds.
			yield return new WaitForSeconds(UnityEngine.Random.Range(0, 3));
			if (UnityEngine.Random.value < 0.5f)
			{
				transform.localPosition = new Vector3(-100, UnityEngine.Random.Range(25, 45), 0);
				yield return transform.DOLocalMoveX(100, UnityEngine.Random.Range(25, 35), true).WaitForCompletion();
			}
			else
			{
				transform.localPosition = new Vector3(100, UnityEngine.Random.Range(25, 45), 0);
				yield return transform.DOLocalMoveX(-100, UnityEngine.Random.Range(25, 35), true).WaitForCompletion();
			}
		}
	}
}
