// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad server here. A load fills at
// once unless the host or a test makes loads fail; a shown video rewards and closes, unless the host
// or a test makes the viewer close it first.
using System;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		/// <summary>Makes every load fail; set by the host or a test.</summary>
		public static bool LoadsFail { get; set; }

		public static void Initialize(string appId) => Console.WriteLine("MobileAds.Initialize " + appId);
	}

	public enum AdPosition
	{
		Bottom,
	}

	public sealed class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public sealed class AdRequest
	{
		public sealed class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;

			public AdRequest Build() => new AdRequest();
		}
	}

	public sealed class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public sealed class Reward : EventArgs
	{
	}

	public sealed class BannerView
	{
		readonly string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.adUnitId = adUnitId;

		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("BannerView.LoadAd " + adUnitId);
			if (MobileAds.LoadsFail) OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
			else OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public void Show() => Console.WriteLine("BannerView.Show " + adUnitId);

		public void Hide() => Console.WriteLine("BannerView.Hide " + adUnitId);
	}

	public sealed class RewardBasedVideoAd
	{
		bool loaded;

		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		/// <summary>Makes the viewer close a video before its reward; set by the host or a test.</summary>
		public static bool ViewerClosesEarly { get; set; }

		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Console.WriteLine("RewardBasedVideoAd.LoadAd " + adUnitId);
			loaded = !MobileAds.LoadsFail;
			if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
			else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public bool IsLoaded() => loaded;

		public void Show()
		{
			Console.WriteLine("RewardBasedVideoAd.Show" + (ViewerClosesEarly ? ", closed before the reward" : ""));
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			if (!ViewerClosesEarly) OnAdRewarded?.Invoke(this, new Reward());
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
