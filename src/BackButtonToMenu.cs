/*
 * Clicking the attached collider loads the scene named Menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackButtonToMenu : MonoBehaviour
{
	private void OnMouseDown()
	{
		SceneManager.LoadScene("Menu");
	}
}
