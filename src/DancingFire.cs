/*
 * Makes a light flicker like fire by setting a random intensity between the minimum and maximum.
 * It then waits a random time of up to _maxTimeToChangeLight before the next change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DancingFire : MonoBehaviour
{
	[SerializeField]
	private float _maxTimeToChangeLight = 0.5f;
	[SerializeField]
	private float _minLightIntensity = 0.8f;
	[SerializeField]
	private float _maxLightIntensity = 1.5f;

	[SerializeField]
	private Light _light;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(ChangeLightRoutine());
	}

	// Update is called once per frame
	void Update () 
	{
		
	}

	void OnDisable()
	{
		// When disabled, the light is left at its minimum intensity rather than wherever the
		// flicker stopped.
		_light.intensity = _minLightIntensity;
	}

	IEnumerator ChangeLightRoutine()
	{
		while (true)
		{
			_light.intensity = Random.Range(_minLightIntensity, _maxLightIntensity);

			yield return new WaitForSeconds(Random.Range(0, _maxTimeToChangeLight));
		}
	}
}
