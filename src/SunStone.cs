/*
 * Bobs the object 5 units up and back down, 2 s each way, forever.
 */
using DG.Tweening;
using UnityEngine;

public class SunStone : MonoBehaviour
{
    void Start()
    {
        transform.DOLocalMoveY(transform.localPosition.y + 5f, 2).SetEase(Ease.OutQuad).SetLoops(-1, LoopType.Yoyo);
    }
}
