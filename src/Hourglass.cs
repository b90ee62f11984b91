/*
 * Shows its sprite only while the camera is locked with the hourglass flag set, which is exactly
 * when HintButton is hidden.
 */
using UnityEngine;

public class Hourglass : MonoBehaviour {
    SpriteRenderer _spriteRenderer;

    void Awake() {
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    void Start () {
	}

    void Update() {
        _spriteRenderer.enabled = !Singleton<CameraManager>.Instance.IsMovementEnabled && Singleton<CameraManager>.Instance.IsShowHourglass;
    }
}
