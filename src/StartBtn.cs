/*
 * Pulsing menu button that reads Continue when a save exists. On click it fades to black while
 * fading out the music, then loads the game scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartBtn : MonoBehaviour
{
    [SerializeField] SpriteRenderer black;
    [SerializeField] AudioSource music;
    
    void Start()
    {
        transform.DOScale(1.1f, .5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.OutQuad);
        if (StateSaver.StateAvailable)
        {
            GetComponent<TextMesh>().text = "Continue";
        }
    }

    void OnMouseDown()
    {
        if (StateSaver.StateAvailable)
        {
            Analytics.SendEvent("Menu:Continue");
        }
        else
        {
            Analytics.SendEvent("Menu:Start");
        }
        // Join runs both 0.5 s fades together, so the scene loads after 0.5 s rather than 1 s.
        DOTween.Sequence().Join(black.DOFade(1, .5f)).Join(music.DOFade(0, .5f)).AppendCallback(() => {SceneManager.LoadScene("Game");} );
    }
}
