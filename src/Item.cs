/*
 * Inventory item that plays sounds when it appears and disappears, and flies in from the scene
 * object it came from. On click it either toggles selection or, if its partner is selected,
 * combines with it. Items owns the selection and the shared flying sprite.
 */
using UnityEngine;
using DG.Tweening;

public class Item : MonoBehaviour {
    /// <summary>
    /// Items also uses this to delay the new-item effect until the flight ends.
    /// </summary>
    public const float AppearTime = 0.5f;

    [SerializeField]
    GameObject mixWith;

    [SerializeField]
    GameObject mixResult;

    [SerializeField]
    AudioClip enableSound;

    [SerializeField]
    AudioClip disableSound;

    [SerializeField]
    GameObject obtainedFrom;

    /// <summary>
    /// True whenever obtainedFrom is assigned.
    /// </summary>
    public bool IsObtained { get { return obtainedFrom; } }
    
    void OnEnable() {
        // No sound or animation plays for items switched on during loading or when returning from
        // the hints room.
        if (StateSaver.IsOnStartup || Singleton<HintsSystem>.Instance.BackFromHints)
            return;

        SoundManager.Play(enableSound);

        if (obtainedFrom) {
            // Children are laid out first so that transform.position below is already the item's
            // final slot.
            GetComponentInParent<Items>().OrderChildren();

            var flyingItem = Singleton<Items>.Instance.FlyingItem;
            flyingItem.transform.position = obtainedFrom.transform.position;
            flyingItem.GetComponent<SpriteRenderer>().sprite = obtainedFrom.GetComponent<SpriteRenderer>().sprite;
            flyingItem.transform.localScale = Vector3.one;
            flyingItem.SetActive(true);

            // Move and scale are joined to the first callback, so they run together over
            // AppearTime; the item's own sprite stays hidden until the flying copy shrinks onto
            // it.
            DOTween.Sequence()
                .AppendCallback(() => GetComponent<SpriteRenderer>().enabled = false)
                .Join(flyingItem.transform.DOMove(transform.position, AppearTime).SetEase(Ease.InQuad))
                .Join(flyingItem.transform.DOScale(Vector3.zero, AppearTime).SetEase(Ease.InQuint))
                .AppendCallback(() => {
                    flyingItem.SetActive(false);
                    GetComponent<SpriteRenderer>().enabled = true;
                });
        }
    }

    void OnDisable() {
        if (Singleton<HintButton>.Instance.GoingToHints)
            return;

        SoundManager.Play(disableSound);
    }

    void OnMouseDown() {
        if (Singleton<Items>.Instance.Selected == gameObject) {
            Singleton<Items>.Instance.SetSelected(null);
        } else if (mixWith != null && Singleton<Items>.Instance.Selected == mixWith) {
            gameObject.SetActive(false);
            mixWith.SetActive(false);
            mixResult.SetActive(true);
        } else {
            Singleton<Items>.Instance.SetSelected(gameObject);
        }
    }
}
