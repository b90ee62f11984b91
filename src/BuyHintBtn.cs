/*
 * Hint purchase button. A click reveals a hint through HintsSystem when coins remain and flashes
 * the pressed sprite for 0.25s. While no coins are left, Update keeps the pressed sprite showing.
 * The onAnim flag stops Update from overwriting the flash and blocks further clicks until the
 * flash ends.
 */
using DG.Tweening;
using UnityEngine;

public class BuyHintBtn : MonoBehaviour
{
	private SpriteRenderer spriteRenderer;
	private bool onAnim = false;
	[SerializeField]
	private Sprite upSprite, downSprite;

	[SerializeField]
	private AudioClip hintBuySound;

	// Use this for initialization
	void Start ()
	{
		spriteRenderer = GetComponent<SpriteRenderer>();
	}

	void OnMouseDown() 
	{
		if (HintsSystem.Instance.AvailableCoins > 0 && !onAnim)
		{
			HintsSystem.Instance.RevealHint();
			SoundManager.Play(hintBuySound);
			DOTween.Sequence()
				.AppendCallback(() =>
				{
					spriteRenderer.sprite = downSprite;
					onAnim = true;
				})
				.AppendInterval(0.25f)
				.AppendCallback(() =>
				{
					spriteRenderer.sprite = upSprite;
					onAnim = false;
				});
		}
	}

	void Update()
	{
		if (HintsSystem.Instance.AvailableCoins <= 0)
		{
			spriteRenderer.sprite = downSprite;
		} 
		else if (!onAnim)
		{
			spriteRenderer.sprite = upSprite;
		}
	}
}
