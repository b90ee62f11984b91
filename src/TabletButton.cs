/*
 * Each click swaps the active states of the first two children of every listed toggle.
 */
using UnityEngine;

public class TabletButton : MonoBehaviour
{
    [SerializeField]
    private Transform[] toggles;

    [SerializeField]
    private AudioClip _clickSound;
    
    private void OnMouseDown()
    {
        foreach (var toggle in toggles)
        {
            // The click sound plays once per toggle, so several toggles play it several times on
            // one click.
            SoundManager.Play(_clickSound);
            // Each toggle needs at least two children.
            toggle.transform.GetChild(0).gameObject.SetActive(!toggle.transform.GetChild(0).gameObject.activeSelf);
            toggle.transform.GetChild(1).gameObject.SetActive(!toggle.transform.GetChild(1).gameObject.activeSelf);
        }
    }
}
