/*
 * Fades the sprite renderer's alpha to zero over 1.5 s on start.
 */
using DG.Tweening;
using UnityEngine;

public class RoomLighter : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer toLight;
    void Start()
    {
        toLight.DOFade(0f, 1.5f);
    }
}
