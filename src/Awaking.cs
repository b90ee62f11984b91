/*
 * Plays an opening animation that closes two transforms by scaling their Y to zero over 1s, then
 * enables the listed colliders so the scene takes clicks only afterwards. On the first run,
 * tracked by a PlayerPrefs flag, the close is preceded by a 0.5s wait, a scale to 0.8, a wait, a
 * scale back to 1 and another wait. In the editor the animation is skipped and the colliders are
 * enabled at once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Awaking : MonoBehaviour
{
	[SerializeField]
	private Transform top;
	[SerializeField]
	private Transform bottom;
	[SerializeField]
	private BoxCollider2D[] toEnable;

	private void Start()
	{
		if (Application.isEditor)
		{
			foreach (var col in toEnable) col.enabled = true;
		}
		else
		{
			top.transform.localScale = Vector3.one;
			bottom.transform.localScale = Vector3.one;
			
			var seq = DOTween.Sequence();
			if (PlayerPrefs.GetInt("SaveSate-Awaking-FirstTime", 1) == 1)
				seq.AppendInterval(0.5f).Append(Scale(0.8f, 0.5f)).AppendInterval(0.5f).Append(Scale(1f, 0.5f)).AppendInterval(0.5f);
			seq.Append(Scale(0f, 1f)).OnComplete(() =>
			{
				PlayerPrefs.SetInt("SaveSate-Awaking-FirstTime", 0);
				foreach (var col in toEnable) col.enabled = true;
			});
		}
	}

	private Sequence Scale(float value, float duration)
	{
		return DOTween.Sequence().Append(top.DOScaleY(value, duration)).Join(bottom.DOScaleY(value, duration));
	}
}
