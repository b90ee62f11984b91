/*
 * Donation button that exists only on mobile platforms. A click starts an InApp donation purchase
 * and logs clicked, bought or canceled events prefixed with the active scene's name, which is also
 * passed to the purchase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Donate : MonoBehaviour
{
    private void Start()
    {
        if (!Application.isMobilePlatform)
        {
            Destroy(gameObject);
        }
    }

    private void OnMouseDown()
	{
        Analytics.SendEvent(SceneManager.GetActiveScene().name + ":Donate:Clicked");
        InApp.BuyDonation(SceneManager.GetActiveScene().name, success =>
        {
            if (success)
            {
                Analytics.SendEvent(SceneManager.GetActiveScene().name + ":Donate:Bought");
            }
            else
            {
                Analytics.SendEvent(SceneManager.GetActiveScene().name + ":Donate:Canceled");
            }
        });
    }
}
