/*
 * Quits the application on a click or on Escape, sending a Menu:Exit analytics event first.
 */
using UnityEngine;

public class ExitBtn : MonoBehaviour
{
    void OnMouseDown()
    {
        Analytics.SendEvent("Menu:Exit");
        Application.Quit();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Analytics.SendEvent("Menu:Exit");
            Application.Quit();
        }
    }
}
