/*
 * Builds a DOTween sequence that marks coin sprites and keeps a running score from the hint
 * system's counts. It first awards points for every coin found, then deducts for every coin spent.
 * The callbacks share the captured count and score locals, so yellow coins fill upward and red
 * coins overwrite them from the top back down. When the insurance object is already active, the
 * same steps run with zero intervals and no sounds.
 */
using DG.Tweening;
using UnityEngine;

public class ScoreBoard : MonoBehaviour
{
    [SerializeField]
    private int _scoreForCoinFound = 5;
    
    [SerializeField]
    private int _scoreDecreaseForCoinUsed = 3;
    
    [SerializeField] 
    private SpriteRenderer[] coins;

    [SerializeField] 
    private Sprite CoinYellow;

    [SerializeField] 
    private Sprite CoinRed;

    [SerializeField]
    private AudioClip yellowCoinSound;
    
    [SerializeField]
    private AudioClip redCoinSound;

    [SerializeField] 
    private TextMesh scoreTxt;

    [SerializeField] 
    private GameObject _scoreBoardFinishInsurance;
    
    public void Go()
    {
        var isAnimate = !_scoreBoardFinishInsurance.activeInHierarchy;
        var seq = DOTween.Sequence();
        var count = 0;
        int score = 0;
        // Example with 4 found, 1 still available and the default values of 5 and 3: the score
        // climbs to 20, then coins 3, 2 and 1 turn red and it ends at 11.
        var maxScore = HintsSystem.Instance.TotalCoinsInGame * _scoreForCoinFound;
        for (var i = 0; i < HintsSystem.Instance.CoinsFound; i++)
        {
            seq.AppendCallback(() =>
            {
                coins[count++].sprite = CoinYellow;
                score += _scoreForCoinFound;
                scoreTxt.text = "Score: " + score + "/" + maxScore;
                if (isAnimate)
                {
                    SoundManager.Play(yellowCoinSound);
                }
            }).AppendInterval(isAnimate ? 0.25f : 0f);
        }

        seq.AppendInterval(isAnimate ? 0.5f : 0f);
        for (var i = 0; i < HintsSystem.Instance.CoinsFound - HintsSystem.Instance.AvailableCoins; i++)
        {
            seq.AppendCallback(() =>
            {
                coins[--count].sprite = CoinRed;
                score -= _scoreDecreaseForCoinUsed;
                scoreTxt.text = "Score: " + score + "/" + maxScore;
                if (isAnimate)
                {
                    SoundManager.Play(redCoinSound);
                }
            }).AppendInterval(isAnimate ? 0.25f : 0f);
        }

        seq.AppendCallback(() =>
        {
            ReturnToMenu.Instance.SetEnabled(true);
        });
        // This is set at once, not at the end of the sequence, so any later call to Go skips the
        // animation.
        _scoreBoardFinishInsurance.SetActive(true);
    }
}
