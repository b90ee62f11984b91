/*
 * Keeps two rows of four gems in sync, with the top mirror reversing their order. When the
 * mirror's active state changes, the in-hole row is rebuilt from the out-hole row; every frame
 * after that, the out-hole row copies the in-hole row through the same mapping.
 */
using UnityEngine;

public class MouseHole : MonoBehaviour
{
    [SerializeField] private GameObject[] inHoleGem;

    [SerializeField] private GameObject[] outHoleGem;

    [SerializeField] private GameObject topMirror;

    private bool topMirrorSelected;
    
    private bool prevTopMirrorSelected;

    private void Start()
    {
        topMirrorSelected = prevTopMirrorSelected = topMirror.activeSelf;
    }

    private void Update()
    {
        topMirrorSelected = topMirror.activeSelf;
        if (topMirrorSelected != prevTopMirrorSelected)
        {
            for (int i = 0; i < 4; i++)
            {
                // With the mirror active, index i pairs with 3 - i, so inHoleGem[0] takes
                // outHoleGem[3]; both arrays need at least four entries.
                inHoleGem[i].SetActive(outHoleGem[topMirrorSelected ? 3 - i : i].activeSelf);
            }
        }
        
        for (int i = 0; i < 4; i++)
        {
            outHoleGem[i].SetActive(inHoleGem[topMirrorSelected ? 3 - i : i].activeSelf);
        }
        
        prevTopMirrorSelected = topMirrorSelected;
    }
}
