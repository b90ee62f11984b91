/*
 * Singleton that, airTime seconds after being enabled, sends the camera back to returnTo and
 * disables itself, unless the underwater heart object is active.
 */
using System.Collections;
using UnityEngine;

public class NoAir : Singleton<NoAir>
{
    [SerializeField] 
    private GameObject underWaterHeart;

    [SerializeField] 
    private float airTime;

    [SerializeField] 
    private Transform returnTo;

    [SerializeField] 
    private AudioClip _outOfWaterSound;
    
    void OnEnable()
    {
        // Stopping first means each enable restarts the countdown; if the heart is active when the
        // countdown ends, nothing checks again until the next enable.
        StopAllCoroutines();
        StartCoroutine(CheckAir());
    }

    private IEnumerator CheckAir()
    {
        yield return new WaitForSeconds(airTime);
        if (!underWaterHeart.activeSelf)
        {
            SoundManager.Play(_outOfWaterSound);
            CameraManager.Instance.MoveToRoom(returnTo);
            this.gameObject.SetActive(false);
        }
    }
}
