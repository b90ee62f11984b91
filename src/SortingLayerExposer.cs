/*
 * Applies the configured sorting layer and order to the object's MeshRenderer in Awake, in the
 * editor as well as at runtime.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SortingLayerExposer : MonoBehaviour
{
    public string SortingLayerName = "Default";


    public int SortingOrder;

    void Awake()
    {
        // Requires a MeshRenderer on the same object.
        gameObject.GetComponent<MeshRenderer>().sortingLayerName = SortingLayerName;
        gameObject.GetComponent<MeshRenderer>().sortingOrder = SortingOrder;
    }

}
