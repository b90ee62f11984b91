/*
 * Drags a knot with the mouse after StartDrag is called. The horizontal rope moves only up and
 * down and the vertical rope only sideways, so they keep crossing at the knot. Releasing the
 * button anywhere ends the drag.
 */
using UnityEngine;

public class KnotRope : MonoBehaviour {
    [SerializeField]
    Transform horizontal;

    [SerializeField]
    Transform vertical;

    Vector3 prevMousePos;
    bool dragging;

    public void StartDrag() {
        prevMousePos = Input.mousePosition;
        dragging = true;
    }

    void Update () {
        if (Input.GetMouseButtonUp(0)) {
            dragging = false;
        }

        if (dragging) {
            var mousePos = Input.mousePosition;

            var delta = Camera.main.ScreenToWorldPoint(mousePos) - Camera.main.ScreenToWorldPoint(prevMousePos);

            // Bounds the step so that local position plus delta stays within -30 to 30; for
            // example, a local x of 25 and a step of 8 gives 5.
            delta.x = Mathf.Clamp(delta.x, -30f - transform.localPosition.x, 30f - transform.localPosition.x);
            delta.y = Mathf.Clamp(delta.y, -30f - transform.localPosition.y, 30f - transform.localPosition.y);

            transform.position += delta;
            horizontal.position += Vector3.up * delta.y;
            vertical.position += Vector3.right * delta.x;

            prevMousePos = mousePos;
        }
    }
}
