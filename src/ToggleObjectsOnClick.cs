using UnityEngine;

/// <summary>
/// A click flips the active state of each of the given objects.
/// </summary>
public class ToggleObjectsOnClick : MonoBehaviour
{
	[SerializeField]
	private GameObject[] toToggle;

	private void OnMouseDown()
	{
		foreach (var toggled in toToggle)
			toggled.SetActive(!toggled.activeSelf);
	}
}
