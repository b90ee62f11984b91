/*
 * Tweens a light's intensity toward a set value and back forever, using the chosen ease and
 * duration for each half cycle.
 */
using DG.Tweening;
using UnityEngine;

public class LightChanger : MonoBehaviour
{
    [SerializeField]
    private float _endIntensity = 1.5f;
    
    [SerializeField]
    private float _duration = 1;
    
    [SerializeField]
    private Light _light;

    [SerializeField]
    private Ease _ease;
    
    void Start()
    {
        _light.DOIntensity(_endIntensity, _duration).SetEase(_ease).SetLoops(-1, LoopType.Yoyo);
    }
}
