/*
 * Holds a room's back target and music settings, and flips the menu and back buttons when the room
 * becomes active or inactive.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class Room : MonoBehaviour
{
    [Serializable]
    private class MusicSet
    {
        public AudioSource music;
        public float volume;
    }
        
    public Transform ReturnTo;
    public bool Instant;
    [SerializeField]
    private MusicSet[] musics;

    [SerializeField]
    private bool _isCogButtonHidden = false;

    public void Activate()
    {
        // The two buttons always get opposite states, and Disactivate swaps them back; for
        // example, a hidden cog shows the back button here.
        ReturnToMenu.Instance.SetEnabled(!_isCogButtonHidden);
        BackButton.Instance.SetEnabled(_isCogButtonHidden);
        foreach (var comp in musics)
        {
            // DOComplete jumps any running tween on the source to its end before the new 1 s fade
            // to the set volume starts.
            comp.music.DOComplete();
            comp.music.DOFade(comp.volume, 1f);
        }
    }

    public void Disactivate()
    {
        ReturnToMenu.Instance.SetEnabled(_isCogButtonHidden);
        BackButton.Instance.SetEnabled(!_isCogButtonHidden);
    }
}
