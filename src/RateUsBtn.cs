/*
 * On click, logs a RateUs event prefixed with the active scene name, then opens the app's store
 * page.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RateUsBtn : MonoBehaviour
{
    void OnMouseDown()
    {
        Analytics.SendEvent(SceneManager.GetActiveScene().name + ":RateUs");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.selvelio.escapelala");
    }
}
