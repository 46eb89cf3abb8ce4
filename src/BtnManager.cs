/*
 * Routes UI button presses to GameManager. It plays a sound and calls the matching game method
 * only when the button's limiter flag is clear. bottom_limiter guards movement, tap, back and
 * close; top_limiter guards item selection and opening the menu or hints; system_limiter guards
 * scene changes, closing panels, the back log and ads. After an accepted press, a coroutine raises
 * the flag for a short wait and then lowers it, so a second press in the same instant is ignored.
 * game must be assigned before any of these handlers runs.
 */
using UnityEngine;
using System.Collections;

public class BtnManager : MonoBehaviour
{

    /// 各ボタンオブジェクトに紐づけて
    ///
    /// 先にインスペクタ上でGameManager.csをBtnManagerにD&Dしておくこと
    public GameManager game;

    /// ボタン制御
    ///
    /// bool型、各ボタンの処理ごとに設置する
    public bool top_limiter { get; set; }
    public bool bottom_limiter { get; set; }
    public bool system_limiter { get; set; }
    /// <summary>
    /// item_limiter is only read in this class, in BtnItemSelect. No method here sets it, so its
    /// value comes from other code through the public setter.
    /// </summary>
    public bool item_limiter { get; set; }
    //----------------------------------
    ///
    /// 左ボタン(アラーム)
    /// 
    /// 左移動ボタンに対応する処理
    public void BtnMoveLeft()
    {
        // The move sound is stopped and restarted on every press, even one the limiter then
        // rejects, so rapid taps restart it from the beginning.
        AudioController.Stop("move");
        AudioController.Play("move");
		if (!bottom_limiter) 
		{
			game.LocationMove ("left");
			StartCoroutine (BottomButtonLimiter ());
		}
    }

    /// 右ボタン(部屋レイヤー)
    ///
    /// 右移動ボタンに対応する処理
    public void BtnMoveRight()
    {
        AudioController.Stop("move");
		AudioController.Play("move");
		if (!bottom_limiter) 
		{
			// Same flow as BtnMoveLeft; only the direction string passed to LocationMove differs.
			game.LocationMove ("right");
			StartCoroutine (BottomButtonLimiter ());
		}
    }

    /// <summary>
    /// Unlike the left and right moves, the center move plays no sound.
    /// </summary>
    public void BtnMoveCenter()
    {
		if(!bottom_limiter)
        {
            game.LocationMove("center");
            StartCoroutine(BottomButtonLimiter());
        }
    }
    /// タップボタン
    ///
    /// 下ゲージ内へのタップボタンに対応する処理
    public void BtnTap()
    {
		AudioController.Play("btntap");
		if (!bottom_limiter) 
		{
			// TextChange runs before TapBtnAction, which is given an empty string here.
			game.TextChange();
			game.TapBtnAction (string.Empty);
			StartCoroutine (BottomButtonLimiter ());
		}
    }

    /// 戻るボタン
    ///
    /// ゲーム画面下ゲージへ戻るボタンに対応する処理
    public void BtnBack()
    {
		AudioController.Play("btntap");
		if (!bottom_limiter) 
		{
			// UpscreenBack is called before BackBtnAction. BtnClose calls only BackBtnAction and
			// plays the close sound instead.
			game.UpscreenBack();
			game.BackBtnAction ();
			StartCoroutine (BottomButtonLimiter ());
		}
    }

	/// <summary>
	/// 説明の×
	/// </summary>
	public void BtnClose()
	{
		AudioController.Play("btnclose");
		if (!bottom_limiter) 
		{
			game.BackBtnAction ();
			StartCoroutine (BottomButtonLimiter ());
		}
	}


    /// リセットボタン
    ///
    /// 選択したアイテムデータを全消去するボタンに対応する処理
    /// 
    /// 使用中は処理数が多々あるため"処理を中断させないことを推奨"
    ///
    /// 汎用性の意味で関数名はそのままにしとく
    public void BtnClear()
    {
		AudioController.Play("btntap");

		if (!system_limiter) 
		{
			// ShowJoint runs as a coroutine on this component. system_limiter is set directly
			// rather than through SystemButtonLimiter, so nothing in this class lowers it again.
			// Every system-layer button stays blocked until other code clears the flag through its
			// public setter.
			StartCoroutine(game.ShowJoint());
			system_limiter = true;
		}
    }

    /// item_box[タグ]
    ///
    /// 各labelに対応するindex番号をGameManager.csに渡す装置
    public void BtnItemSelect(GameObject item_box)
    {
		string item_num_str = item_box.transform.name;
		// The index is built from the digits in the object's name: "item12" gives 12, and "a1b2"
		// also gives 12. If the name has no digits, TryParse fails and sets item_num to 0, not the
		// -1 it started with.
		System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[^0-9]");
		int item_num = -1;
		int.TryParse(regex.Replace(item_num_str, string.Empty), out item_num);


		// Selection needs both top_limiter and item_limiter clear; the name is parsed even when
		// the press is then ignored.
		if (!top_limiter && !item_limiter)
		{
			game.ItemSelect(item_num);
			StartCoroutine(TopButtonLimiter());
		}
     		
    }


    /// メニューボタン
    ///
    /// tag内のメニューボタンを押すと対応する処理
    public void BtnMenuShow()
    {
		if (!top_limiter) 
		{
			// Here the sound is inside the check, so a blocked press is silent; the close buttons
			// play their sound before checking.
			AudioController.Play ("btntap");
			game.MenuShow ();
			StartCoroutine (TopButtonLimiter ());
		}
    }

