/*
 * Clicking loads the "Love" scene, and since LoadScene takes effect later, the event still carries
 * the current scene's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoToLoveScene : MonoBehaviour {
    void OnMouseDown() {
        SceneManager.LoadScene("Love");
        Analytics.SendEvent(SceneManager.GetActiveScene().name + ":GoToLoveScene");
    }
}
