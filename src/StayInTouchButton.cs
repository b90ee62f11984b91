/*
 * On click, logs a StayInTouch event prefixed with the scene name and opens an external web page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StayInTouchButton : MonoBehaviour
{
    void OnMouseDown()
    {
        Analytics.SendEvent(SceneManager.GetActiveScene().name + ":StayInTouch");
        Application.OpenURL("https://selvelio.com/games");

    }
}
