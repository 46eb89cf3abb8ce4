// The scenes: each builder makes the objects a scene file would hold, with blank placeholders for art, and sets the references an inspector would set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EscapeSystem;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Builders registered with Host under scene names. Each one creates the scene's objects and then
/// wires their serialized fields, mostly by reflection: Start.Fields lists the fields, and
/// field-path strings such as "st01up.benchice" pick out the values.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// There is one name per Screen_0i made in Stage. The names are assigned in index order, so
	/// Rooms[i] names Screen_0i.
	/// </summary>
	static readonly string[] Rooms = { "Entrance", "Corridor", "Office", "Generator Room", "Pantry", "Locker Room", "Library", "Stairs", "Loft" };

	/// <summary>
	/// Each entry becomes a child of the UpscreenManager. Stage parks it off-screen at its own x.
	/// </summary>
	static readonly string[] UpNames =
	{
		"Up_Text", "Up_5_light", "Up_Clear_Door", "Up_Corridor_Door", "Up_Kaidan_Door", "Up_Library_Door", "Up_Scr00_Bench", "Up_Scr00_BenchUp",
		"Up_Scr00_Entrance", "Up_Scr00_Gluttonous", "Up_Scr00_Input", "Up_Scr01_Input", "Up_Scr01_Shelf", "Up_Scr02_Desk", "Up_Scr02_DoorInput",
		"Up_Scr02_PC", "Up_Scr02_PCUp", "Up_Scr02_Shelf", "Up_Scr02_Sofa", "Up_Scr02_Switch", "Up_Scr03_Bag", "Up_Scr03_Book", "Up_Scr03_GenRoot",
		"Up_Scr03_Generator", "Up_Scr03_GeneratorBtns", "Up_Scr03_Meter", "Up_Scr03_PhoneScr", "Up_Scr04_Bag", "Up_Scr04_Drawer",
		"Up_Scr04_DrawerInput", "Up_Scr04_Wall", "Up_Scr05_LockerAbove", "Up_Scr05_LockerUnder", "Up_Scr05_Poster", "Up_Scr05_Radio",
		"Up_Scr06_Clock", "Up_Scr06_Input", "Up_Scr06_NewsPaper", "Up_Scr06_Shelf",
	};

	/// <summary>
	/// Each entry becomes a child of the "Common" object under the close-up manager. The items are
	/// parked after the close-ups.
	/// </summary>
	static readonly string[] ItemNames =
	{
		"item_1_adhesive_01", "item_1_adhesive_02", "item_1_adhesive_03", "item_1_adhesive_04", "item_1_gluttonous", "item_1_handle_01",
		"item_2_case", "item_2_cd", "item_2_code_m", "item_2_notes", "item_3_key", "item_3_stock", "item_4_detergent", "item_4_key",
		"item_4_match", "item_4_tin_01", "item_4_tin_02", "item_4_tin_03", "item_4_tin_04", "item_4_tin_05", "item_5_battery",
		"item_5_light", "item_5_notes", "item_5_notes_01", "item_5_notes_02", "item_5_scissors", "item_6_shovel", "item_6_sumaho",
		"item_7_card_key", "item_7_cloth_01", "item_7_cloth_02", "item_7_crank_m", "item_7_key",
	};

	/// <summary>
	/// Counter for Place. Common resets it to 0, so the collider layout of each scene starts again
	/// at the first spot.
	/// </summary>
	static int slot;

	public static void Register()
	{
		for (int n = 1; n <= 8; n++)
		{
			// The copy gives each lambda its own stage number. The loop variable alone is shared
			// by all closures, so every one would see its final value, 9.
			int stage = n;
			Scene("Stage0" + n, () => Stage(stage));
		}
		Scene("Openning", Openning);
		Scene("Select", Select);
		Scene("NormalEnd", () => { Common(); Fill(Add<NormalEnd>("NormalEnd"), "frames=2"); });
		Scene("HalfEnd", () => { Common(); Fill(Add<HalfEnd>("HalfEnd"), "texts=4"); });
		Scene("TrueEnd", () => { Common(); Fill(Add<TrueEnd>("TrueEnd"), "frames=3"); });
		Scene("Result", Result);
		Scene("Title", Title);
		Scene("Keyboard", Keyboard);
	}

	/// <summary>Registers a builder; as a scene file does, it leaves no serialized string of the scripts null.</summary>
	static void Scene(string name, Action build)
	{
		Host.RegisterScene(name, () =>
		{
			build();
			// This runs after the builder, so it also reaches components the builder added itself.
			// Only components from the game's own assembly get their strings filled.
			foreach (var c in Start.Components().Where(c => c.GetType().Assembly == typeof(GameManager).Assembly)) Strings(c);
		});
	}

	/// <summary>
	/// Null string fields become "", and existing strings are kept. Recursion goes only into
	/// non-null [Serializable] classes of the game, not into list entries.
	/// </summary>
	static void Strings(object o)
	{
		foreach (var f in Start.Fields(o.GetType()))
		{
			var v = f.GetValue(o);
			if (f.FieldType == typeof(string) && v == null) f.SetValue(o, "");
			else if (v != null && Start.Nested(f.FieldType)) Strings(v);
		}
	}

	/// <summary>What every scene has: the main camera and the audio object. Returns the camera.</summary>
	static GameObject Common()
	{
		slot = 0;
		Obj("AudioController").AddComponent<AudioController>();
		var cam = Obj("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam;
	}

	static void Stage(int n)
	{
		var cam = Common();
		var uicam = Obj("UI Camera");
		uicam.tag = "UICamera";
		uicam.AddComponent<Camera>();

		var screen = Add<ScreenManager>("ScreenManager");
		screen.screen_set = new List<GameObject>();
		for (int i = 0; i < 9; i++)
		{
			var room = Obj("Screen_0" + i, screen);
			// Screen_00 sits at the origin and the others wait at y 4000, spaced by x. For
			// example, Screen_03 goes to (3600, 4000).
			room.transform.localPosition = new Vector3(i * 1200, i == 0 ? 0 : 4000);
			screen.screen_set.Add(room);
		}
		screen.screen_name = Rooms.ToList();
		screen.blocker = Obj("ScreenBlocker", screen, false);
		// The first two entries start hidden and the third starts shown.
		screen.kuniku = new[] { Obj("kuniku[0]", screen, false), Obj("kuniku[1]", screen, false), Obj("kuniku[2]", screen) };

		// Close-ups wait far from the manager, which moves the one shown onto its own position.
		var up = Add<UpscreenManager>("UpscreenManager");
		up.transform.position = new Vector3(540, 960);
		var common = Obj("Common", up);
		int k = 0;
		// k keeps counting across both loops, so no two objects share a spot. The 39 close-ups
		// take x 10000 to 10380, and the 33 items take 10390 to 10710.
		foreach (var name in UpNames) Obj(name, up).transform.position = new Vector3(10000 + 10 * k++, 10000);
		foreach (var name in ItemNames) Obj(name, common).transform.position = new Vector3(10000 + 10 * k++, 10000);
		up.blocker = Obj("Blocker", up, false);
		up.allblocker = Obj("All_Block", up, false);
		up.limiter = Obj("Limiter", up, false);

		var item = Add<ItemManager>("ItemManager");
		item.item_setting = ScriptableObject.CreateInstance<ItemSetting>();
		// There are eight boxes, ItemBox1 to ItemBox8, which matches GameEngine.ItemSelect taking
		// a 1-based box number. Each box gets its own collider spot, an "Item" sprite child and a
		// hidden "ItemSelect" child.
		for (int b = 1; b <= 8; b++)
		{
			var box = Obj("ItemBox" + b, item);
			Place(box.AddComponent<BoxCollider2D>());
			Obj("Item", box).AddComponent<UISprite>();
			Obj("ItemSelect", box, false);
			item.item_box.Add(box);
		}

		var ui = Add<UIManager>("UIManager");
		ui.tool = Fill(Add<UI_Toolbar>("UI_Toolbar", ui));
		// Fill has already made the toolbar's panel objects. Fade gives each panel a sprite that
		// starts clear white and an ImageFade that ends at opaque white.
		Fade(ui.tool.top.obj, new Color(1, 1, 1, 0), Color.white);
		Fade(ui.tool.bottom.obj, new Color(1, 1, 1, 0), Color.white);
		// Counts are keyed by field name, so "nums=8" gives eight entries to every list field
		// named nums.
		ui.menu = Fill(Add<UI_Menu>("UI_Menu", ui), "nums=8");
		ui.joint = Fill(Add<UI_Joint>("UI_Joint", ui), "nums=8");
		ui.hint = Add<UI.UIHint>("UIHint", ui);
		// The HintTextDL is a game component, so Fill would leave this field empty; it is set here
		// by reflection, which also reaches a private [SerializeField] field.
		Set(ui.hint, "hintdl", Add<HintTextDL>("UIHint.hintdl", ui.hint));
		Set(ui.hint, "paths", new[] { "hint01", "hint02", "answer" });
		// On runs after Fill, because "body" only exists once Fill has made it.
		On(Fill(ui.hint, "tabactives=3"), "body");
		ui.clear = Fill(Add<UI_Clear>("UI_Clear", ui));
		ui.text = Fill(Add<UI_Text>("UI_Text", ui));
		ui.chara = Fill(Add<UICharacters>("UICharacters", ui), "charas=2");
		ui.log = Fill(Add<UI_BackLog>("UI_BackLog", ui));
		// The back-log label gets fixed size values, because Fill only creates it blank.
		ui.log.label_log.width = 600;
		ui.log.label_log.fontSize = 28;
		ui.log.label_log.spacingX = 2;
		ui.fade = ScreenFade();
		ui.text_dl = Add<HintTextDL>("HintTextDL", ui);

		var btn = Add<BtnManager>("BtnManager");

		// Stages 1 to 7 find their manager type by name, so n = 3 looks up "Manager03". Stage 8
		// uses NormalEndManager instead.
		var type = n == 8 ? typeof(NormalEndManager) : typeof(GameManager).Assembly.GetType("Manager0" + n);
		var m = (GameManager)Obj(type.Name).AddComponent(type);
		m.main_camera = cam;
		m.screen = screen;
		m.up_screen = up;
		m.item = item;
		m.ui = ui;
		m.btn = btn;
		// The button manager gets a reference back to the stage manager.
		btn.game = m;
		var m7 = m as Manager07;
		if (m7 != null)
		{
			// Only Manager07 gets an Animator for its bookshelf. The "move" clip has an event at 2
			// s that calls BookMoveEnd.
			m7.bookshelf = m7.gameObject.AddComponent<Animator>();
			m7.bookshelf.AddEvent("move", 2f, "BookMoveEnd");
		}
		// One count string serves every stage. Names that a manager has no field for are ignored.
		Fill(m, "scr02s=2 scr04books=3 bookpages=2 pcbtns=4 cds=5");
		// These paths reach into the manager's nested classes, and the objects at them start
		// shown.
		On(m, "commonup.doorclose commonscr02.scr02s[0] commonscr03.scr04books[0]");

		switch (n)
		{
		case 1:
			On(m, "st01.itemhandle st01.opback st01up.benchice st01up.benchboxtop st01up.benchlockleft st01up.benchlockright st01up.itemice st01up.itemadhesive");
			Input<InputSt01>(m, "btns=2 cols=2");
			break;
		case 2:
			On(m, "st02.itemcode st02up.itemcdcase");
			// Each CD already holds a TweenPosition. It also gets a still alpha tween that starts
			// from clear.
			foreach (TweenPosition cd in (IList)Get(m, "st02tween.cds")) Tween<TweenAlpha>(cd.gameObject);
			// Four extra colliders named PCBtnCol0 to PCBtnCol3 sit under the manager, each at its
			// own spot.
			for (int i = 0; i < 4; i++) Place(Obj("PCBtnCol" + i, m).AddComponent<BoxCollider2D>());
			Input<InputSt02>(m, "btns=10 btncols=10");
			break;
		case 3:
			On(m, "st03.scr04back st03up.itemstock st03up.itemkeykira");
			// Every entry of this input's btns list starts shown.
			On(Input<RootInputSt03>(m, "btns=9 btncols=9"), "btns");
			Input<LightInputSt03>(m, "btns=2 btncols=2");
			break;
		case 4:
			On(m, "st04.itemdetergent st04up.itemstock st04up.itemkey st04up.itemmatch st04up.itemtin st04up.doorice st04up.walldirt");
			Tween<TweenAlpha>(G(m, "st04up.doorice"));
			Tween<TweenAlpha>(G(m, "st04up.walldirt"));
			// The dial list goes into a field whose name differs by stage: btnnums, btns or nums.
			Dials(Input<InputSt04>(m, "btncols=3"), "btnnums", 3);
			break;
		case 5:
			On(m, "st05.itemscissors st05.itemmemo st05up.itembattery st05up.lightoff st05col.light st05col.bag");
			Dials(Input<InputSt05>(m, "btncols=4"), "btnnums", 4);
			break;
		case 6:
			On(m, "st06.itemshovel st06.snow01 st06.snow02 st06up.itemphone st06up.entsnow1 st06up.entsnow2 st06up.entinput");
			Dials(Input<InputSt06>(m, "btncols=3"), "btns", 3);
			break;
		case 7:
			On(m, "st07.itemcloth st07.clockdirt st07.bookdoor st07.meterdirt st07up.itemkey st07up.itemcard st07up.clockdirt st07up.meterdirt st07up.papertilt");
			Tween<TweenAlpha>(G(m, "st07up.clockdirt"));
			Tween<TweenAlpha>(G(m, "st07up.meterdirt"));
			Dials(Input<InputSt07>(m, "btncols=3"), "nums", 3);
			break;
		case 8:
			// The three objects get still alpha tweens. Only the first two start shown.
			foreach (var path in new[] { "boynObj01", "girlnobj01", "boynobj02" }) Tween<TweenAlpha>(G(m, path));
			On(m, "boynObj01 girlnobj01");
			break;
		}

		// Every stage gets these shared objects after its own setup.
		Fill(Add<HintWebView>("HintWebView"));
		var book = Fill(Add<UI_MagicBook>("UI_MagicBook"), "pagebeasts=8 pagetexts=8");
		foreach (var page in book.pagebeasts) page.AddComponent<UI2DSprite>();
		Fill(Add<ItemBag>("ItemBag"), "items=4");
		Fill(Add<LoftShelf>("LoftShelf"));
	}

	/// <summary>
	/// The input's "mana" field points at the stage manager. The input is then filled with its list
	/// counts and returned.
	/// </summary>
	static T Input<T>(GameManager m, string counts) where T : Component
	{
		var c = Add<T>(typeof(T).Name);
		Set(c, "mana", m);
		return Fill(c, counts);
	}

	/// <summary>Number dials: each a SpriteController with ten sprites on a SpriteRenderer.</summary>
	static void Dials(Component input, string field, int count)
	{
		var dials = new List<SpriteController>();
		for (int i = 0; i < count; i++)
		{
			var g = Obj(field + "[" + i + "]", input);
			g.AddComponent<SpriteRenderer>();
			var dial = g.AddComponent<SpriteController>();
			// Sprites num0 to num9 sit at the indexes of their digits, so sprite[d] draws digit d.
			dial.sprite = Enumerable.Range(0, 10).Select(d => new Sprite { name = "num" + d }).ToList();
			dials.Add(dial);
		}
		Set(input, field, dials);
	}

	static void Openning()
	{
		Common();
		var o = Fill(Add<Openning>("Openning"), "opscene=6 op01=4 op02=5 op03=5 op04=5 op05=6 op06=1 beasts=8 btns=6");
		// The cover between pages starts clear; playing it forward covers the screen.
		Tween<TweenAlpha>(o.fadechange.gameObject);
		// Each page's panels sit on that page (opscene[i]), so they go with it; the beasts fly over page 5.
		foreach (var g in o.beasts) g.transform.SetParent(o.opscene[4].transform);
		var pages = new[] { o.op01, o.op02, o.op03, o.op04, o.op05, o.op06 };
		// Fill made every panel as an inactive GameObject. Each panel moves under its page and
		// gets still alpha, position and rotation tweens.
		for (int i = 0; i < pages.Length; i++)
		{
			foreach (var g in pages[i])
			{
				g.transform.SetParent(o.opscene[i].transform);
				Tween<TweenAlpha>(g);
				Tween<TweenPosition>(g);
				Tween<TweenRotation>(g);
			}
		}
		// Fill left every page inactive, so only the first page shows at the start.
		o.opscene[0].SetActive(true);
	}

	static void Select()
	{
		Common();
		var fade = ScreenFade();
		// Here the cover's tween plays from black to clear as the scene starts.
		var cover = fade.obj.GetComponent<TweenColor>();
		// Fade disabled this tween and gave it black-to-clear colours. Setting the colours here
		// makes them hold on the tween itself.
		cover.from = Color.black;
		cover.to = Color.clear;
		cover.enabled = true;
		var s = Add<SelectManager>("SelectManager");
		s.fade = fade;
		// There is one slot per stage, index i for Stage0(i+1).
		s.stobjs = new UI2DSprite[8];
		s.stagecols = new Collider2D[8];
		s.clears = new GameObject[8];
		s.notclears = new GameObject[8];
		for (int i = 0; i < 8; i++)
		{
			// A stage button is named after the scene it starts (SelectManager.OnStageBtn).
			var b = Obj("Stage0" + (i + 1), s);
			s.stobjs[i] = b.AddComponent<UI2DSprite>();
			// Every stage starts gray, with its collider off, "clears" hidden and "notclears"
			// shown. Place still gives each collider a spot, so enabling it later makes it
			// clickable.
			s.stobjs[i].color = Color.gray;
			s.stagecols[i] = b.AddComponent<BoxCollider2D>();
			s.stagecols[i].enabled = false;
			Place(s.stagecols[i]);
			s.clears[i] = Obj("clears[" + i + "]", s, false);
			s.notclears[i] = Obj("notclears[" + i + "]", s);
		}
	}

	static void Result()
	{
		Common();
		var r = Fill(Add<Result>("Result"), "helis=5");
		// The "fade" object gets a still alpha tween that starts from clear, and "mov" gets a
		// media player. The four objects named are then shown.
		Tween<TweenAlpha>(G(r, "fade"));
		G(r, "mov").AddComponent<MediaPlayerCtrl>();
		On(r, "fade ui block mov");
	}

	static void Title()
	{
		Common();
		// The address the app's settings would hand to Review.
		Act.ActData.SetString("reviewurl", "https://store.example/review");
		Add<Review>("Review");
		var pack = Add<OsusumePack>("OsusumePack");
		Fill(pack);
		// Shown at rate 4 (3 draws in 9), unless this app, which the phone doesn't have, is installed.
		Set(pack, "rate", 4);
		Set(pack, "installed", "com.example.recommended");
		// The recommendation's sprite gets a collider, so it can take a click.
		Place(G(pack, "sprite").AddComponent<BoxCollider2D>());
		Add<PointManager>("PointManager");
	}

	static void Keyboard()
	{
		Common();
		var kb = Add<Gimmic_Keyboard>("Gimmic_Keyboard");
		kb.answer_text = new[] { "ゆき" };
		// Each result event prints a tagged line, so a clear or a fail shows in the output. Fill
		// keeps these events, because it only creates nested objects that are null.
		Set(kb, "clear", Say("[keyboard] clear"));
		Set(kb, "faild", Say("[keyboard] fail"));
		Fill(kb);
		var kb7 = Add<Gimmic_Keyboard_St07>("Gimmic_Keyboard_St07");
		kb7.answer_textA = new[] { "ほし" };
		kb7.answer_textB = new[] { "つき" };
		Set(kb7, "clearA", Say("[keyboard07] clear A"));
		Set(kb7, "clearB", Say("[keyboard07] clear B"));
		Set(kb7, "faild", Say("[keyboard07] fail"));
		Fill(kb7);
	}

	static UnityEvent Say(string line)
	{
		var e = new UnityEvent();
		// The listener writes straight to standard output, apart from the string that Start.Do
		// returns.
		e.AddListener(() => Console.WriteLine(line));
		return e;
	}

	/// <summary>UI_Fade with its black cover (ImageFade, UISprite, and a collider kept off the screen).</summary>
	static UI_Fade ScreenFade()
	{
		var fade = Add<UI_Fade>("UI_Fade");
		fade.obj = Obj("Fade", fade);
		Fade(fade.obj, Color.black, Color.clear);
		fade.obj.AddComponent<BoxCollider2D>();
		// The collider is placed by hand rather than through Place, so it takes no slot.
		fade.obj.transform.position = new Vector3(-10000, -10000);
		return fade;
	}

	/// <summary>An ImageFade on a sprite: FadeStart goes from `from` to `to`.</summary>
	static void Fade(GameObject g, Color from, Color to)
	{
		// The sprite starts at `from`. Switching off the TweenColor that GetComponent finds after
		// ImageFade is added keeps the fade from running until FadeStart.
		g.AddComponent<UISprite>().color = from;
		var f = g.AddComponent<ImageFade>();
		f.start_color = from;
		f.end_color = to;
		g.GetComponent<TweenColor>().enabled = false;
	}

	static GameObject Obj(string name, Component parent = null, bool active = true)
	{
		var g = new GameObject(name);
		// With worldPositionStays false, the new child keeps its local values under the parent. A
		// null parent leaves the object at the root.
		if (parent != null) g.transform.SetParent(parent.transform, false);
		g.SetActive(active);
		return g;
	}

	static GameObject Obj(string name, GameObject parent, bool active = true)
	{
		// The transform is a Component, so this hands over to the first overload.
		return Obj(name, parent.transform, active);
	}

	static T Add<T>(string name, Component parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>A tween on g, not playing.</summary>
	static T Tween<T>(GameObject g) where T : UITweener
	{
		// A tween the object already has is reused, so a second call doesn't stack another tween.
		return (T)Still(g.GetComponent<T>() ?? g.AddComponent<T>());
	}

	/// <summary>Stops a tween; an alpha tween starts from clear.</summary>
	static UITweener Still(UITweener t)
	{
		t.enabled = false;
		if (t is TweenAlpha a) a.from = 0;
		return t;
	}

	/// <summary>Gives a collider its own small spot on the screen so that clicks don't overlap.</summary>
	static void Place(Component col)
	{
		// The counter rises before use, so the first collider takes slot 1.
		slot++;
		// Spots are 20 apart, 50 to a row, with 10×10 boxes leaving gaps between them. Slot 1 goes
		// to (40, 20), slot 49 to (1000, 20) and slot 50 to (20, 40).
		col.transform.position = new Vector3(20 + slot % 50 * 20, 20 + slot / 50 * 20);
		if (col is BoxCollider b) b.size = new Vector3(10, 10, 1);
		if (col is BoxCollider2D b2) b2.size = new Vector2(10, 10);
	}

	/// <summary>
	/// Fills c's empty serialized fields as a scene file would: a blank object for each GameObject
	/// (inactive) and engine or kit component (on an active object of its own), named by field path;
	/// lists get `counts` entries ("name=n", default 1); nested [Serializable] classes are filled in place.
	/// References to the scripts' own components are left to the builder.
	/// </summary>
	static T Fill<T>(T c, string counts = "") where T : Component
	{
		// "nums=8 btns=2" parses to {nums: 8, btns: 2}, and an empty string gives no counts.
		// ToDictionary throws if a name is given twice.
		var n = counts.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		FillIn(c, c.transform, "", n);
		return c;
	}

	static void FillIn(object o, Transform parent, string path, Dictionary<string, int> counts)
	{
		foreach (var f in Start.Fields(o.GetType()))
		{
			var t = f.FieldType;
			var v = f.GetValue(o);
			// Only arrays and List<T> count as lists here.
			var et = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
			if (et != null)
			{
				var old = v as IList;
				// A list that already has entries is kept whole. Lists of the game's own
				// components are left to the builder.
				if (!Makeable(et) || (old != null && old.Count > 0)) continue;
				int k;
				// The count is looked up by field name alone, so it applies to fields of that name
				// at any depth.
				if (!counts.TryGetValue(f.Name, out k)) k = 1;
				var list = t.IsArray ? Array.CreateInstance(et, k) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < k; i++)
				{
					// Entries are named by path and index, for example "st02tween.cds[0]".
					var e = Make(et, path + f.Name + "[" + i + "]", parent);
					if (t.IsArray) list[i] = e;
					else list.Add(e);
				}
				f.SetValue(o, list);
			}
			else if (Makeable(t))
			{
				// Unity's bool conversion treats a missing object as empty, and only an empty
				// field gets a new object.
				if (!(v as UnityEngine.Object)) f.SetValue(o, Make(t, path + f.Name, parent));
			}
			else if (Start.Nested(t) && !typeof(Delegate).IsAssignableFrom(t))
			{
				// A null nested class is created first. Its fields are then filled with the path
				// prefix "name.".
				if (v == null) f.SetValue(o, v = Activator.CreateInstance(t));
				FillIn(v, parent, path + f.Name + ".", counts);
			}
		}
	}

	static bool Makeable(Type t)
	{
		// Makeable types are GameObject, Sprite, or a component from outside the game's own
		// assembly.
		return t == typeof(GameObject) || t == typeof(Sprite) || (typeof(Component).IsAssignableFrom(t) && t.Assembly != typeof(GameManager).Assembly);
	}

	static object Make(Type t, string name, Transform parent)
	{
		// A Sprite lives on no object. It only carries the field path as its name.
		if (t == typeof(Sprite)) return new Sprite { name = name };
		// GameObject entries start inactive, while an object made to hold a component starts
		// active.
		var g = Obj(name, parent, t != typeof(GameObject));
		if (t == typeof(GameObject)) return g;
		if (t == typeof(Transform)) return g.transform;
		// Abstract or base types are swapped for a concrete type that AddComponent can create.
		if (t == typeof(Collider)) t = typeof(BoxCollider);
		else if (t == typeof(Collider2D)) t = typeof(BoxCollider2D);
		else if (t == typeof(UITweener)) t = typeof(TweenAlpha);
		else if (t == typeof(UIWidget) || t == typeof(UIBasicSprite)) t = typeof(UISprite);
		var c = g.AddComponent(t);
		// New tweens stay still, and new colliders get their own spot.
		if (c is UITweener tween) Still(tween);
		if (c is Collider || c is Collider2D) Place(c);
		return c;
	}

	/// <summary>The value at a field path such as "st01up.benchice" or "btns[2]".</summary>
	static object Get(object o, string path)
	{
		foreach (var part in path.Split('.'))
		{
			int br = part.IndexOf('[');
			var name = br < 0 ? part : part.Substring(0, br);
			o = Start.Fields(o.GetType()).First(f => f.Name == name).GetValue(o);
			// The brackets are stripped before the index is read. For "btns[2]", br is 4, so
			// Substring(5, 1) gives "2".
			if (br >= 0) o = ((IList)o)[int.Parse(part.Substring(br + 1, part.Length - br - 2))];
		}
		return o;
	}

	static GameObject G(object o, string path)
	{
		var v = Get(o, path);
		// A GameObject is returned as it is. A component gives the object it sits on.
		return v as GameObject ?? ((Component)v).gameObject;
	}

	static void Set(object o, string field, object value)
	{
		// Start.Fields reaches base classes and private [SerializeField] fields. First throws when
		// no field has that name.
		Start.Fields(o.GetType()).First(f => f.Name == field).SetValue(o, value);
	}

	/// <summary>Shows the objects at these field paths (a list path shows all its entries): what the scene starts with.</summary>
	static void On(Component c, string paths)
	{
		foreach (var path in paths.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			var list = Get(c, path) as IList;
			// A list path shows every entry, and any other path shows the one object through G.
			if (list == null) G(c, path).SetActive(true);
			else foreach (GameObject g in list) g.SetActive(true);
		}
	}
}
