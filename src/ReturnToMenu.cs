/*
 * Singleton menu button that hides itself while the camera is locked with the hourglass showing,
 * or while a room has disabled it. When the button is visible, Escape steps back to the active
 * room's ReturnTo target, or loads the menu scene when there is none.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReturnToMenu : Singleton<ReturnToMenu>
{
    [SerializeField] 
    private SpriteRenderer _spriteRenderer;
    [SerializeField]
    private Collider2D _collider;
    
    void OnMouseDown()
    {
        GoToMenu();
    }

    void Update()
    {
        // Both conditions must hold to hide the button; locked movement alone still leaves it
        // visible.
        var hourglassExist = !CameraManager.Instance.IsMovementEnabled &&
            CameraManager.Instance.IsShowHourglass;
        var visiblity = selfEnabled && !hourglassExist;
        _spriteRenderer.enabled = visiblity;
        _collider.enabled = visiblity;
        
        if (visiblity && Input.GetKeyDown(KeyCode.Escape))
        {
            var room = CameraManager.Instance.ActiveRoom;
            if (room && room.ReturnTo)
            {
                // The room's Instant flag decides between a jump and an animated move.
                if (room.Instant)
                {
                    CameraManager.Instance.MoveToRoomImmediately(room.ReturnTo);
                }
                else
                {
                    CameraManager.Instance.MoveToRoom(room.ReturnTo);
                }
            }
            else
            {
                GoToMenu();
            }
        }
    }

    public void SetEnabled(bool isEnabled)
    {
        selfEnabled = isEnabled;
    }

    private static void GoToMenu()
    {
        // ForceSave only raises the save flag; the actual write happens in StateSaver.LateUpdate.
        StateSaver.ForceSave();
        SceneManager.LoadScene("Menu");
        Analytics.SendEvent("Game:BackToMenu");
    }
    
    private bool selfEnabled = true;
}
