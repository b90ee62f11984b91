/*
 * Back control that sends the camera from the active room to its ReturnTo room, or asks
 * HintsSystem to return when the hints room is active. Its sprite and collider follow the flag set
 * by SetEnabled, but both are hidden while the camera is teleporting.
 */
using UnityEngine;

public class BackButton : Singleton<BackButton>
{
	[SerializeField]
	private SpriteRenderer _spriteRenderer;
	[SerializeField]
	private Collider2D _collider;
	[SerializeField]
	private Room hintsRoom;

	private bool selfEnabled;
	
	// Update is called once per frame
	void Update ()
	{
		// A teleport is read as movement being disabled while the hourglass is shown.
		bool isTeleporting = !Singleton<CameraManager>.Instance.IsMovementEnabled && Singleton<CameraManager>.Instance.IsShowHourglass;
		bool isEnabled = selfEnabled && !isTeleporting;
		_spriteRenderer.enabled = isEnabled;
		_collider.enabled = isEnabled;
	}

	private void OnMouseDown()
	{
		var activeRoom = Singleton<CameraManager>.Instance.ActiveRoom;
		if (activeRoom == hintsRoom)
		{
			Singleton<HintsSystem>.Instance.Return();
		}
		else if (activeRoom && activeRoom.ReturnTo)
		{
			// Rooms marked Instant are left without the animated camera move.
			if (activeRoom.Instant)
				Singleton<CameraManager>.Instance.MoveToRoomImmediately(activeRoom.ReturnTo);
			else
				Singleton<CameraManager>.Instance.MoveToRoom(activeRoom.ReturnTo);
			StateSaver.ForceSave();
		}
	}

	public void SetEnabled(bool isEnabled)
	{
		selfEnabled = isEnabled;
	}
}
