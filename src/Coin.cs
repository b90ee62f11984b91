using UnityEngine;

/// <summary>
/// A hidden coin: a click shows the coin prize where it lay and removes the coin, so the saved state
/// remembers it as found.
/// </summary>
public class Coin : MonoBehaviour
{
	private void OnMouseDown()
	{
		CoinPrize.ShowAt(transform);
		gameObject.SetActive(false);
	}
}
