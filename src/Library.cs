/*
 * Watches a set of target book objects and, once they all share the same active state, runs a
 * one-time finishing sequence. Update polls the books each frame and starts the Done coroutine,
 * guarded by a flag so it starts only once. Done locks the camera, swaps the in and out book
 * visuals after a short pause, then restores movement and switches whole groups of objects on or
 * off.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Library : MonoBehaviour
{
    [SerializeField] private GameObject[] targetBooks;
    [SerializeField] private GameObject[] inBooks;
    [SerializeField] private GameObject[] outBooks;
    [SerializeField] private GameObject[] toDisable;
    [SerializeField] private GameObject[] toEnable;
    [SerializeField] private AudioClip _bookInSound;
    [SerializeField] private AudioClip _riddleSolvedSound;
    [SerializeField] private AudioClip _libraryDownSound;
    
    bool done = false;
    bool _doneRoutineHappenedOneTime = false;
    
    void Update()
    {
        if (done)
        {
            return;
        }
        // Index 0 sets the reference state, so the array must not be empty; the check passes when
        // every book is shown or when every book is hidden.
        var allAreActiveState = targetBooks[0].activeSelf;
        foreach (var targetBook in targetBooks)
        {
            if (targetBook.activeSelf != allAreActiveState)
            {
                return;
            }
        }

        if (!_doneRoutineHappenedOneTime)
        {
            StartCoroutine(Done());
            _doneRoutineHappenedOneTime = true;
        }
    }

    private IEnumerator Done()
    {
        SoundManager.Play(_riddleSolvedSound);

        // Removes the ToggleObjectsOnClick component from each direct child before the rest of the
        // sequence runs.
        for (var i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).GetComponent<ToggleObjectsOnClick>());
        }

        // Movement stays disabled across both 0.75 s waits, about 1.5 s in total, and is
        // re-enabled just before the final groups are switched.
        CameraManager.Instance.DisableMovement(true);

        yield return new WaitForSeconds(0.75f);

        SoundManager.Play(_bookInSound);

        foreach (var inBook in inBooks)
        {
            inBook.SetActive(true);
        }
        foreach (var outBook in outBooks)
        {
            outBook.SetActive(false);
        }

        yield return new WaitForSeconds(0.75f);
        
        CameraManager.Instance.EnableMovement();
        SoundManager.Play(_libraryDownSound);
        foreach (var disabled in toDisable)
        {
            disabled.gameObject.SetActive(false);
        }
        foreach (var enabled in toEnable)
        {
            enabled.gameObject.SetActive(true);
        }

        Analytics.SendEvent("Game:LibraryMiniGame:Finished");
    }
}
