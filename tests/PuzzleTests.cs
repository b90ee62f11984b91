/*
 * Checks each puzzle in the game scene by clicking, toggling objects and running time: the library
 * books, the mouse-hole gems and mirror, the rainbow stone, the dragged knot, the tablet, the
 * underwater air limit and the drum. Builders hand the components their objects by field name.
 * Assertions read activity, positions, and the printed sounds and events.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests : Stage
{
	[Fact]
	public void TheLibraryOpensOnceTheTargetBooksMatch()
	{
		GameObject[] books = null, slots = null;
		GameObject inBook = null, outBook = null, wall = null, stairs = null;
		var g = LoadGame(g =>
		{
			// The target books are all three, so the library is solved only once Blue is switched
			// on while Red and Green stay on.
			books = new[] { Obj("Red"), Obj("Blue", active: false), Obj("Green") };
			inBook = Obj("In", active: false);
			outBook = Obj("Out");
			wall = Obj("Wall");
			stairs = Obj("Stairs", active: false);
			var library = Obj("Library", g.Start);
			slots = books.Select(book => Button(book.name + "Slot", library).Add<ToggleObjectsOnClick>("toToggle", new[] { book }).gameObject).ToArray();
			library.Add<Library>("targetBooks", books, "inBooks", new[] { inBook }, "outBooks", new[] { outBook }, "toDisable", new[] { wall },
				"toEnable", new[] { stairs }, "_riddleSolvedSound", Clip("solved"));
		});
		Frame();
		Frame(slots[0]);
		Frame(slots[0]);
		Active(true, books[0]);
		Assert.DoesNotContain("solved", Printed);

		// Turning Blue on solves the puzzle: the sound plays, movement stops and the hourglass
		// shows. From then on, a click on the red slot no longer toggles Red.
		Frame(slots[1]);
		Assert.Contains("PlayOneShot solved", Printed);
		Assert.False(g.Cameras.IsMovementEnabled);
		Assert.True(g.Cameras.IsShowHourglass);
		Frame(slots[0]);
		Active(true, books[0]);

		// After 0.75 seconds the in and out books have swapped. After 1.5 seconds movement
		// returns, the wall is gone and the stairs are shown. Three more seconds let the periodic
		// save record the stairs.
		Host.Run(0.75f);
		Active(true, inBook);
		Active(false, outBook);
		Host.Run(0.75f);
		Assert.True(g.Cameras.IsMovementEnabled);
		Active(false, wall);
		Active(true, stairs);
		Sent("Game:LibraryMiniGame:Finished");
		Host.Run(3);
		Assert.Equal(1, PlayerPrefs.GetInt("SaveState:Stairs"));
	}

	[Fact]
	public void TheOuterGemsFollowTheInnerOnesReversedUnderTheMirror()
	{
		var inner = new GameObject[4];
		var outer = new GameObject[4];
		GameObject mirror = null;
		Load("Game", () =>
		{
			for (var i = 0; i < 4; i++)
			{
				inner[i] = Obj("In" + i, active: i == 0);
				outer[i] = Obj("Out" + i, active: false);
			}
			mirror = Obj("Mirror", active: false);
			Obj("MouseHole").Add<MouseHole>("inHoleGem", inner, "outHoleGem", outer, "topMirror", mirror);
		});
		Frame();
		Active(true, outer[0]);

		// With the mirror on, the inner gems are reversed, so In0 becomes In3. Turning In1 on as
		// well gives inner 1 and 3, and the outer gems mirror that as index 3 - i, giving 2 and 0.
		mirror.SetActive(true);
		Frame();
		Assert.Equal(new[] { false, false, false, true }, inner.Select(gem => gem.activeSelf));
		inner[1].SetActive(true);
		Frame();
		Assert.Equal(new[] { true, false, true, false }, outer.Select(gem => gem.activeSelf));
	}

	[Fact]
	public void EachGemItemIsPlacedInTheStoneAndAllOfThemShowTheBridgeOnce()
	{
		GameObject red = null, blue = null, rope = null, redStone = null, blueStone = null, bridge = null, stone = null;
		var g = LoadGame(g =>
		{
			red = Obj("RedItem", g.Items);
			blue = Obj("BlueItem", g.Items);
			rope = Obj("RopeItem", g.Items);
			redStone = Obj("RedStone", active: false);
			blueStone = Obj("BlueStone", active: false);
			bridge = Obj("Bridge", active: false);
			stone = Button("Stone", g.Start);
			stone.Add<RainbowStone>("itemStoneGems", new[]
			{
				Record(typeof(RainbowStone), "ItemStoneGemPair", "ItemGem", red, "StoneGem", redStone),
				Record(typeof(RainbowStone), "ItemStoneGemPair", "ItemGem", blue, "StoneGem", blueStone),
			}, "rainbowBridge", bridge, "_rainbowSound", Clip("rainbow"));
		});
		Frame();
		// The rope has no stone gem, so it is ignored. Red and blue each light their own stone gem
		// and use up the item, and the bridge appears only after both.
		g.Bar.Selected = rope;
		Frame(stone);
		Active(false, redStone);

		g.Bar.Selected = red;
		Frame(stone);
		Active(false, red);
		Active(true, redStone);
		Active(false, bridge);

		g.Bar.Selected = blue;
		Frame(stone);
		Active(true, bridge);
		// Once complete, the bridge stays hidden after being hidden, and its sound has played only
		// once.
		bridge.SetActive(false);
		Frame();
		Active(false, bridge);
		Assert.Equal(1, Count("PlayOneShot rainbow"));
	}

	[Fact]
	public void TheDraggedKnotMovesItsRopesAndStopsOnItsBound()
	{
		GameObject knot = null, part = null, horizontal = null, vertical = null;
		Load("Game", () =>
		{
			Obj("Camera").AddComponent<Camera>().orthographicSize = 54;
			knot = Obj("Knot");
			part = Button("Part", knot);
			part.AddComponent<KnotRopePart>();
			horizontal = Obj("Horizontal");
			vertical = Obj("Vertical");
			knot.Add<KnotRope>("horizontal", horizontal.transform, "vertical", vertical.transform);
		});
		// The drag starts at screen centre. The asserts imply 10 pixels per unit: 200 pixels right
		// and 100 down put the knot at (20, -10), and each rope follows on one axis. A further 200
		// pixels would give 40, but the knot stops at its bound of 30. After release, the mouse no
		// longer moves it.
		Input.mousePosition = new Vector3(960, 540, 0);
		Frame(part);
		Input.mousePosition = new Vector3(1160, 440, 0);
		Frame();
		Assert.Equal(20, knot.transform.position.x, 3);
		Assert.Equal(-10, knot.transform.position.y, 3);
		Assert.Equal(20, vertical.transform.position.x, 3);
		Assert.Equal(-10, horizontal.transform.position.y, 3);

		Input.mousePosition = new Vector3(1360, 440, 0);
		Frame();
		Assert.Equal(30, knot.transform.position.x, 3);
		Host.Release();
		Input.mousePosition = new Vector3(960, 540, 0);
		Frame();
		Frame();
		Assert.Equal(30, knot.transform.position.x, 3);
	}

	[Fact]
	public void TheTabletSwapsEachTogglesChildrenWithASoundEach()
	{
		GameObject tablet = null;
		var toggles = new Transform[2];
		Load("Game", () =>
		{
			Obj("Sound").AddComponent<SoundManager>();
			for (var i = 0; i < 2; i++)
			{
				toggles[i] = Obj("Toggle" + i).transform;
				Obj("On", toggles[i].gameObject);
				Obj("Off", toggles[i].gameObject, false);
			}
			tablet = Button("Tablet");
			tablet.Add<TabletButton>("toggles", toggles, "_clickSound", Clip("tick"));
		});
		// One click swaps both toggles' On and Off children, with one tick per toggle.
		Frame(tablet);
		Assert.All(toggles, t => Assert.False(t.GetChild(0).gameObject.activeSelf));
		Assert.All(toggles, t => Assert.True(t.GetChild(1).gameObject.activeSelf));
		Assert.Equal(2, Count("PlayOneShot tick"));
	}

	[Fact]
	public void UnderwaterWithoutTheHeartSendsBackWhenTheAirRunsOut()
	{
		GameObject heart = null, water = null;
		var g = LoadGame(g =>
		{
			heart = Obj("Heart", active: false);
			water = Obj("Water", active: false);
			water.Add<NoAir>("underWaterHeart", heart, "airTime", 2f, "returnTo", g.Start.transform, "_outOfWaterSound", Clip("gasp"));
		});
		Frame();
		g.Cameras.MoveToRoomImmediately(g.Hall.transform);
		// With the heart worn, 2.5 seconds under water exceed the 2 seconds of air with no effect.
		// Without the heart, reactivating the water restarts the count: the water is still on at
		// 1.9 seconds and off by 2.1 with a gasp. A second later the camera is back in the start
		// room.
		heart.SetActive(true);
		water.SetActive(true);
		Host.Run(2.5f);
		Active(true, water);

		heart.SetActive(false);
		water.SetActive(false);
		water.SetActive(true);
		Host.Run(1.9f);
		Active(true, water);
		Host.Run(0.2f);
		Active(false, water);
		Assert.Contains("PlayOneShot gasp", Printed);
		Host.Run(1);
		Assert.Equal(g.Start.GetComponent<Room>(), g.Cameras.ActiveRoom);
	}

	[Fact]
	public void TheDrumBouncesAndFlashesAndRestartsOnAQuickTap()
	{
		GameObject drum = null;
		Load("Game", () =>
		{
			Obj("Sound").AddComponent<SoundManager>();
			drum = Button("Drum");
			drum.Add<Drum>("_drumSound", Clip("boom"));
		});
		var look = drum.GetComponent<SpriteRenderer>();
		// A tap bounces the drum above scale 1.1 and lowers its blue. A second tap during the
		// bounce resets both at once and starts again, and that bounce has ended by 0.3 seconds.
		Frame(drum);
		Host.Run(0.05f);
		Assert.True(drum.transform.localScale.x > 1.1f);
		Assert.True(look.color.b < 0.5f);

		Frame(drum);
		Assert.Equal(1, drum.transform.localScale.x);
		Assert.Equal(1, look.color.b);
		Host.Run(0.1f);
		Assert.True(drum.transform.localScale.x > 1.1f);
		Host.Run(0.2f);
		Assert.Equal(1, drum.transform.localScale.x);
		Assert.Equal(1, look.color.b);
		Assert.Equal(2, Count("PlayOneShot boom"));
	}
}
