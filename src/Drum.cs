/*
 * Drum that plays its sound on click, pulses its scale up to 1.2 and tints toward yellow, each
 * effect going there and back once.
 */
using UnityEngine;
using DG.Tweening;

public class Drum : MonoBehaviour
{
	[SerializeField]
	private AudioClip _drumSound;

	private SpriteRenderer _spriteRenderer;
	private Color _originalColor;

	void Awake()
	{
		_spriteRenderer = GetComponent<SpriteRenderer>();
		_originalColor = _spriteRenderer.color;
	}

	private void OnMouseDown()
	{
		SoundManager.Play(_drumSound);
		// Killing running tweens and restoring color and scale first makes rapid clicks restart
		// the pulse from rest instead of stacking.
		transform.DOKill();
		_spriteRenderer.DOKill();
		_spriteRenderer.color = _originalColor;

		transform.localScale = Vector3.one;
		transform.DOScale(1.2f, 0.1f).SetLoops(2, LoopType.Yoyo);

		_spriteRenderer.DOColor(Color.yellow, 0.05f).SetLoops(2, LoopType.Yoyo);
	}
}