    /// メニューボタン 
    ///
    /// tag内のバツマーク(×)ボタンを押すと対応する処理
    public void BtnMenuClose()
    {
		AudioController.Play("btnclose");
		
        if(!system_limiter)
        {
            game.MenuClose();
            StartCoroutine(SystemButtonLimiter());
        }
    }

    public void BtnCharaBtn()
    {
        AudioController.Play("btntap");
        if (!system_limiter)
        {
            // Only the limiter runs: the press plays a sound and briefly blocks system buttons
            // without calling the game.
            StartCoroutine(SystemButtonLimiter());
        }
    }


    /// タイトルへ戻るボタン
    ///
    /// タイトルへ戻るボタン
    public void BtnTitle()
    {
        if (!system_limiter)
        {
            AudioController.Play("btntap");

			// SceneMove is started as its own coroutine and the limiter runs alongside it, so the
			// flag drops after its short wait even while the scene change is still in progress.
			StartCoroutine(game.SceneMove("Title"));
            StartCoroutine(SystemButtonLimiter());
        }
    }


    /// セレクトボタン
    ///
    /// セレクトへ戻るボタン
    public void BtnSelect()
    {
        if (!system_limiter)
        {
			AudioController.Play("btntap");
            StartCoroutine(game.SceneMove("Select"));
            StartCoroutine(SystemButtonLimiter());
        }
    }

    /// 次のステージ
    public void BtnNext()
    {
        if (!system_limiter)
        {
			AudioController.Play("btntap");
			StartCoroutine(game.SceneMove("Next"));
            StartCoroutine(SystemButtonLimiter());
        }
    }

    /// リトライ
    public void BtnRetry()
    {
        if (!system_limiter)
        {
            AudioController.Play("btntap");

            StartCoroutine(game.SceneMove("Retry"));
            StartCoroutine(SystemButtonLimiter());
        }
    }

    /// ヒントメニューボタン
    ///
    /// メニューからヒントボタンへ移動するボタン
    public void BtnHintMenuShow()
    {
		if (!top_limiter) 
		{
			AudioController.Play("btntap");
			game.HintMenuShow ();
			StartCoroutine (TopButtonLimiter ());
		}
    }

    /// ヒントメニューボタン
    ///
    /// ヒント画面をとじるボタン
    public void BtnHintMenuClose()
    {
		AudioController.Play("btnclose");
		
		if (!system_limiter) 
		{
			game.HintMenuClose ();
			StartCoroutine (SystemButtonLimiter ());
		}
    }

    public void BtnBackLogShow()
    {
        if (!system_limiter)
        {

            game.BackLogShow();
            StartCoroutine(SystemButtonLimiter());
        }
    }

    public void BtnBackLogClose()
    {
        if (!system_limiter)
        {
            
            game.BackLogClose();
            StartCoroutine(SystemButtonLimiter());
        }
    }

    public void BtnMoreApp()
    {
        if (!system_limiter)
        {
            // The interstitial comes from the ad extension's singleton; this button plays no
            // sound.
            AdExtension.Singleton<AdInterstitial>.Instance.InterstitialShow();
            StartCoroutine(SystemButtonLimiter());
        }
    }


    /// <summary>
    /// [Enumerator] TopButtonLimiter
    /// 
    /// トップレイヤのボタン機能の有効化に使う
    /// 通常、各ボタン毎に書いてる　if (!top_limiter)　を外すとってのはダメ!!
    /// 
    /// ボタンはスピーディーでテンポ重視だな。スーパーファミコン時代にやり過ぎたか 
    /// </summary>
    /// <returns></returns>
    IEnumerator TopButtonLimiter(float wait_time = 0.01f)
    {
        // Raises the flag, waits wait_time seconds of scaled game time (0.01 by default), then
        // lowers it. Overlapping runs are not counted, so the first one to finish clears the flag
        // even if a later one is still waiting.
        top_limiter = true;
        yield return new WaitForSeconds(wait_time);
        top_limiter = false;
    }

    /// <summary>
    /// [Enumerator] BottomButtonLimiter
    ///
    /// ボトムレイヤのボタン機能の有効化に使う
    /// 通常、各ボタン毎に書いてる　if (!bottom_limiter)　を外すとってのはダメ!!
    ///
    /// ボタンはスピーディーでテンポ重視だな。スーパーファミコン時代にやり過ぎたか 
    /// </summary>
    /// <returns></returns>
    IEnumerator BottomButtonLimiter(float wait_time = 0.01f)
    {
        // Same timing as TopButtonLimiter, applied to the bottom-layer flag.
        bottom_limiter = true;
        yield return new WaitForSeconds(wait_time);
        bottom_limiter = false;
    }

    /// <summary>
    /// [Enumerator] SystemButtonLimiter
    /// 
    /// システムレイヤのボタン機能(途中でステージを変える等)の有効化に使う
    /// 通常、各ボタン毎に書いてる　if (!system_limiter)　を外すとってのはダメ!!
    /// 
    /// ボタンはスピーディーでテンポ重視だな。スーパーファミコン時代にやり過ぎたか 
    /// </summary>
    /// <returns></returns>
    IEnumerator SystemButtonLimiter(float wait_time = 0.01f)
    {
        // Same timing as TopButtonLimiter, applied to the system-layer flag.
        system_limiter = true;
        yield return new WaitForSeconds(wait_time);
        system_limiter = false;
    }
}
