/*
 * A click logs a Twitter event under the active scene's name and opens a Twitter profile through
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FollowOnTwitterButton : MonoBehaviour 
{
	void OnMouseDown()
	{
	    Analytics.SendEvent(SceneManager.GetActiveScene().name + ":Twitter");
		Application.OpenURL("https://twitter.com/RalnotecLab");
	}
}
