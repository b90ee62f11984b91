using DG.Tweening;
using UnityEngine;

public class Shaking : MonoBehaviour
{
    [SerializeField]
    private float _duration = 1;
    
    // Start is called before the first frame update
    void Start()
    {
        // Shakes the position forever, with each loop lasting _duration seconds.
        transform.DOShakePosition(_duration).SetLoops(-1);
    }
}
