/*
 * Inventory bar that lays out active children in a row, highlights and names the selected one, and
 * gives newly seen children a one-time effect. Any click that did not just select something clears
 * the selection.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Items : Singleton<Items> {
    public GameObject Selected;

    [SerializeField]
    float offset;

    [SerializeField]
    GameObject selectionBackground;

    [SerializeField]
    GameObject newItemEffect;

    [SerializeField]
    TextMesh selectedItemText;

    public GameObject FlyingItem;

    bool justSelected;

    /// <summary>
    /// Children active at Start count as already collected, so only later ones trigger the effect.
    /// </summary>
    List<GameObject> collectedObjects = new List<GameObject>();

    Vector3 _originalLocalPosition;

    void Start() {
        _originalLocalPosition = transform.localPosition;
        foreach (Transform t in transform) {
            if (t.gameObject.activeSelf) {
                collectedObjects.Add(t.gameObject);
            }
        }
    }

    void Update() {
        if (Selected) {
            // Strips the last four characters, the length of "Item", so "KeyItem" shows as "Key".
            selectedItemText.text = Selected.name.Remove(Selected.name.Length - "Item".Length);
        } else {
            selectedItemText.text = "";
        }
        OrderChildren();
    }

    /// <summary>
    /// Child 0 is never moved. Active children are packed from index 1 onward in their existing
    /// order, so with offset 10 the first sits at x 0 and the second at x 10.
    /// </summary>
    public void OrderChildren() {
        int j = 0;

        for (int i = 1; i < transform.childCount; i++) {
            var tr = transform.GetChild(i);
            if (!tr.gameObject.activeSelf)
                continue;

            if (i != j + 1) {
                tr.SetSiblingIndex(j + 1);
            }

            tr.transform.localPosition = Vector3.right * offset * (j++);

            if (!collectedObjects.Contains(tr.gameObject)) {
                collectedObjects.Add(tr.gameObject);
                newItemEffect.transform.localPosition = tr.localPosition;

                if (tr.GetComponent<Item>().IsObtained) {
                    // Items that fly in wait AppearTime, so the effect appears when they land.
                    DOTween.Sequence()
                        .AppendInterval(Item.AppearTime)
                        .AppendCallback(() => {
                            newItemEffect.SetActive(true);
                        });
                } else {
                    newItemEffect.SetActive(true);
                }
            }
        }
    }

    void LateUpdate() {
        if (Selected) {
            selectionBackground.SetActive(true);
            selectionBackground.transform.position = Selected.transform.position;
        } else {
            selectionBackground.SetActive(false);
        }

        // Any press clears the selection, except just after SetSelected.
        if (Input.GetMouseButtonDown(0) && !justSelected) {
            Selected = null;
        }
    }

    public void SetSelected(GameObject item) {
        Selected = item;
        StartCoroutine(Cooldown());
    }

    /// <summary>
    /// StartCoroutine runs up to the first yield at once, so justSelected is already true when this
    /// frame's LateUpdate sees the click that made the selection; it stays true for two frames.
    /// </summary>
    IEnumerator Cooldown() {
        justSelected = true;
        yield return null;
        yield return null;
        justSelected = false;
    }
}
