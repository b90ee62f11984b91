/*
 * Moves the camera to a target room when clicked with the matching item selected. It also switches
 * groups of objects on or off, optionally plays a sound and sends an analytics event, then
 * requests a save.
 */
using UnityEngine;

public class MoveToRoomOnClick : MonoBehaviour
{
    [SerializeField] private Transform targetRoom;

    [SerializeField] private bool instant;

    [SerializeField] private GameObject withItem;

    [SerializeField] private GameObject[] toDisable;
    
    [SerializeField] private GameObject[] toEnable;
    
    [SerializeField]
    private AudioClip sound;

    [SerializeField]
    private bool sendEvent;
    
    private void OnMouseDown()
    {
        // Any selection other than withItem makes the click do nothing.
        if (Items.Instance.Selected == withItem)
        {
            if (instant)
            {
                // The instant flag picks between a jump and an animated move to the same room.
                CameraManager.Instance.MoveToRoomImmediately(targetRoom);
            }
            else
            {
                CameraManager.Instance.MoveToRoom(targetRoom);
            }

            foreach (var disabled in toDisable)
            {
                disabled.gameObject.SetActive(false);
            }

            foreach (var enabled in toEnable)
            {
                enabled.gameObject.SetActive(true);
            }

            if (sound != null)
            {
                SoundManager.Play(sound);
            }

            if (sendEvent)
                SendEvent();
            // ForceSave only raises a flag; StateSaver writes the save later, once movement is
            // enabled.
            StateSaver.ForceSave();
        }
    }

    private void SendEvent()
    {
        var analyticsName = Analytics.GetAnalyticsName(gameObject);
        if (withItem)
        {
            // Appends the item name, so events take the form Game:Click:<name>-with-<item>;
            // without an item only the name is sent.
            analyticsName = analyticsName + "-with-" + withItem.name;
        }
        
        Analytics.SendEvent("Game:Click:" + analyticsName);
    }
}
