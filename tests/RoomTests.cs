/*
 * Moves between rooms through doors, the back and cog buttons and Escape. Also covers the item
 * bar's packing, selection and mixing, the flight of newly obtained items, and the periodic save
 * with its restore. Each builder adds only the objects its test needs to the game LoadGame
 * creates, and a second LoadGame with the same builder checks what the save brings back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RoomTests : Stage
{
	[Fact]
	public void ADoorOpenedWithItsItemMovesToItsRoomAndBackReturns()
	{
		GameObject key = null, closed = null, open = null, door = null;
		var g = LoadGame(g =>
		{
			key = Obj("KeyItem", g.Items);
			key.AddComponent<Item>();
			closed = Obj("Closed", g.Start);
			open = Obj("Open", g.Start, false);
			door = Button("Door", g.Start);
			door.Add<MoveToRoomOnClick>("targetRoom", g.Hall.transform, "withItem", key, "toDisable", new[] { closed }, "toEnable", new[] { open },
				"sound", Clip("creak"), "sendEvent", true);
		});
		Frame();
		Frame(door);
		Active(true, closed);

		g.Bar.Selected = key;
		// With the key selected, the door swaps its closed and open objects, plays its sound, and
		// sends an event naming room, door and item. Movement is locked for the move. By 1.75
		// seconds the hall is active, its cog collider is off and the music is at 0.8.
		Frame(door);
		Host.Run(0.25f);
		Assert.False(g.Cameras.IsMovementEnabled);
		Active(false, closed);
		Active(true, open);
		Assert.Contains("PlayOneShot creak", Printed);
		Sent("Game:Click:Start-Door-with-KeyItem");

		Host.Run(1.5f);
		Assert.True(g.Cameras.IsMovementEnabled);
		Assert.Equal(g.Hall.GetComponent<Room>(), g.Cameras.ActiveRoom);
		Assert.False(g.Cog.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(0.8f, g.Music.volume, 3);

		Frame(g.Back);
		Host.Run(1);
		Assert.Equal(g.Start.GetComponent<Room>(), g.Cameras.ActiveRoom);
	}

	[Fact]
	public void ADoorIgnoresAnyOtherItemAndAnInstantOneJumps()
	{
		GameObject stick = null, door = null;
		SpriteRenderer hourglass = null;
		var g = LoadGame(g =>
		{
			stick = Obj("StickItem", g.Items);
			stick.AddComponent<Item>();
			door = Button("Door", g.Start);
			door.Add<MoveToRoomOnClick>("targetRoom", g.Hall.transform, "instant", true, "toDisable", new GameObject[0], "toEnable", new GameObject[0], "sendEvent", true);
			hourglass = Obj("Hourglass").AddComponent<SpriteRenderer>();
			hourglass.gameObject.AddComponent<Hourglass>();
		});
		Frame();
		g.Bar.Selected = stick;
		// With an item selected, this door ignores the click, so no room has become active yet.
		Frame(door);
		Assert.Null(g.Cameras.ActiveRoom);

		// The second click jumps the camera straight to x 99.9, and its event names no item.
		Frame(door);
		Assert.Equal(99.9f, g.Camera.transform.position.x, 3);
		Sent("Game:Click:Start-Door");

		Assert.False(hourglass.enabled);
		// Disabling movement with true shows the hourglass on the next frame and turns off the
		// hint button's collider.
		g.Cameras.DisableMovement(true);
		Frame();
		Assert.True(hourglass.enabled);
		Assert.False(g.HintButton.GetComponent<BoxCollider2D>().enabled);
	}

	[Fact]
	public void TheCogSavesAndLeavesForTheMenuAndEscapeStepsBackFirst()
	{
		Host.AddScene("Menu", () => { });
		var g = LoadGame(g => Fields.Set(g.Hall.GetComponent<Room>(), "_isCogButtonHidden", false));
		Frame();
		g.Cameras.MoveToRoomImmediately(g.Hall.transform);
		// Escape in the hall steps back to the start room instead of leaving. With movement
		// disabled, Escape does nothing.
		Host.Press(KeyCode.Escape);
		Frame();
		Host.Run(1);
		Assert.Equal(g.Start.GetComponent<Room>(), g.Cameras.ActiveRoom);

		g.Cameras.DisableMovement(true);
		Host.Press(KeyCode.Escape);
		Frame();
		Assert.Equal("Game", SceneManager.GetActiveScene().name);

		g.Cameras.EnableMovement();
		Frame();
		// The cog saves the current room, Start, and leaves for the menu. From the start room
		// Escape leaves too, so the event count is 2.
		Frame(g.Cog);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Equal("Start", PlayerPrefs.GetString("SaveSate-Camera-Room"));

		LoadGame();
		Frame();
		Host.Press(KeyCode.Escape);
		Frame();
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Equal(2, Count("NewDesignEvent Game:BackToMenu"));
	}

	[Fact]
	public void ItemsArePackedAndAClickSelectsDeselectsOrIsClearedElsewhere()
	{
		GameObject key = null, hook = null;
		var g = LoadGame(g =>
		{
			key = Button("KeyItem", g.Items);
			key.AddComponent<Item>();
			Obj("RopeItem", g.Items, false);
			hook = Obj("HookItem", g.Items);
			hook.AddComponent<Item>();
		});
		Frame();
		// The inactive rope takes no slot, so the hook packs into the second slot at x 10.
		Assert.Equal(10, hook.transform.localPosition.x);

		Frame(key);
		Assert.Equal(key, g.Bar.Selected);
		Frame();
		// The label shows the item's name without its Item suffix, and the marker sits over the
		// item. A second click deselects, and a click on the camera clears a selection too.
		Assert.Equal("Key", g.SelectedText.text);
		Active(true, g.Selection);
		Assert.Equal(key.transform.position.x, g.Selection.transform.position.x);

		Frame(key);
		Frame();
		Assert.Null(g.Bar.Selected);
		Active(false, g.Selection);

		Frame(key);
		Host.Run(0.1f);
		Frame(g.Camera);
		Assert.Null(g.Bar.Selected);
	}

	[Fact]
	public void AnItemClickedWhileItsMixIsSelectedGivesTheirResult()
	{
		GameObject stick = null, hook = null, hookStick = null;
		var g = LoadGame(g =>
		{
			stick = Button("StickItem", g.Items);
			stick.Add<Item>("disableSound", Clip("gone"));
			hookStick = Button("HookStickItem", g.Items, false);
			hookStick.Add<Item>("enableSound", Clip("new"));
			hook = Button("HookItem", g.Items);
			hook.Add<Item>("mixWith", stick, "mixResult", hookStick, "disableSound", Clip("gone"));
		});
		Frame();
		Frame(stick);
		Host.Run(0.1f);
		// Clicking the hook with the stick selected mixes them. Both items go, each with its
		// disable sound, and the result appears with its enable sound. The result then takes the
		// first slot at x 0 and shows the new-item marker.
		Frame(hook);
		Active(false, stick, hook);
		Active(true, hookStick);
		Assert.Equal(2, Count("PlayOneShot gone"));
		Assert.Equal(1, Count("PlayOneShot new"));
		Frame();
		Assert.Equal(0, hookStick.transform.localPosition.x);
		Active(true, g.NewItem);
	}

	[Fact]
	public void AnObtainedItemFliesInFromItsSource()
	{
		GameObject gem = null, gemItem = null;
		var sprite = new Sprite();
		var g = LoadGame(g =>
		{
			gem = Obj("Gem", g.Start, x: 20, y: 5);
			gem.AddComponent<SpriteRenderer>().sprite = sprite;
			gemItem = Button("GemItem", g.Items, false);
			gemItem.Add<Item>("obtainedFrom", gem);
		});
		Frame();
		// Activating the item sends a copy flying from the gem's position with the gem's sprite,
		// while the item itself is hidden. The copy shrinks in flight, and by 0.55 seconds it has
		// landed at the item's height; the item then shows and the new-item marker comes on.
		gemItem.SetActive(true);
		Active(true, g.Flying);
		Assert.Equal(20, g.Flying.transform.position.x);
		Assert.Equal(sprite, g.Flying.GetComponent<SpriteRenderer>().sprite);
		Frame();
		Assert.False(gemItem.GetComponent<SpriteRenderer>().enabled);
		Host.Run(0.25f);
		Assert.InRange(g.Flying.transform.localScale.x, 0.01f, 0.99f);
		Active(false, g.NewItem);

		Host.Run(0.3f);
		Active(false, g.Flying);
		Assert.True(gemItem.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(gemItem.transform.position.y, g.Flying.transform.position.y, 3);
		Active(true, g.NewItem);
	}

	[Fact]
	public void TheGameIsSavedEveryThreeSecondsUnlessLockedAndComesBackOnLoad()
	{
		GameObject chest = null, key = null;
		void Build(Game g)
		{
			chest = Obj("Chest", g.Hall);
			key = Obj("KeyItem", g.Items, false);
			key.Add<Item>("enableSound", Clip("got"));
		}
		var g = LoadGame(Build);
		Frame();
		// After a reset, the first save comes between 2.9 and 3.1 seconds.
		StateSaver.Reset();
		Host.Run(2.9f);
		Assert.False(StateSaver.StateAvailable);
		Host.Run(0.2f);
		Assert.True(StateSaver.StateAvailable);

		g.Cameras.MoveToRoomImmediately(g.Hall.transform);
		// While movement is disabled, the hidden chest is not written, so its saved flag stays 1.
		// Re-enabling movement saves it as 0 on the next frame.
		g.Cameras.DisableMovement(false);
		chest.SetActive(false);
		key.SetActive(true);
		g.Hints.CoinCollected();
		Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("SaveState:Rooms:Hall:Chest"));
		g.Cameras.EnableMovement();
		Frame();
		Assert.Equal(0, PlayerPrefs.GetInt("SaveState:Rooms:Hall:Chest"));

		// The reload restores the hidden chest, the key with a single got sound, the hall with the
		// camera at x 99.9, movement enabled and the one collected coin.
		g = LoadGame(Build);
		Frame();
		Active(false, chest);
		Active(true, key);
		Assert.Equal(1, Count("PlayOneShot got"));
		Assert.Equal(99.9f, g.Camera.transform.position.x, 3);
		Assert.Equal(g.Hall.GetComponent<Room>(), g.Cameras.ActiveRoom);
		Assert.False(g.Cog.GetComponent<BoxCollider2D>().enabled);
		Assert.True(g.Cameras.IsMovementEnabled);
		Assert.Equal(1, g.Hints.CoinsFound);
		Assert.Equal(1, g.Hints.AvailableCoins);
	}
}
