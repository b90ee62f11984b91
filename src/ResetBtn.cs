/*
 * Two-click reset button, shown only when saved state exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ResetBtn : MonoBehaviour
{
    private bool waitingForSecondClick = false;
    void Start()
    {
        if (!StateSaver.StateAvailable)
        {
            gameObject.SetActive(false);
        }
    }

    void OnMouseDown()
    {
        if (waitingForSecondClick)
        {
            // The second click wipes the save, keeping only the values that StateSaver.Reset
            // restores, and reloads the menu scene.
            StateSaver.Reset();
            Analytics.SendEvent("Menu:Reset:SecondClick");
            SceneManager.LoadScene("Menu");
        }
        else
        {
            waitingForSecondClick = true;
            GetComponent<TextMesh>().text = "Reset? Are you sure?";
            // The collider grows to cover the longer confirmation text.
            GetComponent<BoxCollider2D>().size = new Vector2(130, 9);
            Analytics.SendEvent("Menu:Reset:FirstClick");
        }
    }
    
    
}
