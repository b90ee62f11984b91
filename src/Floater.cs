/*
 * Bobs the object down by _height and back up, each leg taking _duration seconds, looping forever.
 */
using DG.Tweening;
using UnityEngine;

public class Floater : MonoBehaviour
{
	[SerializeField]
	private float _height = 5f;
	[SerializeField]
	private float _duration = 2.5f;
	
	void Start() 
	{
		transform.DOLocalMoveY(transform.localPosition.y - _height, _duration).SetLoops(-1, LoopType.Yoyo);
	}
}
