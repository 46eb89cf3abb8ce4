using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using JsonSystem;

/// <summary>
/// Base of GameManager: close-ups, dialogue, items, menus and scene moves. Start is declared by
/// GameManager, so only Awake is here.
/// </summary>
public class GameEngine : MonoBehaviour {

	public static int stage_num;

	public GameObject main_camera;
	public ScreenManager screen;
	public UpscreenManager up_screen;
	public ItemManager item;
	public UIManager ui;
	public BtnManager btn;

	private TextEvent text_event;
	private string text_key = string.Empty;
	private int text_index;

	void Awake() {
		// シーン名からステージ番号（番号なしは-1）
		stage_num = SceneMerge.GetActiveSceneID ();
		screen.InitScreen ();
		up_screen.InitUpscreen ();
		item.InitItem ();
		ui.InitUI ();
		text_event = new TextEvent ();
	}

	/// <summary>
	/// With UpObj the close-up stands in for the room, so the room's screen is hidden.
	/// </summary>
	public void UpscreenShow(string upscreen_name, string type = "upscreen", bool UpObj = false) {
		up_screen.Show (upscreen_name);
		up_screen.blocker.SetActive (true);
		ui.tool.move.obj.SetActive (false);
		if (UpObj) {
			screen.screen_set [screen.now_screen].SetActive (false);
		}
	}

	/// <summary>
	/// All close-ups go down and the move arrows come back; stage code hides them again when needed.
	/// </summary>
	public void UpscreenClose(bool Open3d = false) {
		up_screen.Close ();
		up_screen.blocker.SetActive (false);
		ui.tool.move.obj.SetActive (true);
		if (Open3d) {
			screen.screen_set [screen.now_screen].SetActive (true);
		}
	}

	/// <summary>
	/// One close-up back; the last one is closed (UpscreenManager.Back alone would leave isUp set).
	/// </summary>
	public void UpscreenBack() {
		if (up_screen.up_data.Count > 1) {
			up_screen.Back ();
		} else if (up_screen.up_data.Count == 1) {
			UpscreenClose (true);
		}
	}

	/// <summary>
	/// Shows line index of table key and adds it to the back log. The conversation is completed
	/// when the next line is empty.
	/// </summary>
	public void TextShow(string key, int index = 0) {
		text_key = key;
		text_index = index;
		string line = text_event.GetText (key, index);

		ui.text.label.text = line;
		ui.tool.bottom.text_frame.SetActive (true);

		// バックログは1行ずつ
		if (string.IsNullOrEmpty (ui.log.label_log.text)) {
			ui.log.label_log.text = line;
		} else {
			ui.log.label_log.text += "\n" + line;
		}

		ui.text.text_completed = text_event.GetText (key, index + 1) == string.Empty;
	}

	public void TextChange() {
		if (ui.tool.bottom.text_frame.activeSelf && !ui.text.text_completed) {
			TextShow (text_key, text_index + 1);
		}
	}

	public void TextClose() {
		ui.tool.bottom.text_frame.SetActive (false);
	}

	public void ItemGet(string item_name, bool se = true, bool use = true) {
		if (se) {
			AudioController.Play ("itemget");
		}
		item.ItemEnable (item_name, use);
	}

	public void ItemUse(string item_name) {
		item.ItemDisable (item_name);
	}

	/// <summary>
	/// box is 1-based (ItemBox1..). The second tap on a box ("_up") opens the close-up named like
	/// the item.
	/// </summary>
	public void ItemSelect(int box) {
		item.ChangeItemState (box - 1);
		if (item.item_state.EndsWith ("_up")) {
			UpscreenShow (item.box_state [box - 1], "upscreen", false);
		}
	}

	public void MenuShow() {
		ui.menu.MenuChange (true);
	}

	public void MenuClose() {
		ui.menu.MenuChange (false);
	}

	public void HintMenuShow() {
		ui.hint.Show ();
	}

	public void HintMenuClose() {
		ui.hint.Close ();
	}

	public void BackLogShow() {
		ui.log.BackLogActive (true);
	}

	public void BackLogClose() {
		ui.log.BackLogActive (false);
	}

	/// <summary>
	/// BtnManager.BtnClear sets system_limiter right after starting this; it is lifted here.
	/// </summary>
	public IEnumerator ShowJoint() {
		ui.joint.obj.SetActive (true);
		yield return new WaitForSeconds (0.5f);
		btn.system_limiter = false;
	}

	/// <summary>
	/// "Title", "Select", "Next" (Stage03 -> Stage04) or "Retry" (this scene), after a fade-out.
	/// </summary>
	public IEnumerator SceneMove(string scene_name) {
		yield return StartCoroutine (ui.fade.FadeOut (0.5f));
		switch (scene_name) {
		case "Title":
			SceneManager.LoadScene ("Title");
			break;
		case "Select":
			SceneManager.LoadScene ("Select");
			break;
		case "Next":
			SceneManager.LoadScene ("Stage" + (stage_num + 1).ToString ("00"));
			break;
		case "Retry":
			SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Saves ClearStage&lt;n&gt; (read by SelectManager) and shows the clear panel.
	/// </summary>
	public IEnumerator StageClear() {
		PlayerPrefs.SetInt ("ClearStage" + stage_num, 1);
		PlayerPrefs.Save ();
		yield return new WaitForSeconds (1f);
		AudioController.Play ("clear");
		ui.clear.obj.SetActive (true);
	}

	public IEnumerator MainFadeIn(float time) {
		yield return StartCoroutine (ui.fade.FadeIn (time));
	}

	/// <summary>
	/// Room taps on or off.
	/// </summary>
	public void ScreenActive(bool active) {
		screen.blocker.SetActive (!active);
	}
}
