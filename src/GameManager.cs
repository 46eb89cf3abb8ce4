/*
 * Runs a stage's shared flow. On start it places the player on a screen chosen by stage_num,
 * initialises ads and fades in the view and toolbars; each frame it turns clicks into Gimmic calls
 * through a 3D raycast and a 2D overlap test. Movement goes through LocationMove, which swaps
 * screens either at once (LocationWarp or direct names) or behind a fade (ILocationMoveFade), and
 * each route then updates the location label, the move buttons and LocationEvent. The On* handlers
 * open close-up views with UpscreenShow and lines with TextShow, gating some by stage_num.
 * Per-screen toggles such as the book page live in fields shared with IBookPage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using AdExtension;

/// <summary>
/// Stage subclasses extend this through the virtual hooks StageUpdate, Gimmic, LocationMove,
/// LocationEvent, TapBtnAction and BackBtnAction.
/// </summary>
public class GameManager : GameEngine {

	/// <summary>
	/// Scene references grouped per screen and set in the Inspector; the On* handlers toggle these
	/// objects directly, so an unassigned one makes its handler fail.
	/// </summary>
	[Header("ステージ共通")]
	[SerializeField]
	private CommonUpObj commonup;
	[SerializeField]
	private CommonScr02 commonscr02;
	[SerializeField]
	private CommonScr03 commonscr03;
	[SerializeField]
	private CommonScr04 commonscr04;
	[SerializeField]
	private CommonScr05 commonscr05;

	/// <summary>
	/// Index into commonscr03.scr04books of the page now shown; OnScr03UpBook keeps it in 0..2 and
	/// OnScr03Book resets it to 0.
	/// </summary>
	private int bookpagecnt;
	/// <summary>
	/// False until the first tap on the book close-up; that tap only opens the book, and later taps
	/// turn pages.
	/// </summary>
	private bool isbookopen;

	public bool intro_flg { get; set; }
	public bool clear_flg { get; set; }

	/// <summary>
	/// Filled by HintTextInit from the keys hint01, answer and hint02.
	/// </summary>
	public string hint_dl { get; set; }
	public string answer_dl { get; set; }
	public string hint2_dl { get; set; }

	/// <summary>
	/// Camera of main_camera, used for the 2D hit test in Update; the 3D raycast uses Camera.main
	/// instead.
	/// </summary>
	private Camera _camera;

	public bool talk_flg { get; set; }

	[System.Serializable]
	public class CommonUpObj {
		/// <summary>
		/// Played with state "move" on stages 1 and 7 when the exit door opens; other stages swap
		/// doorclose for dooropen.
		/// </summary>
		public Animator doorlight;
		public GameObject doorclose;
		public GameObject dooropen;
	}

	[System.Serializable]
	public class CommonScr02 {
		public List<GameObject> scr02s;
	}

	[System.Serializable]
	public class CommonScr03 {
		/// <summary>
		/// Page objects shown one at a time by bookpagecnt, so at least three entries are needed.
		/// </summary>
		public List<GameObject> scr04books;
		/// <summary>
		/// Turn tweens: entry 0 goes with a backward turn, entry 1 with a forward one, and
		/// IBookPage plays both.
		/// </summary>
		public List<TweenAlpha> bookpages;
		/// <summary>
		/// bagopen, bookopen and genopen are open-state objects flipped by the Up handlers and
		/// forced closed each time their close-up is shown again.
		/// </summary>
		public GameObject bagopen;
		public GameObject bookopen;
		public GameObject genopen;
	}

	[System.Serializable]
	public class CommonScr04 {
		public GameObject drawer;
	}

	[System.Serializable]
	public class CommonScr05 {
		/// <summary>
		/// The four locker doors; OnScr05LockerTop and OnScr05LockerBottom close a pair before its
		/// close-up shows.
		/// </summary>
		public GameObject lockertopl;
		public GameObject lockertopr;
		public GameObject lockerbtml;
		public GameObject lockerbtmr;
	}

	/// <summary>
	/// Stage -1 only fades the main view in. Any other stage first jumps to its start screen under
	/// the blocker, waits 1 s, initialises ads, then fades the view in over 2 s and the toolbars
	/// over 0.5 s; each step is awaited, so they run strictly in that order.
	/// </summary>
	protected virtual IEnumerator Start() {
		_camera = main_camera.GetComponent<Camera>();
		if (stage_num != -1) {
			screen.blocker.SetActive (true);
			StartLocationSet (stage_num);
			yield return new WaitForSeconds(1f);
			yield return StartCoroutine(AdsInit());
			yield return StartCoroutine(MainFadeIn(2f));
			yield return StartCoroutine(ToolbarFadeIn(0.5f));
		} else {
			screen.blocker.SetActive (true);
			yield return StartCoroutine (MainFadeIn (2f));
		}
	}

	/// <summary>
	/// Waits one frame, then initialises each ad singleton that exists and skips one that is
	/// missing.
	/// </summary>
	protected IEnumerator AdsInit() {
		yield return null;

		//外部リソース(スクリプト)から参照した場合はこちらを記述
		if (AdManager.Instance != null) {
			AdManager.Instance.Init ();
		}
		if (AdInterstitial.Instance != null) {
			AdInterstitial.Instance.Init ();
		}
	}

	/// <summary>
	/// Loads and reads one key at a time; each GetData follows the Init that loaded its key, so the
	/// three pairs must stay in this order.
	/// </summary>
	protected IEnumerator HintTextInit(int num) {
		yield return ui.text_dl.Init (num, new string[] { "hint01" });
		hint_dl = ui.text_dl.GetData ("hint01");
		yield return ui.text_dl.Init (num, new string[] { "answer" });
		answer_dl = ui.text_dl.GetData ("answer");
		yield return ui.text_dl.Init (num, new string[] { "hint02" });
		hint2_dl = ui.text_dl.GetData ("hint02");
	}

	/// <summary>
	/// Buttons are limited while the fades run and freed after duration seconds. Stage 1 keeps the
	/// top bar hidden and unfaded. Banners appear only after the fade, the upper one only when
	/// DeviceInfo.IsTablet is false.
	/// </summary>
	protected IEnumerator ToolbarFadeIn(float duration = 0.5f) {
		ImageFade top_fade = ui.tool.top.obj.GetComponent<ImageFade> ();
		ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade> ();

		btn.top_limiter = true;
		btn.bottom_limiter = true;

		ui.tool.bottom.obj.SetActive (true);

		if (stage_num != 1) {
			ui.tool.top.obj.SetActive (true);
			StartCoroutine (top_fade.FadeStart (duration));
		} else {
			ui.tool.top.obj.SetActive (false);
		}

		StartCoroutine (bottom_fade.FadeStart (duration));

		yield return new WaitForSeconds (duration);

		btn.top_limiter = false;
		btn.bottom_limiter = false;
		ScreenActive (true);

		if (!DeviceInfo.IsTablet) {
			AdManager.Instance.BannerShow("上段バナー");
		}
		AdManager.Instance.BannerShow ("下段バナー");
	}

	/// <summary>
	/// Banners are hidden before the fade starts; both bars fade out and are then deactivated, so
	/// ToolbarFadeIn has to reactivate them.
	/// </summary>
	protected IEnumerator ToolbarFadeOut(float duration = 0.5f) {
		ImageFade top_fade = ui.tool.top.obj.GetComponent<ImageFade> ();
		ImageFade bottom_fade = ui.tool.bottom.obj.GetComponent<ImageFade> ();

		btn.top_limiter = false;
		btn.bottom_limiter = false;

		if (!DeviceInfo.IsTablet) {
			AdManager.Instance.BannerHide("上段バナー");
		}
		AdManager.Instance.BannerHide ("下段バナー");

		StartCoroutine (top_fade.FadeReverse (duration));
		StartCoroutine (bottom_fade.FadeReverse (duration));
		yield return new WaitForSeconds (duration);

		ui.tool.top.obj.SetActive (false);
		ui.tool.bottom.obj.SetActive (false);
	}

	void Update () {
		// One click can hit both a 3D and a 2D collider, and then Gimmic runs twice, first with
		// the 3D transform and then with the 2D one.
		if (Input.GetMouseButtonDown (0)) {
			Ray ray3d = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit3d;

			if (Physics.Raycast (ray3d, out hit3d, Mathf.Infinity)) {
				Gimmic (hit3d.transform);
			}

			Vector3 mousePos = _camera.ScreenToWorldPoint(Input.mousePosition);
			Collider2D col2d = Physics2D.OverlapPoint(mousePos);
			if (col2d) { 
				Gimmic (null, col2d.transform);
			}

		}

		// Runs every frame, whether or not there was a click.
		StageUpdate ();
	}

	protected virtual void StageUpdate() {
	}
		
	/// <summary>
	/// A 3D hit is matched by name against up_screen.objects and each match opens the close-up of
	/// that name, so duplicate names open it more than once. The 2D branch only reads the name, for
	/// overrides to act on.
	/// </summary>
	protected virtual void Gimmic(Transform obj3d = null, Transform obj2d = null){
		string name3d = string.Empty;
		string name2d = string.Empty;

		if (obj3d != null && obj2d == null) {
			name3d = obj3d.name;

			for (int i = 0; i < up_screen.objects.Count; i++) {
				if (up_screen.objects [i].transform.name == name3d) {
					UpscreenShow (name3d, "upscreen", true);
				}
			}
		}
		if (obj2d != null) {
			name2d = obj2d.name;
		}
	}

	/// <summary>
	/// Maps stage_num to a start screen: 1 and unknown values go to 00, 2 to 4 to their own number,
	/// 5 to 01, and 6 to 8 to one less than the stage. These plain names reach LocationMove's last
	/// branch, so the jump has no fade.
	/// </summary>
	protected void StartLocationSet(int screen_num) {
		switch (screen_num) {
		case 1:
			LocationMove ("00");
			break;
		case 2:
			LocationMove ("02");
			break;
		case 3:
			LocationMove ("03");
			break;
		case 4:
			LocationMove ("04");
			break;
		case 5:
			LocationMove ("01");
			break;
		case 6:
			LocationMove ("05");
			break;
		case 7:
			LocationMove ("06");
			break;
		case 8:
			LocationMove ("07");
			break;
		default:
			LocationMove ("00");
			break;
		}
	}

	/// <summary>
	/// Routes by name: left and right step one screen without a fade, center goes back with a fade
	/// or shows a locked-door text, names containing Screen_ fade to the digit at index 8, and any
	/// other name jumps straight to Screen_ plus the name.
	/// </summary>
	public virtual void LocationMove(string location_name) {
		int s = screen.now_screen;

		if (location_name == "left") {
			// Only screens 1 to 5 and 8 can step left, to s-1; left is ignored elsewhere.
			if (s == 1) {
				LocationWarp (0);
			} else if (s == 2) {
				LocationWarp (1);
			} else if (s == 3) {
				LocationWarp (2);
			} else if (s == 4) {
				LocationWarp (3);
			} else if (s == 5) {
				LocationWarp (4);
			} else if (s == 8) {
				LocationWarp (7);
			}
		} else if (location_name == "right") {
			// Only screens 0 to 4 and 7 can step right, to s+1.
			if (s == 0) {
				LocationWarp (1);
			} else if (s == 1) {
				LocationWarp (2);
			} else if (s == 2) {
				LocationWarp (3);
			} else if (s == 3) {
				LocationWarp (4);
			}else if (s == 4) {
				LocationWarp (5);
			}else if (s == 7) {
				LocationWarp (8);
			}
		} else if (location_name == "center") {
			// Back from screen 0 depends on the stage: up to 3 shows the corridor door, 4 the
			// clear door, and later stages fade to screen 1. Screen 8 has no back target.
			if (s == 0) {
				if (stage_num <= 3)
				{
					UpscreenShow("Up_Corridor_Door", "upscreen", true);
					TextShow("共通セリフ", 2);
				} else if (stage_num == 4) {
					UpscreenShow("Up_Clear_Door", "upscreen", true);
					TextShow("共通セリフ", 2);
				} else {
					StartCoroutine (ILocationMoveFade (1));
				}
			} else if (s == 1) {
				StartCoroutine (ILocationMoveFade (0));
			} else if (s == 2) {
				StartCoroutine (ILocationMoveFade (0));
			} else if (s == 3) {
				StartCoroutine (ILocationMoveFade (2));
			} else if (s == 4) {
				StartCoroutine (ILocationMoveFade (0));
			} else if (s == 5) {
				StartCoroutine (ILocationMoveFade (1));
			} else if (s == 6) {
				StartCoroutine (ILocationMoveFade (1));
			} else if (s == 7) {
				StartCoroutine (ILocationMoveFade (1));
			}
		} else if (location_name.Contains ("Screen_")) {
			int intScreenNum;
			// "Screen_" has seven characters, so index 8 is the second digit: "Screen_05" gives
			// "5". If it isn't a digit, TryParse leaves intScreenNum at 0.
			string strScreenNum = location_name.Substring(8,1);
			int.TryParse (strScreenNum, out intScreenNum);
			screen.blocker.SetActive (true);
			StartCoroutine (ILocationMoveFade (intScreenNum));
		} else {
			// Direct jump without a fade; s is reread so LocationEvent gets the new screen.
			screen.ScreenMove ("Screen_" + location_name);
			s = screen.now_screen;

			ui.tool.ChangeLocationLabel (screen.screen_name [screen.now_screen]);
			ui.tool.ChangeBtnMove (screen.now_screen);
			LocationEvent (s);
		}
	}

	/// <summary>
	/// The blocker stops input through the 0.3 s fade out and 0.3 s fade in, and the screen is
	/// swapped while fully faded, so the swap is never seen.
	/// </summary>
	private IEnumerator ILocationMoveFade(int locationnum) {
		AudioController.Play ("move");
		screen.blocker.SetActive (true);
		yield return StartCoroutine (ui.fade.FadeOut (0.3f));
		screen.ScreenMove ("Screen_0" + locationnum.ToString ());
		ui.tool.ChangeLocationLabel (screen.screen_name [screen.now_screen]);
		LocationEvent (screen.now_screen);
		ui.tool.ChangeBtnMove (screen.now_screen);
		yield return StartCoroutine (ui.fade.FadeIn (0.3f));
		screen.blocker.SetActive (false);

		// Runs after the blocker is lifted, so on stages up to 3 the text for screen 4 appears
		// once the view is visible.
		if (locationnum == 4 && stage_num <= 3) {
			UpscreenShow ("Up_Text", "upscreen", false);
			TextShow ("食料庫セリフ", 6);
		}
	}

	/// <summary>
	/// Instant move with no sound, fade or blocker, used for left and right.
	/// </summary>
	private void LocationWarp(int num) {
		screen.ScreenMove ("Screen_0" + num.ToString ());
		LocationEvent (screen.now_screen);
		ui.tool.ChangeBtnMove (screen.now_screen);
		ui.tool.ChangeLocationLabel (screen.screen_name [screen.now_screen]);
	}

	/// <summary>
	/// Empty hook, called after every screen change with the new index.
	/// </summary>
	public virtual void LocationEvent(int screen_num) {
	}

	/// <summary>
	/// Does nothing until ui.text.text_completed; after that it clears ui.text.text_gimmic,
	/// whatever value was passed in.
	/// </summary>
	public virtual void TapBtnAction(string text_gimmic = ""){
		if (ui.text.text_completed) {
			switch (text_gimmic) {
			default:
				break;
			}
			ui.text.text_gimmic = string.Empty;
		}

	}

	public virtual void BackBtnAction(){
		CommonText (up_screen.now_up);
	}

	/// <summary>
	/// Acts only when AdUtility.IsAd. On resume, stages other than 0 show an interstitial unless
	/// IsExclusion is set; that flag is then consumed, so the next resume shows one. Audio pauses
	/// and resumes with the app when an AudioController exists.
	/// </summary>
	void OnApplicationPause(bool Pause) {
		if (AdUtility.IsAd) {
			if (Pause == false) {
				if (stage_num != 0) {
					if (AdInterstitial.IsExclusion == false) {
						AdInterstitial.Instance.InterstitialShow ();
					} else {
						AdInterstitial.IsExclusion = false;
					}
				}

				if (AudioController.Instance != null) {
					AudioController.UnpauseAll (0);
				}
			} else {
				if (AudioController.Instance != null) {
					AudioController.PauseAll (0);
				}
			}
		}
	}

	void OnDestroy(){
		AdInterstitial.Instance.MovieDispose ();
	}

	/// <summary>
	/// Up_Text is a text-only close-up, so it hides the bottom text frame and closes the close-up;
	/// any other name only closes the text.
	/// </summary>
	public void CommonText(string obj_name) {
		switch (obj_name) {
		case "Up_Text":
			ui.tool.bottom.text_frame.SetActive (false);
			UpscreenClose (false);
			break;
		default:
			TextClose ();
			break;
		}
	}

	/// <summary>
	/// Doors to screens 2, 3, 6 and 7 stay shut below a stage threshold and show a door close-up
	/// instead. Example: on stage 3, num 3 fails the stage&lt;=2 check and fades to Screen_03.
	/// </summary>
	public void OnScrTapMove(int num) {
		if (num == 2 && stage_num == 1) {
			UpscreenShow ("Up_Clear_Door", "upscreen", true);
		} else if (num == 3 && stage_num <= 2) {
			UpscreenShow ("Up_Clear_Door", "upscreen", true);
			TextShow ("共通セリフ", 2);
		}else if (num == 6 && stage_num <= 5){
			UpscreenShow ("Up_Library_Door", "upscreen", true);
		}else if (num == 7 && stage_num <= 6){
			UpscreenShow ("Up_Kaidan_Door", "upscreen", true);
		} else {
			LocationMove ("Screen_0" + num.ToString ());
		}
	}

	/// <summary>
	/// Locks input by hiding the top and action bars and enabling allblocker, waits 0.8 s, plays
	/// the door sound, opens the door, then waits for StageClear.
	/// </summary>
	public IEnumerator UpOutDoorOpen() {
		ui.tool.top.obj.SetActive (false);
		ui.tool.action.obj.SetActive (false);
		up_screen.allblocker.SetActive (true);
		yield return new WaitForSeconds (0.8f);
		AudioController.Play ("dooropen");
		if (stage_num == 1 || stage_num == 7) {
			commonup.doorlight.Play ("move");
		} else {
			commonup.doorclose.SetActive (false);
			commonup.dooropen.SetActive (true);
		}
		yield return StartCoroutine (StageClear ());
	}

	public void OnGluttonous() {
		UpscreenShow ("Up_Scr00_Gluttonous", "upscreen", true);
		TextShow ("エントランスセリフ", 8);
	}

	public void OnBench() {
		UpscreenShow ("Up_Scr00_Bench", "upscreen", true);
		TextShow ("エントランスセリフ", 0);
	}

	public void OnUpBench() {
		UpscreenShow ("Up_Scr00_BenchUp", "upscreen", true);
		// Stages below 7 get text index 2, later ones index 12.
		if (stage_num < 7) {
			TextShow ("エントランスセリフ", 2);
		} else {
			TextShow ("エントランスセリフ", 12);
		}
	}

	public void OnOutDoor() {
		UpscreenShow ("Up_Scr00_Entrance", "upscreen", true);
		// Together the two branches cover every stage: up to 3 uses index 4, and 4 or above uses
		// index 6.
		if (stage_num <= 3) {
			TextShow ("エントランスセリフ", 4);
		}else if (stage_num >= 4) {
			TextShow ("エントランスセリフ", 6);
		}
	}

	public void OnScr02Shelf() {
		UpscreenShow ("Up_Scr02_Shelf", "upscreen", true);
		TextShow ("事務室セリフ", 6);
	}

	public void OnScr02Sofa() {
		UpscreenShow ("Up_Scr02_Sofa", "upscreen", true);
		TextShow ("事務室セリフ", 0);
	}

	public void OnScr02PCDesk() {
		UpscreenShow ("Up_Scr02_PC", "upscreen", true);
		TextShow ("事務室セリフ", 4);
	}

	public void OnScr02Desk() {
		UpscreenShow ("Up_Scr02_Desk", "upscreen", true);
		TextShow ("事務室セリフ", 2);
	}

	public void OnScr02Switch() {
		UpscreenShow ("Up_Scr02_Switch", "upscreen", true);
		TextShow ("事務室セリフ", 8);
	}

	public void OnScr02UpSwitch() {
		// Flips each object in scr02s, so objects that start in opposite states swap together.
		for (int i = 0; i < commonscr02.scr02s.Count; i++) {
			commonscr02.scr02s [i].SetActive (!commonscr02.scr02s [i].activeSelf);
		}
	}

	/// <summary>
	/// Hides the current page before resetting bookpagecnt, so only page 0 shows when the close-up
	/// opens with the book closed.
	/// </summary>
	public void OnScr03Book() {
		isbookopen = false;
		commonscr03.bookopen.SetActive (false);
		commonscr03.scr04books [bookpagecnt].SetActive (false);
		bookpagecnt = 0;
		commonscr03.scr04books [bookpagecnt].SetActive (true);
		UpscreenShow ("Up_Scr03_Book", "upscreen", true);
		TextShow ("発電室セリフ", 0);
	}

	public void OnScr03UpBook(int num) {
		// The first tap only opens the book. After that, num 0 turns back while bookpagecnt > 0
		// and num 1 turns forward while it is < 2, and taps past either end do nothing. Input
		// stays blocked until IBookPage shows the new page.
		if (!isbookopen) {
			isbookopen = true;
			commonscr03.bookopen.SetActive (true);
		} else {
			if (num == 0 && bookpagecnt > 0) {
				commonscr03.scr04books [bookpagecnt].SetActive (false);
				commonscr03.bookpages[num].PlayForward();
				bookpagecnt--;
				ui.tool.action.obj.SetActive (false);
				up_screen.allblocker.SetActive (true);
				StartCoroutine (IBookPage (num));
			} else if (num == 1 && bookpagecnt < 2) {
				commonscr03.scr04books [bookpagecnt].SetActive (false);
				commonscr03.bookpages[num].PlayForward();
				bookpagecnt++;
				ui.tool.action.obj.SetActive (false);
				up_screen.allblocker.SetActive (true);
				StartCoroutine (IBookPage (num));
			}
		}
	}

	/// <summary>
	/// Three 0.3 s steps: reverse the tapped tween, play the other forward, then reverse it; then
	/// show page bookpagecnt and restore input. The blocker keeps bookpagecnt fixed for the 0.9 s.
	/// </summary>
	IEnumerator IBookPage(int num) {
		yield return new WaitForSeconds (0.3f);
		commonscr03.bookpages [num].PlayReverse ();
		if (num == 0) {
			commonscr03.bookpages [num + 1].PlayForward ();
		} else if (num == 1) {
			commonscr03.bookpages [num - 1].PlayForward ();
		}
		yield return new WaitForSeconds (0.3f);
		if (num == 0) {
			commonscr03.bookpages [num + 1].PlayReverse ();
		} else if (num == 1) {
			commonscr03.bookpages [num - 1].PlayReverse ();
		}
		yield return new WaitForSeconds (0.3f);
		commonscr03.scr04books [bookpagecnt].SetActive (true);
		ui.tool.action.obj.SetActive (true);
		up_screen.allblocker.SetActive (false);
	}

	public void OnScr03Bag() {
		// The bag close-up always opens closed; OnScr03UpBag toggles it with a sound, and the
		// generator, drawer and lockers follow the same pattern.
		commonscr03.bagopen.SetActive (false);
		UpscreenShow ("Up_Scr03_Bag", "upscreen", true);
		TextShow ("発電室セリフ", 2);
	}

	public void OnScr03UpBag() {
		AudioController.Play ("zipper1");
		commonscr03.bagopen.SetActive (!commonscr03.bagopen.activeSelf);
	}

	public void OnScr03Meter() {
		UpscreenShow ("Up_Scr03_Meter", "upscreen", true);
		TextShow ("発電室セリフ", 4);
	}

	public void OnScr03Generator() {
		commonscr03.genopen.SetActive (false);
		UpscreenShow ("Up_Scr03_Generator", "upscreen", true);
		TextShow ("発電室セリフ", 6);
	}

	public void OnScr03UpGen() {
		AudioController.Play ("shelfopen");
		commonscr03.genopen.SetActive (!commonscr03.genopen.activeSelf);
	}

	public void OnScr04Bag() {
		UpscreenShow ("Up_Scr04_Bag", "upscreen", true);
		TextShow ("食料庫セリフ", 0);
	}

	public void OnScr04Wall() {
		UpscreenShow ("Up_Scr04_Wall", "upscreen", true);
		TextShow ("食料庫セリフ", 2);
	}

	public void OnScr04Drawer() {
		commonscr04.drawer.SetActive (false);
		UpscreenShow ("Up_Scr04_Drawer", "upscreen", true);
		TextShow ("食料庫セリフ", 4);
	}

	public void OnUpScr04Drawer() {
		AudioController.Play ("drawer");
		commonscr04.drawer.SetActive (!commonscr04.drawer.activeSelf);
	}

	public void OnScr01Shelf() {
		UpscreenShow ("Up_Scr01_Shelf", "upscreen", true);
	}

	public void OnScr05LockerTop() {
		commonscr05.lockertopl.SetActive (false);
		commonscr05.lockertopr.SetActive (false);
		UpscreenShow ("Up_Scr05_LockerAbove", "upscreen", true);
	}

	public void OnScr05UpLockerTopLeft() {
		AudioController.Play ("locker");
		commonscr05.lockertopl.SetActive (!commonscr05.lockertopl.activeSelf);
	}

	public void OnScr05UpLockerTopRight() {
		AudioController.Play ("locker");
		commonscr05.lockertopr.SetActive (!commonscr05.lockertopr.activeSelf);
	}

	public void OnScr05LockerBottom() {
		commonscr05.lockerbtml.SetActive (false);
		commonscr05.lockerbtmr.SetActive (false);
		UpscreenShow ("Up_Scr05_LockerUnder", "upscreen", true);
	}

	public void OnScr05UpLockerBtmLeft() {
		AudioController.Play ("locker");
		commonscr05.lockerbtml.SetActive (!commonscr05.lockerbtml.activeSelf);
	}

	public void OnScr05UpLockerBtmRight() {
		// On stage 7 and below this locker stays shut and only shows text; it opens only on later
		// stages.
		if (stage_num <= 7) {
			TextShow ("共通セリフ", 2);
		} else {
			AudioController.Play ("locker");
			commonscr05.lockerbtmr.SetActive (!commonscr05.lockerbtmr.activeSelf);
		}
	}

	public void OnScr05Radio() {
		UpscreenShow ("Up_Scr05_Radio", "upscreen", true);
	}

	public void OnScr05Poster() {
		UpscreenShow ("Up_Scr05_Poster", "upscreen", true);
	}

	public void OnSr06BookShelf() {
		UpscreenShow ("Up_Scr06_Shelf", "upscreen", true);
	}

	public void OnScr06Clock() {
		UpscreenShow ("Up_Scr06_Clock", "upscreen", true);
	}
}
