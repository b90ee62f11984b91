/*
 * Plays out the ending, the score share, the waking eyes and the moving scenery on scenes built in
 * place, then checks component state and the printed log of calls. Builders are callbacks that
 * fill captured locals, so loading again with the same builder replaces those objects and lets a
 * test compare a first run with a repeat one. Run times are picked to fall just before and just
 * after each expected change.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EndTests : Stage
{
	[Fact]
	public void TheEndCountsTheScoreAfterItsSequenceAndAtOnceTheSecondTime()
	{
		// Four coins are found and one is still unspent; the end of this test expects one yellow
		// and three red coin sprites, which leaves the last two of the six empty.
		PlayerPrefs.SetInt("SaveSate-Hints-CoinsFound", 4);
		PlayerPrefs.SetInt("SaveSate-Hints-AvailableCoins", 1);
		Sprite yellow = new Sprite(), red = new Sprite();
		SpriteRenderer[] coins = null;
		TextMesh score = null, text = null;
		AudioSource music = null;
		void Build(Game g)
		{
			// One inactive object is handed to both ScoreBoard and End under the same field name,
			// so the two components share it.
			var insurance = Obj("Insurance", active: false);
			coins = Enumerable.Range(0, 6).Select(i => Obj("Coin" + i).AddComponent<SpriteRenderer>()).ToArray();
			var board = Obj("Board").Add<ScoreBoard>("coins", coins, "CoinYellow", yellow, "CoinRed", red,
				"scoreTxt", score = Obj("Score").AddComponent<TextMesh>(), "_scoreBoardFinishInsurance", insurance);
			music = Obj("Music").AddComponent<AudioSource>();
			text = Obj("End").AddComponent<TextMesh>();
			text.color = new Color(1, 1, 1, 0);
			text.gameObject.Add<End>("musics", new[] { music }, "musicsToEnables", new AudioSource[0], "scoreBoard", board,
				"_scoreBoardFinishInsurance", insurance);
		}
		var g = LoadGame(Build);
		Frame();
		Assert.False(g.Cog.GetComponent<SpriteRenderer>().enabled);
		Host.Run(1.5f);
		Assert.InRange(music.volume, 0.1f, 0.9f);
		Host.Run(1.5f);
		Assert.Equal(0, music.volume);
		// At 7.5 seconds the text has faded in and the board has moved to y 10, but no score is
		// written yet; the score appears by 10 seconds.
		Host.Run(4.5f);
		Assert.Equal(1, text.color.a);
		Assert.Equal(10, GameObject.Find("Board").transform.localPosition.y);
		Assert.Null(score.text);
		Host.Run(2.5f);
		Assert.Equal("Score: 11/30", score.text);
		Assert.Equal(new[] { yellow, red, red, red, null, null }, coins.Select(c => c.sprite));
		Assert.True(g.Cog.GetComponent<SpriteRenderer>().enabled);

		// A second run with the same saved values shows the same score within three frames, with
		// no time run.
		LoadGame(Build);
		Frame();
		Frame();
		Frame();
		Assert.Equal("Score: 11/30", score.text);
	}

	[Fact]
	public void SharingTheScoreCapturesTheScreenAndRestoresTheScene()
	{
		GameObject hand = null, cover = null, share = null;
		Load("Game", () =>
		{
			hand = Obj("Hand");
			cover = Obj("Cover", active: false);
			share = Button("Share");
			share.Add<ShareScoreButton>("_lakeLadyHandToHide", hand, "_HookToHide", Obj("Hook"), "_HoleCoverToShow", cover, "_LogoToShow", Obj("Logo", active: false));
		});
		// Sharing first writes screenshot.png under persistentDataPath, and the size in the
		// printed message is read back from that file. After the capture the hand is shown again
		// and the cover is hidden.
		Frame(share);
		var png = Path.Combine(Application.persistentDataPath, "screenshot.png");
		Assert.Contains("NativeShare.Share \"I managed to escape! What about you?", Printed);
		Assert.Contains(png + " (" + new FileInfo(png).Length + " bytes", Printed);
		Active(true, hand);
		Active(false, cover);

		// Calling Screenshot directly needs two frames before its share is printed, and it leaves
		// a second png beside the first.
		share.GetComponent<ShareScoreButton>().Screenshot();
		Frame();
		Frame();
		Assert.Contains("NativeShare.Share \"Test text\"", Printed);
		Assert.Equal(2, Directory.GetFiles(Application.persistentDataPath, "*.png").Length);
		share.GetComponent<ShareScoreButton>().Clear_SavedScreenShots();
		Assert.Empty(Directory.GetFiles(Application.persistentDataPath));
	}

	[Fact]
	public void TheEyesOpenLongerTheFirstTimeAndOnlyThenEnableTheColliders()
	{
		BoxCollider2D door = null;
		GameObject top = null;
		void Build()
		{
			top = Obj("Top");
			door = Obj("Door").AddComponent<BoxCollider2D>();
			door.enabled = false;
			Obj("Eyes").Add<Awaking>("top", top.transform, "bottom", Obj("Bottom").transform, "toEnable", new[] { door });
		}
		Load("Game", Build);
		Frame();
		// On the first opening the top lid is at 0.8 of its height after 1.1 seconds. The door
		// stays off until some point between 3.4 and 3.6 seconds, when the lid has shrunk to 0.
		Host.Run(1.1f);
		Assert.Equal(0.8f, top.transform.localScale.y, 3);
		Host.Run(2.3f);
		Assert.False(door.enabled);
		Host.Run(0.2f);
		Assert.True(door.enabled);
		Assert.Equal(0, top.transform.localScale.y);

		// Build turns the door off again on every load, so finding it on after 1.05 seconds shows
		// that the repeat opening is shorter and still enables it.
		Load("Game", Build);
		Frame();
		Host.Run(1.05f);
		Assert.True(door.enabled);
	}

	[Fact]
	public void TheSceneryChangesAsFramesRun()
	{
		Screen.width = 1024;
		Screen.height = 768;
		GameObject chest = null, cloud = null, dragon = null, floater = null, shaker = null, sun = null, follower = null;
		Light fire = null, pulse = null;
		SpriteRenderer overlay = null;
		MeshRenderer label = null;
		Camera camera = null;
		Load("Game", () =>
		{
			camera = Obj("Camera").AddComponent<Camera>();
			camera.gameObject.AddComponent<CameraManager>();
			(chest = Obj("Chest")).AddComponent<Chest>();
			(cloud = Obj("Cloud")).AddComponent<Cloud>();
			(dragon = Obj("Dragon")).AddComponent<Dragon>();
			(floater = Obj("Floater")).AddComponent<Floater>();
			(shaker = Obj("Shaker")).AddComponent<Shaking>();
			(sun = Obj("Sun")).AddComponent<SunStone>();
			fire = Obj("Fire").AddComponent<Light>();
			fire.gameObject.Add<DancingFire>("_light", fire);
			pulse = Obj("Pulse").AddComponent<Light>();
			pulse.gameObject.Add<LightChanger>("_light", pulse);
			overlay = Obj("Overlay").AddComponent<SpriteRenderer>();
			Obj("Lighter").Add<RoomLighter>("toLight", overlay);
			follower = Obj("Follower", x: 5);
			follower.Add<FollowCamera>("camera", camera.transform);
			Obj("Mouse").Add<MouseManager>("_clickWavePrefab", Host.Asset(new GameObject("Wave")), "_camera", camera);
			label = Obj("Label").AddComponent<MeshRenderer>();
			label.gameObject.Add<SortingLayerExposer>("SortingLayerName", "Front", "SortingOrder", 3);
		});
		Assert.Equal("Front", label.sortingLayerName);
		Assert.Equal(3, label.sortingOrder);
		// At 1024 by 768 with orthographic size 54, the view is 108 units high, which is 7.11
		// pixels per unit. The mouse at x 612 is 100 pixels right of centre, so 100 / 7.11 =
		// 14.0625 units, the wave's x asserted below, with the camera at x 0.
		Input.mousePosition = new Vector3(612, 384, 0);
		Frame(camera.gameObject);
		Assert.Equal(54, camera.orthographicSize, 3);
		Assert.Equal(camera.transform, GameObject.Find("Wave").transform.parent);
		Assert.Equal(14.0625f, GameObject.Find("Wave").transform.position.x, 3);

		Host.Run(0.5f);
		Assert.NotEqual(1, chest.transform.localScale.x);
		Assert.NotEqual(0, shaker.transform.localPosition.x);
		Assert.InRange(fire.intensity, 0.8f, 1.5f);
		// Moving the camera to x 10 moves the follower to 15, so it keeps the 5-unit offset it was
		// built with.
		camera.transform.position = new Vector3(10, 0, 0);
		Host.Run(1.1f);
		Assert.Equal(15, follower.transform.position.x);
		Assert.Equal(1, chest.transform.localScale.x);
		Assert.Equal(0, overlay.color.a);
		Assert.InRange(floater.transform.localPosition.y, -4.9f, -0.1f);
		Assert.InRange(sun.transform.localPosition.y, 0.1f, 4.9f);
		Assert.InRange(pulse.intensity, 1.01f, 1.49f);
		fire.gameObject.SetActive(false);
		Assert.Equal(0.8f, fire.intensity);

		// After 15.6 seconds in all, the dragon has finished its pass and sits inactive at x -100,
		// while the cloud stays within its bounds.
		Host.Run(14);
		Active(false, dragon);
		Assert.Equal(-100, dragon.transform.localPosition.x);
		Assert.InRange(cloud.transform.localPosition.y, 25, 44);
		Assert.InRange(cloud.transform.localPosition.x, -99, 99);
	}
}
