/*
 * Ending sequence that fades out the old music and fades in the new, fades the text to opaque
 * white, and slides the score board to local y 10. It then calls ScoreBoard.Go. When
 * _scoreBoardFinishInsurance is active, every step has zero duration. Otherwise the steps take 3s,
 * 1s, a 2s pause, 0.5s and 1s, for 7.5s in all.
 */
using DG.Tweening;
using UnityEngine;

public class End : MonoBehaviour
{
	[SerializeField] 
	private AudioSource[] musics;
	[SerializeField]
	private AudioSource[] musicsToEnables;

	[SerializeField] 
	private ScoreBoard scoreBoard;
	[SerializeField] 
	private GameObject _scoreBoardFinishInsurance;

	void Start()
	{
		var shouldWait = !_scoreBoardFinishInsurance.activeInHierarchy;
		// Returning to the menu is switched off as soon as the ending starts.
		ReturnToMenu.Instance.SetEnabled(false);
		foreach (var music in musics)
		{
			music.DOFade(0f, shouldWait ? 3f : 0f);
		}

		foreach (var music in musicsToEnables)
		{
			music.DOFade(1f, shouldWait ? 3f : 0f);
		}

		var txt = GetComponent<TextMesh>();

		DOTween.Sequence()
			.AppendInterval(shouldWait ? 3f : 0f)
			.Append(DOTween.To(
				() => txt.color, 
				color => txt.color = color, 
				new Color(1, 1, 1, 1), 
				shouldWait ? 1f : 0f))
			.AppendInterval(shouldWait ? 2f : 0f)
			.Append(scoreBoard.transform.DOLocalMoveY(10f, shouldWait ? .5f : 0))
			.AppendInterval(shouldWait ? 1 : 0)
			.AppendCallback(() =>
			{
				scoreBoard.Go();
			});
	}
}
