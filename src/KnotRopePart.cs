/*
 * Clicking any rope part starts the drag on the KnotRope of its parent.
 */
using UnityEngine;

public class KnotRopePart : MonoBehaviour {
	void OnMouseDown () {
        transform.parent.GetComponent<KnotRope>().StartDrag();
    }
}
