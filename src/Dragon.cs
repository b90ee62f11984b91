/*
 * Slides the object to local x -100 over 15 seconds with snapping, then deactivates it.
 */
using DG.Tweening;
using UnityEngine;

public class Dragon : MonoBehaviour
{
	void Start()
	{
		transform.DOLocalMoveX(-100f, 15f, true).OnComplete(() =>
		{
			gameObject.SetActive(false);
		});
	}

	void Update()
	{
	}
}
