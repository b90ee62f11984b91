/*
 * Shakes the object's scale forever, with a random pause of 3 to 7 seconds by default between
 * shakes.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class Chest : MonoBehaviour
{
	[SerializeField]
	private float _shakeDuration = 1f;
	[SerializeField]
	private float _shakeStrength = 0.05f;
	[SerializeField]
	private int _shakeVibrato = 10;
	[SerializeField]
	private Ease _ease = Ease.OutQuad;
	[SerializeField]
	private float _delayDurationMin = 3f;
	[SerializeField]
	private float _delayDurationMax = 7f;
	
	void Start() 
	{
		StartCoroutine(ShakeRoutine());
	}

	IEnumerator ShakeRoutine()
	{
		while (true)
		{
			transform.DOShakeScale(_shakeDuration, _shakeStrength, _shakeVibrato, 90, true)
				.SetEase(_ease);
			// The pause is counted from the start of each shake, because the shake tween is not
			// awaited.
			yield return new WaitForSeconds(Random.Range(_delayDurationMin, _delayDurationMax));
		}
	}
}
