/*
 * Moves the camera rig between rooms, either with a DOTween glide or instantly, and activates the
 * Room it arrives at while deactivating the one it left. Other code can lock movement, and a
 * locked rig ignores both move calls. An hourglass flag rides along with the lock for other
 * objects to read. Position, lock state and active room name are written to PlayerPrefs whenever
 * StateSaver raises PerformStateSave, and Start reads them back.
 */
using DG.Tweening;
using UnityEngine;

public class CameraManager : Singleton<CameraManager> {
    [SerializeField]
    float MoveSpeed;
    bool canMove = true;
    bool _isShowHourglass;
    static readonly Vector3 PixelPerfectDelta = new Vector3(-0.1f, 0.1f, 0);

    public void MoveToRoom(Transform room) {
        if (!canMove)
            return;

        // Stops any tween still running on the rig without completing it, so that tween's
        // OnComplete is not called.
        transform.DOKill(false);
        // Duration is distance over speed, e.g. 144 units at a MoveSpeed of 72 takes 2 seconds.
        var time = (Vector3.Distance(transform.position + PixelPerfectDelta, room.transform.position) / MoveSpeed);

        // The rig stays locked for the whole glide, without the hourglass, so further move
        // requests and the hint button are ignored until OnComplete unlocks it.
        DisableMovement(false);
        // Unlocking comes before SetRoom and ForceSave, so both run with movement already enabled.
        transform.DOMove(room.transform.position + PixelPerfectDelta, time, false).OnComplete(() => {
            EnableMovement();
            SetRoom(room);
            StateSaver.ForceSave();
        });
    }

    /// <summary>
    /// Jumps straight to the room with no lock and no tween, but is still refused while movement is
    /// locked.
    /// </summary>
    public void MoveToRoomImmediately(Transform room) {
        if (!canMove)
            return;

        transform.DOKill(false);
        transform.position = room.position + PixelPerfectDelta;

        SetRoom(room);
        StateSaver.ForceSave();
    }

    /// <summary>
    /// Activation only changes when the Room component differs, so re-entering the current room
    /// does not run Activate again; a transform without a Room leaves no room active.
    /// </summary>
    void SetRoom(Transform room) {
        activeRoomTransform = room;
        var newRoom = room.GetComponent<Room>();

        if (newRoom != activeRoom) {
            if (activeRoom) {
                activeRoom.Disactivate();
            }
            if (newRoom) {
                newRoom.Activate();
            }
        }

        activeRoom = newRoom;
    }

    /// <summary>
    /// The hourglass flag only matters while locked, and EnableMovement always clears it.
    /// </summary>
    public void DisableMovement(bool isShowingHourglass) {
        _isShowHourglass = isShowingHourglass;
        canMove = false;
    }

    public void EnableMovement() {
        canMove = true;
        _isShowHourglass = false;
    }

    public bool IsMovementEnabled { get { return canMove; } }
    public bool IsShowHourglass { get { return _isShowHourglass; } }
    public Room ActiveRoom { get { return activeRoom; } }

    /// <summary>
    /// Falls back to "Start" before any room has been entered, which is the same name
    /// PerformStateSave writes in that case.
    /// </summary>
    public string CurrentRoomName {
        get {
            if (activeRoomTransform) {
                return activeRoomTransform.gameObject.name;
            }
            return "Start";
        }
    }

    void Start() {
        // In case we are on tablet
        var cam = GetComponentInChildren<Camera>();
        // Half-height is raised to at least 72 divided by aspect, so at least 144 units of width
        // stay visible; at aspect 1.33 that is 54, while wider screens keep the scene's own size.
        var height = 72f / cam.aspect;
        cam.orthographicSize = Mathf.Max(height, cam.orthographicSize);

        // Saved values are only used when PerformStateSave has written the flag as 1; otherwise
        // the rig keeps its scene position and no room is activated here.
        var camNotSaved = PlayerPrefs.GetInt("SaveSate-Camera", 0) != 1;
        if (!camNotSaved) {
            transform.position = new Vector3(PlayerPrefs.GetFloat("SaveSate-Camera-X"), PlayerPrefs.GetFloat("SaveSate-Camera-Y"), PlayerPrefs.GetFloat("SaveSate-Camera-Z"));
            canMove = PlayerPrefs.GetInt("SaveSate-Camera-CanMove") == 1;

            // The room is looked up by object name, and a name that matches nothing leaves
            // activeRoom null.
            var savedActiveRoom = GameObject.Find(PlayerPrefs.GetString("SaveSate-Camera-Room", "None"));
            if (savedActiveRoom) {
                activeRoomTransform = savedActiveRoom.transform;
                activeRoom = savedActiveRoom.GetComponent<Room>();
            }

            // Restoring activates the room directly instead of through SetRoom, since there is no
            // previous room to deactivate.
            if (activeRoom) {
                activeRoom.Activate();
            }
        }

        // Paired with the unsubscribe in OnDestroy, so a destroyed rig is not asked to save.
        StateSaver.PerformStateSave += PerformStateSave;
    }

    void OnDestroy() {
        StateSaver.PerformStateSave -= PerformStateSave;
    }

    void PerformStateSave() {
        PlayerPrefs.SetInt("SaveSate-Camera", 1);
        PlayerPrefs.SetFloat("SaveSate-Camera-X", transform.position.x);
        PlayerPrefs.SetFloat("SaveSate-Camera-Y", transform.position.y);
        PlayerPrefs.SetFloat("SaveSate-Camera-Z", transform.position.z);
        PlayerPrefs.SetInt("SaveSate-Camera-CanMove", canMove ? 1 : 0);
        PlayerPrefs.SetString("SaveSate-Camera-Room", activeRoomTransform ? activeRoomTransform.gameObject.name : "Start");
    }

    Transform activeRoomTransform;
    Room activeRoom;
}
