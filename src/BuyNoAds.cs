/*
 * No-ads purchase button that destroys itself once HintsSystem reports video ads are off, which it
 * checks every frame. A successful purchase also hides the hints-room banner and removes the
 * button at once. A cancel is only logged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BuyNoAds : MonoBehaviour
{
    void Update()
    {
        if (!HintsSystem.ShouldShowVideoAd)
        {
            Destroy(gameObject);
        }
    }

    void OnMouseDown()
    {
        Analytics.SendEvent("Game:NoAds:Clicked");
        InApp.BuyNoAds("Hints", success =>
        {
            if (success)
            {
                Analytics.SendEvent("Game:NoAds:Bought");
                Ads.HideBannerHintsRoom();
                Destroy(gameObject);
            }
            else
            {
                Analytics.SendEvent("Game:NoAds:Canceled");
            }
        });
    }
}
