/*
 * Checks the analytics and ad wrappers against recording fakes from Stage: each test drives the
 * services, then asserts on the logged calls (Printed, Sent) and on flags the fakes expose.
 */
using System.Collections.Generic;
using GameAnalyticsSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class ServicesTests : Stage
{
	[Fact]
	public void AnalyticsSendsEachKindOfEventToItsServices()
	{
		Analytics.SendEvent("Game:Test", "room", "Hall");
		Analytics.SendEventValue("Game:Score", 11, "level", 2);
		Analytics.Warning("Game:Odd", "careful");
		Analytics.Debug("note");
		Analytics.Purchase(99, "NoAds", "Hints");
		// A design event goes to GameAnalytics, Kochava and AnalyticsEvent in that order, and only
		// Kochava gets the parameters as JSON.
		Assert.Contains("GameAnalytics.NewDesignEvent Game:Test\nKochava.SendEvent Game:Test {\"room\":\"Hall\"}\nAnalyticsEvent.Custom Game:Test\n", Printed);
		// Kochava receives Value plus the extra pair, with the number 2 turned into the string
		// "2", while AnalyticsEvent receives only Value.
		Assert.Contains("Kochava.SendEvent Game:Score {\"Value\":11,\"level\":\"2\"}\nAnalyticsEvent.Custom Game:Score {\"Value\":11}", Printed);
		Assert.Contains("NewErrorEvent Warning Game:Odd - careful\nKochava.SendEvent Game:Odd {\"message\":\"careful\"}\nGameAnalytics.NewErrorEvent Debug note\n", Printed);
		Assert.Contains("GameAnalytics.NewBusinessEvent USD 99 inapp NoAds Hints", Printed);

		// Only the object and its direct parent form the name, so "Rooms" is dropped.
		Assert.Equal("Hall-Door", Analytics.GetAnalyticsName(Obj("Door", Obj("Hall", Obj("Rooms")))));
		Assert.Equal("Attic-Box", Analytics.GetAnalyticsName(Obj("Box", Obj("Attic"))));
	}

	[Fact]
	public void AdsShowTheBannerAndCallBackEachVideoOnceLoadingTheNext()
	{
		StartServices();
		Ads.ShowBannerHintsRoom();
		Ads.HideBannerHintsRoom();
		Sent("Ads:BannerHintsRoom:Show", "Ads:BannerHintsRoom:Hide");

		var results = new List<bool>();
		Ads.ShowVideo("Test", results.Add);
		// Closing early and failing to load make this call report false and log FailedToLoad.
		RewardBasedVideoAd.ViewerClosesEarly = MobileAds.LoadsFail = true;
		Ads.ShowVideo("Test", results.Add);
		Sent("Ads:VideoTest:FailedToLoad");
		MobileAds.LoadsFail = false;
		Ads.ShowVideo("Test", results.Add);
		// Each ShowVideo call reports exactly once.
		Assert.Equal(new[] { true, false, true }, results);
		Sent("Ads:VideoHintReveal:NotLoaded");
		// A further video is requested after showing, so one ends up loaded.
		Assert.True(RewardBasedVideoAd.Instance.IsLoaded());
	}

	[Fact]
	public void AdsAreForUnpaidMobileUsersWhileTheRemoteFlagsSayTrue()
	{
		Assert.False(HintsSystem.ShouldShowVideoAd || HintsSystem.ShouldShowBanner);
		Application.isMobilePlatform = true;
		Assert.True(HintsSystem.ShouldShowVideoAd && HintsSystem.ShouldShowBanner);
		// This remote value turns off only the banner.
		GameAnalytics.CommandCenterValues["HintsBanner"] = "TRUE";
		Assert.False(HintsSystem.ShouldShowBanner);
		Assert.True(HintsSystem.ShouldShowVideoAd);
		UserData.Donated = true;
		Assert.False(HintsSystem.ShouldShowVideoAd);
		UserData.Donated = false;
		// BoughtNoAds alone makes the user count as Payed.
		UserData.BoughtNoAds = true;
		Assert.True(UserData.Payed);
		Assert.False(HintsSystem.ShouldShowVideoAd);
	}
}
