/*
 * Animated coin reward. ShowAt spawns the CoinPrize prefab from Resources at a transform's
 * position and parents it to the camera. The Start coroutine emits sparkles, raises the coin 5
 * units in 0.5s and plays one frame-animation loop. It then flies the coin to the hint button in
 * 0.5s, punches that button, credits the coin through HintsSystem.CoinCollected and destroys the
 * coin.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class CoinPrize : MonoBehaviour
{
    [SerializeField]
    private FramesAnimator framesAnimator;
    [SerializeField]
    private GameObject SparklePrefab;

    public static void ShowAt(Transform t)
    {
        var res = Resources.Load<GameObject>("CoinPrize");
        var go = Instantiate(res, t.transform.position, Quaternion.identity);
        go.transform.parent = CameraManager.Instance.transform;
    }

    IEnumerator Start()
    {
        StartCoroutine(EmitSparklesRoutine());
        yield return transform.DOLocalMoveY(transform.localPosition.y + 5f, 0.5f).WaitForCompletion();
        framesAnimator.enabled = true;
        yield return framesAnimator.WaitForLoopEnd();
        var destination = (Vector2)HintButton.Instance.transform.localPosition;
        yield return transform.DOLocalMove(destination, 0.5f).WaitForCompletion();
        HintButton.Instance.Punch();
        HintsSystem.Instance.CoinCollected();
        Destroy(gameObject);
    }

    IEnumerator EmitSparklesRoutine()
    {
        while (true)
        {
            var diff = 10f;
            // Each sparkle lands up to 10 units from the coin on each axis, one every 0.05s. The
            // loop ends only when the coin is destroyed, which stops its coroutines.
            Vector3 sparkleOffset = new Vector2(Random.Range(-diff, diff), Random.Range(-diff, diff));
            var go = Instantiate(SparklePrefab, transform.position + sparkleOffset, Quaternion.identity);
            go.transform.parent = CameraManager.Instance.transform;
            yield return new WaitForSeconds(0.05f);
        }
    }
}
