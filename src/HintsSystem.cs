/*
 * Runs the coin-paid hint book. Stages are checked in order, and a stage counts as done once its
 * condition object's active state equals the wanted value. Update walks past every done stage and
 * loads that stage's saved count of revealed hints. CoinCollected adds coins and RevealHint spends
 * them, sometimes after a rewarded video whose failure refunds the coin. Counts, coins and the
 * return room go to PlayerPrefs through StateSaver, and Return takes the camera back to the room
 * HintButton recorded.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class HintsSystem : Singleton<HintsSystem> {
    [SerializeField]
    HintStage[] hintStages;

    [SerializeField]
    TextMesh hintsTxt;

    [SerializeField]
    TextMesh availableCoinsTxt;

    [SerializeField]
    TextMesh foundCoinsTxt;

    [SerializeField]
    TextMesh buyHintTxt;

    [SerializeField]
    GameObject buyHintBtn;

    /// <summary>
    /// Shown as the total in the found-coins text.
    /// </summary>
    [SerializeField]
    int totalCoinsInGame;
    public int TotalCoinsInGame { get { return totalCoinsInGame; } }
    
    public int AvailableCoins { get; private set; }
    public int CoinsFound { get; private set; }
   
    /// <summary>
    /// Room name used by Return; it must match a GameObject that GameObject.Find can locate at that
    /// time.
    /// </summary>
    public string ReturnTo;
    /// <summary>
    /// True only while Return reactivates Items, so Item.OnEnable skips its sound and fly-in.
    /// </summary>
    public bool BackFromHints { get; private set; }

    int currentStageIndex;
    /// <summary>
    /// Number of hints revealed in the current stage, counted from its first hint.
    /// </summary>
    int currentRevealedHints;

    /// <summary>
    /// Null once every stage has been passed.
    /// </summary>
    HintStage CurrentStage {
        get { 
            if (currentStageIndex < hintStages.Length) {
                return hintStages[currentStageIndex];
            }
            return null;
        }
    }

    /// <summary>
    /// Video ads need the remote switch on, no purchase of any kind, and a mobile device.
    /// </summary>
    public static bool ShouldShowVideoAd {
        get { 
            return RemoteConfig.HintsVideoAdEnabled && !UserData.Payed && Application.isMobilePlatform;
        }
    }

    public static bool ShouldShowBanner {
        get {
            return RemoteConfig.HintsBannerEnabled && !UserData.Payed && Application.isMobilePlatform;
        }
    }

    void Start() {
        AvailableCoins = PlayerPrefs.GetInt("SaveSate-Hints-AvailableCoins", 0);
        CoinsFound = PlayerPrefs.GetInt("SaveSate-Hints-CoinsFound", 0);

        // Loading starts at stage 0; Update then advances past completed stages and reloads the
        // count for the stage it lands on.
        currentStageIndex = 0;
        currentRevealedHints = PlayerPrefs.GetInt("SaveSate-Hints-Stage" + CurrentStage.Name + "-Count", 0);

        ReturnTo = PlayerPrefs.GetString("SaveSate-Hints-ReturnTo", "Start");

        StateSaver.PerformStateSave += PerformStateSave;
    }

    void OnDestroy() {
        StateSaver.PerformStateSave -= PerformStateSave;
    }

    void PerformStateSave() {
        PlayerPrefs.SetInt("SaveSate-Hints-AvailableCoins", AvailableCoins);
        PlayerPrefs.SetInt("SaveSate-Hints-CoinsFound", CoinsFound);
        // The count is saved per stage name, so stages keep separate hint progress. Once every
        // stage is complete, CurrentStage is null and there is no count to save.
        if (CurrentStage != null)
            PlayerPrefs.SetInt("SaveSate-Hints-Stage" + CurrentStage.Name + "-Count", currentRevealedHints);

        PlayerPrefs.SetString("SaveSate-Hints-ReturnTo", ReturnTo);
    }

    void Update() {
        while (CurrentStage != null
            && CurrentStage.CompleteConditions.Object.activeSelf == CurrentStage.CompleteConditions.IsActive) {
            currentStageIndex++;
            // The count is zero once the last stage is passed, leaving no hints to show.
            currentRevealedHints = CurrentStage == null ? 0 : PlayerPrefs.GetInt("SaveSate-Hints-Stage" + CurrentStage.Name + "-Count", 0);
        }
        // The list is empty after the last stage, so the text is blank and the buy button hides.
        var hints = CurrentStage != null ? CurrentStage.Hints : new string[0];

        var text = "";
        // Shows no more than the stage's hint count, even if the saved count is larger; a
        // backslash followed by n in the data becomes a real line break.
        for (var i = 0; i < Math.Min(currentRevealedHints, hints.Length); i++) {
            text += "<color=navy>Hint " + (i + 1) + ":</color> " + hints[i].Replace("\\n", Environment.NewLine) + Environment.NewLine + Environment.NewLine;
        }
        hintsTxt.text = text;
        availableCoinsTxt.text = AvailableCoins.ToString();
        foundCoinsTxt.text = "Total Coins Found: <color=yellow>" + CoinsFound + "</color>/<color=yellow>" + totalCoinsInGame + "</color>";

        // For example, 2 revealed out of 3 keeps the button, while 3 out of 3 hides it.
        if (currentRevealedHints < hints.Length) {
            buyHintTxt.text = "Unlock New Hint?";
            buyHintBtn.SetActive(true);
        } else {
            buyHintTxt.text = "No More Hints...";
            buyHintBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Each coin raises both the lifetime total and the spendable balance, and both go to
    /// PlayerPrefs at once.
    /// </summary>
    public void CoinCollected() {
        CoinsFound++;
        AvailableCoins++;
        PerformStateSave();
    }

    public void RevealHint() {
        // Does nothing when there are no coins or no hints left; CurrentStage must not be null
        // here.
        if (currentRevealedHints >= CurrentStage.Hints.Length || AvailableCoins <= 0)
            return;

        Analytics.SendEvent("Game:BuyHint:Clicked");
        // The coin is taken before the ad, so repeated taps while it loads cannot spend the same
        // coin twice; a failed ad gives it back.
        AvailableCoins--;

        if (ShouldShowVideoAd) {
            // A 0.25 s pause comes before the video.
            DOTween.Sequence()
                .AppendInterval(.25f)
                .AppendCallback(() => {
                    Analytics.SendEvent("Game:BuyHint:ShowingAd");
                    Ads.ShowVideo("RevealHint", (success) => {
                        if (success) {
                            Analytics.SendEvent("Game:BuyHint:Success");
                            PerformReveal();
                        } else {
                            AvailableCoins++;
                            Analytics.SendEvent("Game:BuyHint:Fail");
                        }
                    });
                });
        } else {
            // Logs why no ad was shown, testing the same conditions as ShouldShowVideoAd, then
            // reveals the hint at once.
            if (!Application.isMobilePlatform) {
                Analytics.SendEvent("Game:BuyHint:NotShowingAd:NotMobile");
            } else if (UserData.BoughtNoAds) {
                Analytics.SendEvent("Game:BuyHint:NotShowingAd:BoughtNoAds");
            } else if (UserData.Donated) {
                Analytics.SendEvent("Game:BuyHint:NotShowingAd:UserDonated");
            } else if (!RemoteConfig.HintsVideoAdEnabled) {
                Analytics.SendEvent("Game:BuyHint:NotShowingAd:RemoteConfig");
            } else {
                Analytics.SendEvent("Game:BuyHint:NotShowingAd:Other");
            }
            PerformReveal();
        }
    }

    void PerformReveal() {
        currentRevealedHints++;
        PerformStateSave();
        // The suffix is the stage name plus the zero-based index of the hint just shown, e.g. the
        // first hint of stage "A" gives "Game:RevealHint:A0".
        Analytics.SendEvent("Game:RevealHint:" + CurrentStage.Name + (currentRevealedHints - 1));
    }

    /// <summary>
    /// Reverses HintButton's entry: it hides the banner, jumps back, shows the button, and
    /// reactivates Items with BackFromHints set.
    /// </summary>
    public void Return() {
        Ads.HideBannerHintsRoom();

        Singleton<CameraManager>.Instance.MoveToRoomImmediately(GameObject.Find(ReturnTo).transform);
        Singleton<HintButton>.Instance.gameObject.SetActive(true);

        BackFromHints = true;
        Singleton<Items>.Instance.gameObject.SetActive(true);
        BackFromHints = false;
    }

    /// <summary>
    /// Serialized so stages can be filled in the Inspector; Name also keys the saved hint count.
    /// </summary>
    [Serializable]
    class HintStage {
        public string Name;
        public string[] Hints;
        public CompleteCondition CompleteConditions;
    }

    [Serializable]
    class CompleteCondition {
        public GameObject Object;
        public bool IsActive;
    }
}
