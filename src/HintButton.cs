/*
 * Button that takes the player into the hints room and stays hidden until HintsSystem.Return shows
 * it again. It also hides while the camera shows the hourglass.
 */
using UnityEngine;
using DG.Tweening;

public class HintButton : Singleton<HintButton> {
    [SerializeField]
    Transform hintsRoom;

    public bool GoingToHints { get; set; }

    BoxCollider2D boxCollider;
    SpriteRenderer spriteRenderer;
    

    void Start () {
        boxCollider = GetComponent<BoxCollider2D>();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Scales up to 1.6 over 0.1 s and, with two yoyo loops, back down again.
    /// </summary>
    public void Punch() {
        transform.DOScale(1.6f, 0.1f).SetLoops(2, LoopType.Yoyo);
    }

    void OnMouseDown() {
        if (Singleton<CameraManager>.Instance.IsMovementEnabled) {
            // Stores the current room name so that HintsSystem.Return can find the room again with
            // GameObject.Find.
            Singleton<HintsSystem>.Instance.ReturnTo = Singleton<CameraManager>.Instance.CurrentRoomName;
            Singleton<CameraManager>.Instance.MoveToRoomImmediately(hintsRoom);
            gameObject.SetActive(false);

            // GoingToHints is true only while Items is being disabled, so each Item's OnDisable
            // skips its removal sound.
            GoingToHints = true;
            Singleton<Items>.Instance.gameObject.SetActive(false);
            GoingToHints = false;

            StateSaver.ForceSave();
            Analytics.SendEvent("Game:OpenHints");

            if (HintsSystem.ShouldShowBanner) {
                Ads.ShowBannerHintsRoom();
            }
        }
    }

    /// <summary>
    /// Sprite and collider are switched off together while the hourglass shows, so the hidden
    /// button cannot be clicked.
    /// </summary>
    void Update() {
        var hourglassIsActive = !Singleton<CameraManager>.Instance.IsMovementEnabled && Singleton<CameraManager>.Instance.IsShowHourglass;
        spriteRenderer.enabled = !hourglassIsActive;
        boxCollider.enabled = !hourglassIsActive;
    }
}
