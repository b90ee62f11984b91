/*
 * Spawns a click-wave prefab wherever the left mouse button is pressed, 10 units in front of the
 * camera.
 */
using UnityEngine;

public class MouseManager : MonoBehaviour
{
    [SerializeField] 
    private GameObject _clickWavePrefab;
    [SerializeField]
    private Camera _camera;

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            var mousePos = Input.mousePosition;
            mousePos.z = 10.0f; //distance of the plane from the camera
            // The point is converted with Camera.main, while the wave is parented to the
            // serialized camera so it moves with that camera.
            mousePos = Camera.main.ScreenToWorldPoint(mousePos);
            GameObject wave = Instantiate(_clickWavePrefab, mousePos, Quaternion.identity);
            wave.transform.parent = _camera.transform;
        }
    }
}
