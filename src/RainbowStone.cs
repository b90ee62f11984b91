/*
 * Gem-placing puzzle: clicking while a gem item is selected hides that item and shows its stone
 * counterpart. Once every stone gem is shown, the rainbow bridge appears.
 */
using UnityEngine;

public class RainbowStone : MonoBehaviour
{
    [SerializeField]
    private ItemStoneGemPair[] itemStoneGems;
    
    [SerializeField]
    private GameObject rainbowBridge;
    
    [SerializeField]
    private AudioClip _rainbowSound;
    
    private void OnMouseDown()
    {
        foreach (var itemStoneGem in itemStoneGems)
        {
            if (Items.Instance.Selected == itemStoneGem.ItemGem)
            {
                itemStoneGem.ItemGem.SetActive(false);
                itemStoneGem.StoneGem.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Disabling this object stops Update, so the sound and the bridge fire only once; an empty
    /// pair array passes the check on the first frame.
    /// </summary>
    private void Update()
    {
        foreach (var itemStoneGem in itemStoneGems)
        {
            if (!itemStoneGem.StoneGem.activeSelf)
            {
                return;
            }
        }
        SoundManager.Play(_rainbowSound);
        rainbowBridge.SetActive(true);
        this.gameObject.SetActive(false);
    }

    [System.Serializable]
    private class ItemStoneGemPair
    {
        public GameObject ItemGem;
        public GameObject StoneGem;
    }
}
