/*
 * Wraps Google Mobile Ads for one bottom smart banner and the shared rewarded video, and reports
 * every ad event through Analytics. Init must run before any other member, because it creates the
 * banner, hooks handlers on the rewarded-video singleton and starts the first video load.
 * ShowVideo stores the caller's callback and placement in static fields that the handlers read
 * later. A reward calls the callback with true, a close that comes without a reward calls it with
 * false, and each close starts loading the next video.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;

public static class Ads
{

	static string appId = "YOUR_ADMOB_APP_ID";
	static string bannerHintsRoomId = "YOUR_ADMOB_BANNER_UNIT_ID";
	static string videoId = "YOUR_ADMOB_REWARDED_VIDEO_UNIT_ID";
	
	static BannerView _bannerHintsRoom;
	static RewardBasedVideoAd _videoHintReveal;

	public static void Init()
	{
		MobileAds.Initialize(appId);
		_bannerHintsRoom = new BannerView(bannerHintsRoomId, AdSize.SmartBanner, AdPosition.Bottom);
		_bannerHintsRoom.OnAdLoaded += (s, e) =>
		{
			Analytics.SendEvent("Ads:BannerHintsRoom:Loaded");
		};
		_bannerHintsRoom.OnAdFailedToLoad += (s, e) =>
		{
			Analytics.SendEvent("Ads:BannerHintsRoom:FailedToLoad");
			Analytics.Debug("Ads:BannerHintsRoom:FailedToLoad - " + e.Message);
		};
		_bannerHintsRoom.OnAdOpening += (s, e) =>
		{
			Analytics.SendEvent("Ads:BannerHintsRoom:Clicked");
		};
		_bannerHintsRoom.OnAdLeavingApplication += (s, e) =>
		{
			Analytics.SendEvent("Ads:BannerHintsRoom:LeftApp");
		};
		// The banner is requested at once and hidden straight after, so ShowBannerHintsRoom only
		// has to reveal it.
		_bannerHintsRoom.LoadAd(CreateRequest());
		_bannerHintsRoom.Hide();

		_videoHintReveal = RewardBasedVideoAd.Instance;
		_videoHintReveal.OnAdLoaded += (s, e) =>
		{
			Analytics.SendEvent("Ads:Video" + _videoPlacement + ":Loaded");
		};
		_videoHintReveal.OnAdFailedToLoad += (s, e) =>
		{
			Analytics.SendEvent("Ads:Video" + _videoPlacement + ":FailedToLoad");
			Analytics.Debug("Ads:Video" + _videoPlacement + ":FailedToLoad - " + e.Message);
		};
		_videoHintReveal.OnAdOpening += (s, e) =>
		{
			Analytics.SendEvent("Ads:Video" + _videoPlacement + ":Opened");
		};
		_videoHintReveal.OnAdStarted += (s, e) =>
		{
			Analytics.SendEvent("Ads:Video" + _videoPlacement + ":Started");
		};
		_videoHintReveal.OnAdRewarded += (s, e) =>
		{
			Analytics.SendEvent("Ads:Video" + _videoPlacement + ":Rewarded");
			// Clearing the callback here means a close event that arrives afterwards finds it
			// null. The caller is then told true once and is not also told false.
			if (_videoHintRevealCallback != null) _videoHintRevealCallback(true);
			_videoHintRevealCallback = null;
		};
		_videoHintReveal.OnAdClosed += (s, e) =>
		{
			Analytics.SendEvent("Ads:Video" + _videoPlacement + ":Closed");
			if (_videoHintRevealCallback != null) _videoHintRevealCallback(false);
			_videoHintRevealCallback = null;
			ReloadVideo();
		};
		_videoHintReveal.OnAdLeavingApplication += (s, e) =>
		{
			Analytics.SendEvent("Ads:Video" + _videoPlacement + ":LeftApp");
		};
		ReloadVideo();
	}

	private static AdRequest CreateRequest()
	{
		return new AdRequest.Builder().AddTestDevice("YOUR_TEST_DEVICE_ID").Build();
	}

	public static void ShowBannerHintsRoom()
	{
		_bannerHintsRoom.Show();
		Analytics.SendEvent("Ads:BannerHintsRoom:Show");
	}

	public static void HideBannerHintsRoom()
	{
		_bannerHintsRoom.Hide();
		Analytics.SendEvent("Ads:BannerHintsRoom:Hide");
	}

	private static void ReloadVideo()
	{
		_videoHintReveal.LoadAd(CreateRequest(), videoId);
	}

	private static Action<bool> _videoHintRevealCallback = null;
	private static string _videoPlacement = "Initial";

	public static void ShowVideo(string placement, Action<bool> callback)
	{
		// The placement is stored even when no video is ready, so the names of later load events
		// carry this placement.
		_videoPlacement = placement;
		if (_videoHintReveal.IsLoaded())
		{
			Analytics.SendEvent("Ads:VideoHintReveal:Show");
			_videoHintRevealCallback = callback;
			_videoHintReveal.Show();
		}
		else
		{
			Analytics.SendEvent("Ads:VideoHintReveal:NotLoaded");
			ReloadVideo();
			// With no video ready the caller still gets true, so the hint is granted without an ad
			// while a new load begins.
			callback(true);
		}
	}
}
