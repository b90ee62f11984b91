/*
 * Purchase flags kept in PlayerPrefs as 1 or 0, reading false until set. Payed is true after
 * either purchase and turns off hint ads and banners.
 */
using UnityEngine;

public class UserData : MonoBehaviour {
    public static bool BoughtNoAds {
        get { return PlayerPrefs.GetInt("UserData:BoughtNoAds", 0) == 1; }
        set { PlayerPrefs.SetInt("UserData:BoughtNoAds", value ? 1 : 0); }
    }

    public static bool Donated {
        get { return PlayerPrefs.GetInt("UserData:Donated", 0) == 1; }
        set { PlayerPrefs.SetInt("UserData:Donated", value ? 1 : 0); }
    }

    public static bool Payed {
        get { return BoughtNoAds || Donated; }
    }
}
