/*
 * Exercises the hints room: opening and leaving it, buying hints with coins on and off mobile,
 * rewarded videos that may be refused, collecting coins, and the no-ads purchase. LoadHints seeds
 * the saved coin count before the game loads. Mobile tests start the services and set
 * isMobilePlatform first, so ads and purchases take their mobile path.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class HintsTests : Stage
{
	/// <summary>
	/// Each revealed hint line is followed by an empty line, so every expected text ends with two
	/// newlines.
	/// </summary>
	static readonly string Blank = Environment.NewLine + Environment.NewLine;
	readonly Sprite up = new Sprite(), down = new Sprite();

	[Fact]
	public void TheHintButtonOpensTheHintsRoomAndBackReturnsToTheRoomItLeft()
	{
		StartServices();
		Application.isMobilePlatform = true;
		var g = LoadGame(g => Obj("KeyItem", g.Items).Add<Item>("enableSound", Clip("got"), "disableSound", Clip("lost")));
		Frame();
		g.Cameras.MoveToRoomImmediately(g.Hall.transform);
		Frame(g.HintButton);
		Assert.Equal(g.HintsRoom.GetComponent<Room>(), g.Cameras.ActiveRoom);
		Assert.Equal("Hall", g.Hints.ReturnTo);
		Active(false, g.HintButton, g.Items);
		Sent("Game:OpenHints");
		Assert.Contains("BannerView.Show", Printed);
		Assert.Equal("Total Coins Found: <color=yellow>0</color>/<color=yellow>6</color>", g.FoundText.text);
		Assert.Equal("Unlock New Hint?", g.BuyHintText.text);

		// One second-stage hint is already bought, and the first stage is marked done. The room
		// then lists that hint, has none left to sell and hides the buy button.
		PlayerPrefs.SetInt("SaveSate-Hints-StageSecond-Count", 1);
		g.Stage1Done.SetActive(true);
		Frame();
		Assert.Equal("<color=navy>Hint 1:</color> Ask the dragon" + Blank, g.HintsText.text);
		Assert.Equal("No More Hints...", g.BuyHintText.text);
		Active(false, g.BuyHint);

		g.Stage2Done.SetActive(true);
		Frame(g.Back);
		Assert.Equal(g.Hall.GetComponent<Room>(), g.Cameras.ActiveRoom);
		Active(true, g.HintButton, g.Items);
		Assert.Contains("BannerView.Hide", Printed);
		// The item bar is hidden and shown again around the visit; the lost sound never plays, and
		// got is heard only once in the whole test.
		Assert.Equal(1, Count("PlayOneShot got"));
		Assert.Equal(0, Count("PlayOneShot lost"));
	}

	Game LoadHints(int coins)
	{
		// This is set before LoadGame so that the hints read the coin count when the game loads.
		PlayerPrefs.SetInt("SaveSate-Hints-AvailableCoins", coins);
		var g = LoadGame(g => g.BuyHint.Add<BuyHintBtn>("upSprite", up, "downSprite", down));
		Frame();
		return g;
	}

	[Fact]
	public void ABoughtHintOffMobileSpendsACoinAndIsShown()
	{
		var g = LoadHints(1);
		Assert.Equal(up, g.BuyHint.GetComponent<SpriteRenderer>().sprite);
		// Off mobile, the coin is spent and the hint is shown without any ad. With no coins left,
		// the button turns to its down sprite, and a click only sends the Clicked event.
		Frame(g.BuyHint);
		Frame();
		Assert.Equal(0, g.Hints.AvailableCoins);
		Assert.Equal("<color=navy>Hint 1:</color> Look under the rug" + Blank, g.HintsText.text);
		Sent("Game:BuyHint:NotShowingAd:NotMobile", "Game:RevealHint:First0");
		Assert.Equal(1, PlayerPrefs.GetInt("SaveSate-Hints-StageFirst-Count"));

		Host.Run(0.5f);
		Assert.Equal(down, g.BuyHint.GetComponent<SpriteRenderer>().sprite);
		Frame(g.BuyHint);
		Assert.Equal(1, Count("NewDesignEvent Game:BuyHint:Clicked"));
	}

	[Fact]
	public void ABoughtHintOnMobileWaitsForTheVideoAndARefusedVideoRefunds()
	{
		StartServices();
		Application.isMobilePlatform = true;
		var g = LoadHints(2);
		// On mobile, the coin is taken at the click, but the video is shown only later; within 0.3
		// seconds it succeeds and the hint appears. A viewer who closes early gets the coin back,
		// so the count stays at 1.
		Frame(g.BuyHint);
		Assert.Equal(1, g.Hints.AvailableCoins);
		Assert.DoesNotContain("RewardBasedVideoAd.Show", Printed);
		Host.Run(0.3f);
		Sent("Game:BuyHint:Success");
		Assert.Contains("<color=navy>Hint 1:", g.HintsText.text);

		RewardBasedVideoAd.ViewerClosesEarly = true;
		Frame(g.BuyHint);
		Host.Run(0.3f);
		Sent("Game:BuyHint:Fail");
		Assert.Equal(1, g.Hints.AvailableCoins);
		Assert.DoesNotContain("Hint 2:", g.HintsText.text);
	}

	[Fact]
	public void AFoundCoinRisesAnimatesFliesToTheHintButtonAndIsCounted()
	{
		var prefab = Host.Asset(new GameObject("CoinPrize"));
		prefab.AddComponent<SpriteRenderer>();
		var animator = prefab.Add<FramesAnimator>("frames", new[] { new Sprite(), new Sprite(), new Sprite() });
		animator.enabled = false;
		prefab.Add<CoinPrize>("framesAnimator", animator, "SparklePrefab", Host.Asset(new GameObject("Sparkle")));
		Host.AddResource("CoinPrize", prefab);
		GameObject coin = null;
		var g = LoadGame(g =>
		{
			coin = Button("Coin", g.Start, x: 10, y: 10);
			coin.AddComponent<Coin>();
		});
		Frame();
		Frame(coin);
		Active(false, coin);
		var prize = GameObject.Find("CoinPrize");
		// The prize is created under the camera at the coin's y of 10, and it rises 5 units to 15
		// within 0.6 seconds.
		Assert.Equal(g.Camera.transform, prize.transform.parent);
		Assert.Equal(10, prize.transform.position.y);

		Host.Run(0.6f);
		Assert.Equal(15, prize.transform.position.y, 3);
		// The clone's animator is enabled, while the prefab's own animator stays disabled.
		Assert.True(prize.GetComponent<FramesAnimator>().enabled);
		Assert.False(animator.enabled);
		Assert.NotNull(GameObject.Find("Sparkle"));
		Assert.Equal(0, g.Hints.CoinsFound);

		while (g.Hints.CoinsFound == 0) Frame();
		Assert.Equal(60, prize.transform.localPosition.x, 3);
		Frame();
		// This compares with == so that a destroyed prize counts as null, as Unity's equality
		// operator treats destroyed objects.
		Assert.True(prize == null);
		Assert.True(g.HintButton.transform.localScale.x > 1);
		Assert.Equal(1, g.Hints.AvailableCoins);
		Assert.Equal(1, PlayerPrefs.GetInt("SaveSate-Hints-CoinsFound"));
		Assert.Equal(1, PlayerPrefs.GetInt("SaveSate-Hints-AvailableCoins"));
	}

	[Fact]
	public void NoAdsIsRemovedOffMobileAndOnMobileRemovesTheAdsOncePaid()
	{
		var g = LoadGame(g => Button("NoAds", g.HintsRoom).AddComponent<BuyNoAds>());
		Frame();
		Assert.Null(GameObject.Find("NoAds"));

		StartServices();
		Application.isMobilePlatform = true;
		g = LoadGame(g => Button("NoAds", g.HintsRoom).AddComponent<BuyNoAds>());
		var noAds = GameObject.Find("NoAds");
		Frame(noAds);
		Sent("Game:NoAds:Canceled");

		// The first click is answered unpaid and cancelled. Approving the next purchase lets the
		// second click buy no-ads, hide the banner and remove the button.
		UnityPurchasing.ApproveNextPurchase();
		Frame(noAds);
		Assert.True(UserData.BoughtNoAds);
		Assert.Contains("NewBusinessEvent USD 99 inapp NoAds Hints", Printed);
		Assert.Contains("BannerView.Hide", Printed);
		Assert.True(noAds == null);
	}
}
