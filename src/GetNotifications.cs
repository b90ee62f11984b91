/*
 * Offers push-notification sign-up on mobile and removes itself elsewhere. A click logs analytics
 * tagged with the scene name, asks OneSignal for permission, logs the answer and plays an optional
 * sound.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GetNotifications : MonoBehaviour {
    public AudioClip Sound;

    void Start() {
        if (!Application.isMobilePlatform) {
            Destroy(gameObject);
        }
    }

    void OnMouseDown() {
        Analytics.SendEvent(SceneManager.GetActiveScene().name + ":GetNotifications:Clicked");

        OneSignal.PromptForPushNotificationsWithUserResponse((accepted) => {
            if (accepted) {
                Analytics.SendEvent(SceneManager.GetActiveScene().name + ":GetNotifications:Accepted");
            } else {
                Analytics.SendEvent(SceneManager.GetActiveScene().name + ":GetNotifications:NotAccepted");
            }
        });

        if (Sound) {
            SoundManager.Play(Sound);
        }
    }
}
