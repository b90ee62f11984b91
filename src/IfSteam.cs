/*
 * Holds an object to activate and a self-deactivation flag that is true by default; the class
 * defines no behaviour.
 */
using UnityEngine;

public class IfSteam : MonoBehaviour {
    public GameObject ToActivate;
    public bool DisactivateSelf = true;
}
