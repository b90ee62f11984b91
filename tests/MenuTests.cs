/*
 * Covers the startup scene and each menu button: start or continue, reset, exit, outside links,
 * sharing, donation, notifications and the love scene. LoadMenuWith builds a lone button with a
 * TextMesh and the component under test, then runs one frame. Buttons that remove themselves off
 * mobile or without a save are therefore already gone when it returns.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Stage
{
	static string Scene => SceneManager.GetActiveScene().name;

	[Fact]
	public void StartupStartsTheServicesThenLoadsTheMenu()
	{
		Host.AddScene("Menu", () => { });
		Load("Startup", () => Obj("Startup").AddComponent<Startup>());
		Frame();

		Assert.Equal("Menu", Scene);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		// The OneSignal player id is pulled from the log with a regular expression, and it must
		// match the id passed to GameAnalytics as the Facebook id. GameAnalytics must also start
		// before OneSignal.
		var player = Regex.Match(Printed, "OneSignal.EndInit player (\\S+)").Groups[1].Value;
		Assert.Contains("GameAnalytics.SetFacebookId " + player, Printed);
		Assert.True(Printed.IndexOf("GameAnalytics.Initialize") < Printed.IndexOf("OneSignal.StartInit"));
		Assert.Contains("RewardBasedVideoAd.LoadAd", Printed);
		Assert.Contains("UnityPurchasing.Initialize", Printed);
	}

	SpriteRenderer black;
	AudioSource music;
	GameObject button;

	/// <summary>
	/// Reassigns the black, music and button fields on each load, so asserts always see the latest
	/// scene's objects.
	/// </summary>
	void LoadMenuWithStart()
	{
		Load("Menu", () =>
		{
			black = Obj("Black").AddComponent<SpriteRenderer>();
			black.color = new Color(0, 0, 0, 0);
			music = Obj("Music").AddComponent<AudioSource>();
			button = Button("Start");
			button.AddComponent<TextMesh>().text = "Start";
			button.Add<StartBtn>("black", black, "music", music);
		});
	}

	[Fact]
	public void StartPulsesThenFadesOutAndLoadsTheGame()
	{
		Host.AddScene("Game", () => { });
		LoadMenuWithStart();
		// The start button pulses before any click. After the click, the fade takes between 0.45
		// and 0.55 seconds before the game scene loads, and it ends fully black and silent.
		Host.Run(0.25f);
		Assert.True(button.transform.localScale.x > 1.05f);

		Frame(button);
		Host.Run(0.45f);
		Assert.Equal("Menu", Scene);
		Host.Run(0.1f);
		Assert.Equal("Game", Scene);
		Assert.Equal(1, black.color.a);
		Assert.Equal(0, music.volume);
		Assert.Contains("Menu:Start", Printed);

		// With a saved state, the same button reads Continue and sends its own event.
		PlayerPrefs.SetInt("SaveState", 1);
		LoadMenuWithStart();
		Frame();
		Assert.Equal("Continue", button.GetComponent<TextMesh>().text);
		Frame(button);
		Host.Run(0.6f);
		Assert.Contains("Menu:Continue", Printed);
	}

	GameObject LoadMenuWith<T>(string name) where T : Component, new()
	{
		GameObject go = null;
		Load("Menu", () =>
		{
			go = Button(name);
			go.AddComponent<TextMesh>();
			go.AddComponent<T>();
		});
		Frame();
		return go;
	}

	[Fact]
	public void ResetIsHiddenWithoutASaveAndWipesItOnTheSecondClick()
	{
		Assert.False(LoadMenuWith<ResetBtn>("Reset").activeSelf);

		PlayerPrefs.SetInt("SaveState", 1);
		UserData.BoughtNoAds = true;
		var reset = LoadMenuWith<ResetBtn>("Reset");
		// The first click only asks for confirmation and widens the collider to 130. The second
		// click wipes the save, keeps the no-ads purchase and destroys the button.
		Frame(reset);
		Assert.Equal("Reset? Are you sure?", reset.GetComponent<TextMesh>().text);
		Assert.Equal(130, reset.GetComponent<BoxCollider2D>().size.x);
		Assert.True(StateSaver.StateAvailable);

		Frame(reset);
		Assert.False(StateSaver.StateAvailable);
		Assert.True(UserData.BoughtNoAds);
		Assert.True(reset == null);
		Assert.Contains("Menu:Reset:SecondClick", Printed);
	}

	[Fact]
	public void ExitQuitsOnAClickOrOnEscape()
	{
		var exit = LoadMenuWith<ExitBtn>("Exit");
		// A click and the Escape key each send the exit event and quit, hence the counts of 2.
		Frame(exit);
		Host.Press(KeyCode.Escape);
		Frame();
		Assert.Equal(2, Count("NewDesignEvent Menu:Exit"));
		Assert.Equal(2, Count("Application.Quit"));
	}

	[Fact]
	public void OutsideLinksSendTheirEventAndOpenTheirPage()
	{
		GameObject[] links = null;
		Load("Menu", () => links = new[]
		{
			Button("RateUs").Add<RateUsBtn>().gameObject, Button("Facebook").Add<FollowOnFacebook>().gameObject,
			Button("Twitter").Add<FollowOnTwitterButton>().gameObject, Button("StayInTouch").Add<StayInTouchButton>().gameObject,
		});
		foreach (var link in links)
		{
			Frame(link);
		}
		foreach (var name in new[] { "RateUs", "Facebook", "Twitter", "StayInTouch" })
			Assert.Contains("NewDesignEvent Menu:" + name, Printed);
		Assert.Equal(4, Count("Application.OpenURL https://"));
	}

	[Fact]
	public void ShareWritesTheSpriteAsPngThenSharesIt()
	{
		var path = Path.Combine(Application.persistentDataPath, "screenshot.png");
		// An older text file sits at the target path. The first four bytes read back are the PNG
		// signature, so sharing overwrote that file with the encoded 4 by 2 texture.
		File.WriteAllText(path, "an older copy");
		GameObject share = null;
		Load("Menu", () => share = Button("Share").Add<ShareBtn>("SpriteToShare",
			Sprite.Create(new Texture2D(4, 2, TextureFormat.RGB24, false), new Rect(0, 0, 4, 2), new Vector2(0.5f, 0.5f))).gameObject);
		Frame(share);

		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(path)[..4]);
		Assert.Contains("NativeShare.Share \"Check out Escape Lala!", Printed);
		Assert.Contains(path + " (" + new FileInfo(path).Length + " bytes, image/png)", Printed);
		Sent("Menu:Share");
	}

	[Fact]
	public void DonateIsRemovedOffMobileAndOnMobileIsCanceledUnpaidOrRecordedWhenApproved()
	{
		// Off mobile, the component removes its own button, which == null reports as destroyed.
		Assert.True(LoadMenuWith<Donate>("Donate") == null);

		StartServices();
		Application.isMobilePlatform = true;
		var donate = LoadMenuWith<Donate>("Donate");
		// The first purchase is unapproved, so it is cancelled and records nothing. After
		// ApproveNextPurchase, the second is recorded as a 99 USD donation.
		Frame(donate);
		Sent("Menu:Donate:Canceled");
		Assert.False(UserData.Donated);

		UnityPurchasing.ApproveNextPurchase();
		Frame(donate);
		Assert.True(UserData.Donated);
		Assert.Contains("GameAnalytics.NewBusinessEvent USD 99 inapp Donation Menu", Printed);
		Sent("Menu:Donate:Bought");
	}

	[Fact]
	public void NotificationsPromptOnMobileAndAreRemovedElsewhere()
	{
		Assert.True(LoadMenuWith<GetNotifications>("Notify") == null);

		Application.isMobilePlatform = true;
		var notify = LoadMenuWith<GetNotifications>("Notify");
		Obj("Sound").AddComponent<SoundManager>();
		// The sound is set after loading. Both clicks ring it: the first is refused and the second
		// accepted.
		notify.GetComponent<GetNotifications>().Sound = Clip("bell");
		Frame(notify);
		OneSignal.UserAccepts = true;
		Frame(notify);
		Sent("Menu:GetNotifications:NotAccepted", "Menu:GetNotifications:Accepted");
		Assert.Equal(2, Count("PlayOneShot bell"));
	}

	[Fact]
	public void LoveSceneOpensFromTheMenuAndLeadsBack()
	{
		Host.AddScene("Love", () => Button("Back").AddComponent<BackButtonToMenu>());
		var love = LoadMenuWith<GoToLoveScene>("Love");
		Frame(love);
		Assert.Equal("Love", Scene);
		Sent("Menu:GoToLoveScene");

		Frame(GameObject.Find("Back"));
		Assert.Equal("Menu", Scene);
	}
}
