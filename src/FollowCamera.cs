/*
 * Keeps the object at the offset from the camera that it had at Awake. LateUpdate applies the
 * offset after the frame's Update calls have moved the camera.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    [SerializeField]
    private Transform camera; 
    private Vector3 delta;

    private void Awake()
    {
        delta = transform.position - camera.position;
    }

    void LateUpdate()
    {
        transform.position = camera.position + delta;
    }
}
