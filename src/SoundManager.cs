/*
 * Global one-shot sound player: the last instance to wake owns its own AudioSource, and Play does
 * nothing when no instance exists.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    static SoundManager instance;
    AudioSource audioSource;

    void Awake() {
        instance = this;
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    public static void Play(AudioClip sound) {
        if (instance)
            instance.audioSource.PlayOneShot(sound);
    }
}
