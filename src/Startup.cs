/*
 * Starts services once, in this order: no screen sleep, GameAnalytics, OneSignal, ads and
 * purchases, then loads the Menu scene. The OneSignal player ID is passed to GameAnalytics once it
 * is available.
 */
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Startup : MonoBehaviour {
   void Start () {
        // Keep screen on while inside the game
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        GameAnalytics.Initialize();

        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID").EndInit();
        OneSignal.IdsAvailable((playerID, pushToken) => {
            GameAnalytics.SetFacebookId(playerID);
        });

        Ads.Init();
        InApp.Init();

        SceneManager.LoadScene("Menu");
    }
}
