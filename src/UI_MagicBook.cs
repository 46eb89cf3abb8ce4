/*
 * Pages through an eight-page book, one page per stage, with a creature picture and a text tween
 * on each page. Init opens the page for the current stage. Each arrow press hides the current
 * page, moves pagecnt, and runs a timed page-turn animation before showing the new page and
 * resetting the arrows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_MagicBook : MonoBehaviour
{
	#region 変数宣言
	
	//メインオブジェクト
	public GameObject bookbtn;      // - オブジェクト　本のボタンのインスタンス
	public GameObject bookclose;    // - オブジェクト　すぐ後ろの位置にいるアニメーション再生中のを押せないようにするクローズボタン。
	public GameObject bookback;     // - オブジェクト　タブを押した際に一番後ろでフェードアウトして表示されるもの。
	public GameObject magicbook;    // - オブジェクト　その他サポートオブジェクト。
							
	public GameObject bookleft;     // - オブジェクト　魔導書の左矢印ボタン。
	public GameObject bookright;    // - オブジェクト　魔導書の右矢印ボタン
 

	
	public TweenAlpha pagefront;		//本を手前に閉じる
	public TweenAlpha pageback;		//本を奥に閉じる

	
	private int pagecnt;		//開いてるページのカウント
	public List<GameObject> pagebeasts = new List<GameObject>();//ページ毎のビーストの絵
	public List<TweenAlpha> pagetexts = new List<TweenAlpha>();   //ページ毎の文章
	
	
	#endregion
	
	#region 初期化用メソッド
	
	/// <summary>
	/// 初期化前処理フェーズ
	/// </summary>
	public void Init()
	{
		// Tints white the pictures of every page before the current stage. For example, stage 3
		// whitens pages 0 and 1.
		for(int i = 0; i < GameEngine.stage_num -1; i++)
		{
			pagebeasts[i].GetComponent<UI2DSprite>().color = Color.white;
		}
		
		// pagecnt is 0-based, so stage 3 opens page 2. It ranges from 0 to 7, with 7 as the last
		// page.
		pagecnt = GameEngine.stage_num -1;

        pagebeasts[pagecnt].SetActive(true);
        pagetexts[pagecnt].enabled = true;
        this.magicbookchange();
	}
	
	
	
	/// <summary>
	/// ページに応じた魔導書のオブジェクトの状態を変更する
	/// </summary>
	void magicbookchange(){
		// Only the arrows that lead to an existing page stay visible: no left arrow on page 0 and
		// no right arrow on page 7.
		if(pagecnt == 0){
			bookleft.SetActive(false);
			bookright.SetActive(true);
		}
		else if(pagecnt == 7){
			bookleft.SetActive(true);
			bookright.SetActive(false);
		}
		else{
			bookleft.SetActive(true);
			bookright.SetActive(true);
		}
	}
	
	#endregion
	
	#region ページの切り替えメソッド
	/// <summary>
	/// 左のページに切り替える
	/// </summary>
	public void OnPageLeft(){

		AudioController.Play("pera");
        pagetexts[pagecnt].PlayReverse();
		pagebeasts[pagecnt].SetActive(false);
		pagecnt--;
		
		// Both arrows are hidden while the animation runs, so the page cannot change mid-turn. The
		// coroutine restores them through magicbookchange.
		bookleft.SetActive(false);
		bookright.SetActive(false);
		
		StartCoroutine(IPageLeft());

	}
	
	/// <summary>
	/// 左ページ切り替えコルーチン
	/// </summary>
	/// <returns></returns>
	IEnumerator IPageLeft(){
		// Four 0.3 second steps, about 1.2 seconds in all: the back cover tween plays, then the
		// front, before the new page fades in.
		yield return new WaitForSeconds(0.3f);
		pageback.PlayForward();
		yield return new WaitForSeconds(0.3f);
		pageback.PlayReverse();
		pagefront.PlayForward();
		yield return new WaitForSeconds(0.3f);
		pagefront.PlayReverse();
		yield return new WaitForSeconds(0.3f);

        pagebeasts[pagecnt].SetActive(true);
        pagetexts[pagecnt].PlayForward();
		magicbookchange();
	}
	
	/// <summary>
	/// 右のページに切り替える
	/// </summary>
	public void OnPageRight(){
		
		AudioController.Play("pera");
        pagetexts[pagecnt].PlayReverse();
		pagebeasts[pagecnt].SetActive(false);
		pagecnt++;
		
		bookleft.SetActive(false);
		bookright.SetActive(false);
		StartCoroutine(IPageRight());

	}
	
	/// <summary>
	/// 右ページ切り替えコルーチン
	/// </summary>
	/// <returns></returns>
	IEnumerator IPageRight(){
		// Mirrors IPageLeft, playing the front tween first and then the back.
		yield return new WaitForSeconds(0.3f);
		pagefront.PlayForward();
		yield return new WaitForSeconds(0.3f);
		pagefront.PlayReverse();
		pageback.PlayForward();
		yield return new WaitForSeconds(0.3f);
		pageback.PlayReverse();
		yield return new WaitForSeconds(0.3f);

        pagebeasts[pagecnt].SetActive(true);
        pagetexts[pagecnt].PlayForward();
		magicbookchange();
	}

	#endregion

	#region 章冊から準ラスの解放メソッド
	
	/// <summary>
	/// 準ラス解放時の色変える奴
	/// </summary>
	public void St08ColorChange(){
		// Whitens the picture on the last page, index 7, which Init never reaches because its loop
		// stops before the current stage.
		pagebeasts[7].GetComponent<UI2DSprite>().color = Color.white;
	}
	
	#endregion
}
