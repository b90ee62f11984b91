/*
 * Component with empty Start and Update methods; it does nothing.
 */
using UnityEngine;

public class NoAds : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
