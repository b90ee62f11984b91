/*
 * A click logs a Facebook event under the active scene's name and opens a Facebook page through
 * Application.OpenURL.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FollowOnFacebook : MonoBehaviour 
{
	void OnMouseDown()
	{
	    Analytics.SendEvent(SceneManager.GetActiveScene().name + ":Facebook");
		Application.OpenURL("https://www.facebook.com/RalnotecLab");
	}
}
