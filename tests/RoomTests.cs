/*
 * Tests stage 3's room moves, close-up stack and item boxes. Most tests drive the game through
 * command lines and read the room, panels, close-up, items and shown lines that Show prints;
 * others call UpscreenManager, ItemManager and GameManager directly and read their fields. Stage3
 * brings a test to the start of play in room 3, the only room whose right move leads to 4. Waits
 * of 0.8 or 1 game seconds let a room change finish before it is read.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoomTests : GameTest
{
	/// <summary>Stage 3 started, its opening talk closed.</summary>
	static void Stage3()
	{
		Load("Stage03");
		Run("wait 4\nBtnManager.BtnBack");
	}

	[Fact]
	public void ArrowsMoveBetweenRoomsAndLockedDoorsShowTheirCloseUp()
	{
		Stage3();
		Run("BtnManager.BtnMoveRight");
		Assert.Equal("4 Pantry", Shown("room"));
		// Left twice reaches room 1, and centre from there leads to room 0. Room 0 has no left
		// arrow because left there stays put.
		Run("BtnManager.BtnMoveLeft\nBtnManager.BtnMoveLeft\nBtnManager.BtnMoveCenter\nwait 1");
		Assert.Equal("0 Entrance", Shown("room"));
		Assert.Equal("top bottom action move(right center)", Shown("panels"));
		Run("BtnManager.BtnMoveCenter");
		Assert.Equal("Up_Corridor_Door", Shown("close-up"));
		Assert.Equal("共通セリフ 2", Shown("text"));
		// Tapping the door to room 6 before stage 6 shows its locked door.
		Run("BtnManager.BtnBack\nGameManager.OnScrTapMove 6");
		Assert.Equal("Up_Library_Door", Shown("close-up"));
	}

	[Fact]
	public void RoomObjectsOpenToggleAndPlayTheirSounds()
	{
		Stage3();
		// After two presses of book 1, scr04books[1] is listed and scr04books[0] is not.
		Run("GameManager.OnScr03Book\nGameManager.OnScr03UpBook 1\nGameManager.OnScr03UpBook 1\nwait 1");
		Assert.Equal("Up_Scr03_Book", Shown("close-up"));
		Assert.Contains("commonscr03.bookopen", ShownBy("Manager03"));
		Assert.Contains("commonscr03.scr04books[1]", ShownBy("Manager03"));
		Assert.DoesNotContain("commonscr03.scr04books[0]", ShownBy("Manager03"));

		// The bag lid toggles: a second OnScr03UpBag hides bagopen again.
		Run("BtnManager.BtnBack\nGameManager.OnScr03Bag\nGameManager.OnScr03UpBag");
		Assert.Contains("commonscr03.bagopen", ShownBy("Manager03"));
		Run("GameManager.OnScr03UpBag\nBtnManager.BtnBack\nGameManager.OnScr03Generator\nGameManager.OnScr03UpGen");
		Assert.DoesNotContain("commonscr03.bagopen", ShownBy("Manager03"));
		Assert.Contains("commonscr03.genopen", ShownBy("Manager03"));
		Run("BtnManager.BtnBack\nGameManager.OnScr04Drawer\nGameManager.OnUpScr04Drawer");
		Assert.Contains("commonscr04.drawer", ShownBy("Manager03"));
		Run("BtnManager.BtnBack\nGameManager.OnScr05LockerTop\nGameManager.OnScr05UpLockerTopLeft");
		Assert.Contains("commonscr05.lockertopl", ShownBy("Manager03"));
		Run("BtnManager.BtnBack\nGameManager.OnScr02Switch\nGameManager.OnScr02UpSwitch");
		// The switch moves the shown sprite from scr02s[0] to scr02s[1].
		Assert.Contains("commonscr02.scr02s[1]", ShownBy("Manager03"));
		Assert.DoesNotContain("commonscr02.scr02s[0]", ShownBy("Manager03"));
		// OnTopShelf toggles the loft shelf: the first call opens it, and the second leaves
		// nothing listed.
		Run("LoftShelf.OnTopShelf");
		Assert.Equal(new[] { "shelftopopen" }, ShownBy("LoftShelf"));
		Run("LoftShelf.OnTopShelf");
		Assert.Empty(ShownBy("LoftShelf"));
		// Each opening is expected to print its sound's play line.
		foreach (var sound in new[] { "zipper1", "shelfopen", "drawer", "locker" }) Assert.Contains("[audio] play " + sound, Out);
	}

	[Fact]
	public void CloseUpsStackAndBackReturnsOneThenCloses()
	{
		Stage3();
		// Opening the meter from the bag close-up stacks it on top, and the stack is printed
		// bottom first. Room 3's screen_set[3] is hidden while any close-up is open.
		Run("GameManager.OnScr03Bag\nGameManager.OnScr03Meter");
		Assert.Equal("Up_Scr03_Bag Up_Scr03_Meter", Shown("close-up"));
		Assert.DoesNotContain("screen_set[3]", ShownBy("ScreenManager"));
		// Each BtnBack removes one close-up; after the last, room 3's set and its three arrows
		// return.
		Run("BtnManager.BtnBack");
		Assert.Equal("Up_Scr03_Bag", Shown("close-up"));
		Run("BtnManager.BtnBack");
		Assert.Equal("none", Shown("close-up"));
		Assert.Contains("screen_set[3]", ShownBy("ScreenManager"));
		Assert.Equal("top bottom action move(left right center)", Shown("panels"));
	}

	[Fact]
	public void ItemsAreGotSelectedZoomedAndUsed()
	{
		Stage3();
		// Getting the stock item puts it in box 1 and selects it at once, as its _use state shows.
		Run("GameManager.OnScr03Bag\nGameManager.OnScr03UpBag\nGameManager.OnItemStock\nBtnManager.BtnBack\nBtnManager.BtnBack");
		Assert.Equal("item_3_stock none none none none none none none (state item_3_stock_use)", Shown("items"));
		// Selecting the selected box again zooms it into a close-up (_up), and a third selection
		// clears it.
		Run("BtnManager.BtnItemSelect ItemBox1");
		Assert.EndsWith("(state item_3_stock_up)", Shown("items"));
		Assert.Equal("item_3_stock", Shown("close-up"));
		Run("BtnManager.BtnItemSelect ItemBox1");
		Assert.EndsWith("(state none)", Shown("items"));

		// The bag opens on the first OnBag and needs 0.2 s to close after the second.
		Run("ItemBag.OnBag");
		Assert.Contains("bagbase", ShownBy("ItemBag"));
		Run("ItemBag.OnBag\nwait 0.2");
		Assert.DoesNotContain("bagbase", ShownBy("ItemBag"));

		// The stock is used on the sofa in room 2, and the key it yields takes the same first box.
		Run("BtnManager.BtnBack\nBtnManager.BtnItemSelect ItemBox1\nBtnManager.BtnMoveLeft\nGameManager.OnScr02Sofa\nGameManager.OnUpSofaUnderKira");
		Assert.Equal("item_3_key none none none none none none none (state item_3_key_use)", Shown("items"));
		// Using the key on the generator empties every box and the selection with it.
		Run("BtnManager.BtnBack\nBtnManager.BtnBack\nBtnManager.BtnMoveRight\nGameManager.OnScr03Generator\nGameManager.OnUpGenSt03");
		Assert.Equal("none none none none none none none none (state none)", Shown("items"));
		Assert.Contains("[audio] play itemget", Out);
	}

	[Fact]
	public void UpscreenShowChangeBackAndCloseKeepStackAndPositions()
	{
		Load("Stage03");
		var up = Get<UpscreenManager>();
		// Home is the rest position UpscreenManager keeps for a close-up; At is where it stands
		// now.
		Vector3 Home(string name) { return up.positions[up.objects.FindIndex(o => o.name == name)]; }
		Vector3 At(string name) { return Start.Find(name).transform.position; }
		// Half of the 1080 by 1920 screen, since the camera maps world to screen one to one.
		var centre = new Vector3(540, 960, 0);
		var meter = up.objects.FindIndex(o => o.name == "Up_Scr03_Meter");
		// Raising the meter's rest z by 5, in both the kept position and the object, shows that
		// Show keeps a close-up's own z when it centres it.
		up.positions[meter] = up.objects[meter].transform.position += new Vector3(0, 0, 5);

		// Shown close-ups stack in up_data; only the top stands at the centre, and the one below
		// goes back home.
		up.Show("Up_Scr03_Bag");
		up.Show("Up_Scr03_Book");
		up.Show("Up_Scr03_Meter");
		Assert.Equal(new[] { "Up_Scr03_Bag", "Up_Scr03_Book", "Up_Scr03_Meter" }, up.up_data);
		Assert.Equal(("Up_Scr03_Meter", "Up_Scr03_Book"), (up.now_up, up.prev_up));
		Assert.Equal(centre + new Vector3(0, 0, 5), At("Up_Scr03_Meter"));
		Assert.Equal(Home("Up_Scr03_Book"), At("Up_Scr03_Book"));

		// Change swaps the top of the stack and sends the replaced close-up home.
		up.Change("Up_Scr03_Generator");
		Assert.Equal(new[] { "Up_Scr03_Bag", "Up_Scr03_Book", "Up_Scr03_Generator" }, up.up_data);
		Assert.Equal(Home("Up_Scr03_Meter"), At("Up_Scr03_Meter"));
		Assert.Equal(centre, At("Up_Scr03_Generator"));

		// Back pops the top and centres the new top; prev_up becomes empty once only one is left.
		up.Back();
		Assert.Equal(new[] { "Up_Scr03_Bag", "Up_Scr03_Book" }, up.up_data);
		Assert.Equal(("Up_Scr03_Book", "Up_Scr03_Bag"), (up.now_up, up.prev_up));
		Assert.Equal(centre, At("Up_Scr03_Book"));
		Assert.Equal(Home("Up_Scr03_Generator"), At("Up_Scr03_Generator"));
		up.Back();
		Assert.Equal(("Up_Scr03_Bag", ""), (up.now_up, up.prev_up));
		Assert.Equal(centre, At("Up_Scr03_Bag"));

		// Close empties the stack, clears now_up and isUp, and sends the last close-up home.
		up.Close();
		Assert.Empty(up.up_data);
		Assert.Equal(("", false), (up.now_up, up.isUp));
		Assert.Equal(Home("Up_Scr03_Bag"), At("Up_Scr03_Bag"));
	}

	[Fact]
	public void ItemSelectionCyclesMovesAndFullBoxesKeepTheirItems()
	{
		Load("Stage03");
		var item = Get<ItemManager>();
		string Lit() { return string.Join(" ", item.item_box.Select((b, i) => b.transform.Find("ItemSelect").gameObject.activeSelf ? i : -1).Where(i => i >= 0)); }

		// Items a to g fill boxes 0 to 6 without selection (second argument false); h fills box 7
		// and is selected.
		foreach (var name in "abcdefg") item.ItemEnable(name.ToString(), false);
		item.ItemEnable("h");
		Assert.Equal(("h_use", "7"), (item.item_state, Lit()));
		// With all eight boxes full, i is dropped and the boxes keep their items.
		item.ItemEnable("i");
		Assert.Equal("a b c d e f g h", string.Join(" ", item.box_state));

		// Selecting one box cycles it: the first press gives _use, the second _up, and the third
		// clears the state and the light.
		item.ChangeItemState(0);
		Assert.Equal(("a_use", "0"), (item.item_state, Lit()));
		item.ChangeItemState(0);
		Assert.Equal(("a_up", "0"), (item.item_state, Lit()));
		item.ChangeItemState(0);
		Assert.Equal(("", ""), (item.item_state, Lit()));

		// Disabling an item that no box holds changes neither the boxes nor the selection.
		item.ChangeItemState(1);
		item.ItemDisable("z");
		Assert.Equal("a b c d e f g h", string.Join(" ", item.box_state));
		Assert.Equal(("b_use", "1"), (item.item_state, Lit()));
	}

	[Fact]
	public void LeftRightAndCentreFollowTheirTablesAndScreenNamesReadOneDigit()
	{
		Stage3();
		var game = Get<GameManager>();
		var screen = Get<ScreenManager>();
		// Jumps to room s by its two-digit name, moves the given way, runs the wait and returns
		// the room reached; From(3, "right", "") gives 4.
		int From(int s, string way, string wait)
		{
			game.LocationMove("0" + s);
			game.LocationMove(way);
			Run(wait);
			return screen.now_screen;
		}
		var rooms = Enumerable.Range(0, 9).ToArray();
		// Entries are the rooms reached from rooms 0 to 8. Where an entry equals its start, as
		// left from 0 or either way from 6, the move stays put.
		Assert.Equal(new[] { 0, 0, 1, 2, 3, 4, 6, 7, 7 }, rooms.Select(s => From(s, "left", "")));
		Assert.Equal(new[] { 1, 2, 3, 4, 5, 5, 6, 8, 8 }, rooms.Select(s => From(s, "right", "")));
		// Room 0 is skipped because centre there opens a door close-up at stage 3; centre moves
		// need the 0.8 s wait.
		Assert.Equal(new[] { 0, 0, 2, 0, 1, 1, 1, 8 }, rooms.Skip(1).Select(s => From(s, "center", "wait 0.8")));
		// Only one digit of a screen name is read, so Screen_05 and Screen_058 both lead to room
		// 5, which the toolbar labels Locker Room.
		Assert.Equal(5, From(0, "Screen_05", "wait 0.8"));
		Assert.Equal(5, From(0, "Screen_058", "wait 0.8"));
		Assert.Equal("Locker Room", Get<UI_Toolbar>().top.location_label.text);
	}

	[Fact]
	public void DoorsUnlockByStageAndCentreOnTheEntranceDependsOnStage()
	{
		Stage3();
		var game = Get<GameManager>();
		var up = Get<UpscreenManager>();
		string At(int stage, Action tap)
		{
			// At sets the stage number, closes all close-ups, jumps to the entrance and taps. It
			// returns the close-up shown or the room reached.
			GameEngine.stage_num = stage;
			game.UpscreenClose(true);
			game.LocationMove("00");
			tap();
			Run("wait 0.8");
			return up.now_up != "" ? up.now_up : "room " + game.screen.now_screen;
		}
		// Door 2 opens from stage 2, door 3 from 3, door 6 from 6 and door 7 from 7; before that,
		// each tap shows a locked door close-up.
		Assert.Equal("Up_Clear_Door", At(1, () => game.OnScrTapMove(2)));
		Assert.Equal("room 2", At(2, () => game.OnScrTapMove(2)));
		Assert.Equal("Up_Clear_Door", At(2, () => game.OnScrTapMove(3)));
		Assert.Equal("room 3", At(3, () => game.OnScrTapMove(3)));
		Assert.Equal("Up_Library_Door", At(5, () => game.OnScrTapMove(6)));
		Assert.Equal("room 6", At(6, () => game.OnScrTapMove(6)));
		Assert.Equal("Up_Kaidan_Door", At(6, () => game.OnScrTapMove(7)));
		Assert.Equal("room 7", At(7, () => game.OnScrTapMove(7)));

		// Centre on the entrance shows the corridor door at stage 3 and the clear door at 4, and
		// at stage 5 it moves to room 1.
		Assert.Equal("Up_Corridor_Door", At(3, () => game.LocationMove("center")));
		Assert.Equal("Up_Clear_Door", At(4, () => game.LocationMove("center")));
		Assert.Equal("room 1", At(5, () => game.LocationMove("center")));
	}
}
