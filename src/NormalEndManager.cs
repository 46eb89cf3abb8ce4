/*
 * Drives the normal-ending scene on top of GameManager. Start sets necnt to 1 and shows the first
 * line. Each later BackBtnAction call runs the step for the current necnt and moves it on, through
 * five steps. Steps 3 and 5 fade to black and hand off to IBlackAfter, whose button feeds
 * OnBlackBackBtn. That tap counter walks the labels, leaves the black at num 3, and on its fourth
 * tap runs IResult to show the result view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NormalEndManager : GameManager {

	public GameObject boynObj01;
	public GameObject girlnobj01;
	public GameObject boynobj02;
	public GameObject girlnobj02;
	public GameObject neobj;
	public TweenAlpha black;
	public TweenAlpha moya;
	public TweenAlpha label01;
	public TweenAlpha label02;
	public TweenAlpha label03;
	public TweenAlpha label04;
	public TweenAlpha label05;
	public GameObject blackbackbtn;
	public GameObject result;

	/// <summary>
	/// Scenario step. BackBtnAction moves it on once per handled call, so from 6 upward a call does
	/// nothing beyond the base call.
	/// </summary>
	private int necnt = 0;
	/// <summary>
	/// Counts blackbackbtn taps across both black sequences and is never reset, so the fourth tap
	/// falls after step 5.
	/// </summary>
	private int blackbackcnt;
	private string line_url;

	protected override IEnumerator Start () {
		yield return StartCoroutine (base.Start ()); // これ呼ぶの忘れると開始位置に戻れない

		this.line_url = "https://line.example/friends";

		// ツールボタン毎の初期化
		ui.tool.top.obj.SetActive (false);
		ui.tool.action.obj.SetActive (true);
		ui.tool.move.obj.SetActive (false);

		// シナリオ進行
		yield return new WaitForSeconds(0.01f);
		this.necnt++;
		UpscreenShow ("Up_Text", "upscreen", false);
		TextShow ("ノーマルエンドセリフ", 0);

		AudioController.PlayMusic("end");

		yield break;
	}
	// =========================================
	protected override void StageUpdate () {
	}
	// =========================================
	protected override void Gimmic (Transform obj3d = null, Transform obj2d = null) {
		base.Gimmic (obj3d,obj2d);

		string obj_name = "";
		string obj_name2d = "";

		// 3Dオブジェクトをタップ
		if (obj3d != null) {
			obj_name = obj3d.name;

		}
		// UIタップ
		if (obj2d != null) {
			obj_name2d = obj2d.name;

		}
	}
	// =========================================
	public override void LocationEvent(int screen_num) {
		base.LocationEvent (screen_num);

	}
	// =========================================
	public override void TapBtnAction(string text_gimmic=""){
		base.TapBtnAction (text_gimmic);
	}
	// =========================================
	public override void BackBtnAction(){
		base.BackBtnAction ();

		// Each branch bumps necnt before its work, so one call runs exactly one step, and each
		// branch hides the move tool button.
		if(this.necnt == 1){
			this.necnt++;
			this.ui.tool.move.obj.SetActive(false);
			UpscreenShow ("Up_Text", "upscreen", false);
			TextShow ("ノーマルエンドセリフ", 8);
			this.boynObj01.GetComponent<TweenAlpha>().PlayForward();
			this.girlnobj01.GetComponent<TweenAlpha>().PlayForward();
			this.boynobj02.SetActive(true);
			this.girlnobj02.SetActive(true);
		}else if(this.necnt == 2){
			this.necnt++;
			this.ui.tool.move.obj.SetActive(false);
			this.boynobj02.GetComponent<TweenAlpha>().PlayReverse();
			// This step's text waits 1.5 s in IGirlTalkEvent, after boynobj02 starts its reverse
			// tween.
			StartCoroutine(this.IGirlTalkEvent());
		}else if(this.necnt == 3){
			this.necnt++;
			this.ui.tool.move.obj.SetActive(false);
			this.black.PlayForward();
			StartCoroutine(IBlackAfter(0));
		}else if(this.necnt == 4){
			this.necnt++;
			this.ui.tool.move.obj.SetActive(false);
			UpscreenShow ("Up_Text", "upscreen", false);
			TextShow ("ノーマルエンドセリフ", 23);
			this.moya.PlayForward();
		}else if(this.necnt == 5){
			this.necnt++;
			this.ui.tool.move.obj.SetActive(false);
			this.black.PlayForward();
			StartCoroutine(IBlackAfter(4));
		}
	}
	IEnumerator IGirlTalkEvent(){
		yield return new WaitForSeconds(1.5f);
		UpscreenShow ("Up_Text", "upscreen", false);
		TextShow ("ノーマルエンドセリフ", 13);
	}
	IEnumerator IBlackAfter(int num){
		if(num == 0){
			yield return new WaitForSeconds(2.2f);
			this.girlnobj02.SetActive(false);
			this.label01.PlayForward();
		}else if(num == 1){
			this.label01.PlayReverse();
			yield return new WaitForSeconds(1.0f);
			this.label02.PlayForward();
		}else if(num == 2){
			this.label02.PlayReverse();
			yield return new WaitForSeconds(1.0f);
			this.label03.PlayForward();
		}else if(num == 3){
			this.label03.PlayReverse();
			yield return new WaitForSeconds(1.5f);
			this.black.PlayReverse();
			AudioController.StopMusic(1.5f);
		}else if(num == 4){
			// Timeline from the call: label04 at 3.2 s, label05 at 4.7 s, then 1 s plus the shared
			// 1.2 s, so the button appears at 6.9 s.
			yield return new WaitForSeconds(3.2f);
			this.label04.PlayForward();
			yield return new WaitForSeconds(1.5f);
			this.label05.PlayForward();
			yield return new WaitForSeconds(1.0f);
		}
		if(num != 3){
			yield return new WaitForSeconds(1.2f);
			this.blackbackbtn.SetActive(true);
		} else {
			yield return new WaitForSeconds(2f);
			AudioController.PlayMusic("bgm");
			AudioController.Play("bgm_insects");
			UpscreenShow ("Up_Text", "upscreen", false);
			TextShow ("ノーマルエンドセリフ", 16);
		}
	}
	public void OnBlackBackBtn(){
		AudioController.Play("up");
		this.blackbackcnt++;
		this.blackbackbtn.SetActive(false);
		// blackbackcnt is never 0 here, so num 0 can only come from step 3. Taps 1 to 3 move through
		// label01 to label03. Tap 4 follows num 4 (step 5) and ends the scene.
		if(this.blackbackcnt != 4){
			StartCoroutine(IBlackAfter(this.blackbackcnt));
		}else{
			this.label04.PlayReverse();
			// Set before PlayReverse so that this reverse uses a 1 s duration.
			this.label05.duration = 1f;
			this.label05.PlayReverse();
			StartCoroutine(this.IResult());
		}
	}
	/// <summary>
	/// Both fades are awaited, so black is switched off and result and neobj are switched on only
	/// after the 2 s fade-out ends.
	/// </summary>
	IEnumerator IResult(){
		yield return StartCoroutine(this.ui.fade.FadeOut(2f));
		this.black.gameObject.SetActive(false);
		this.result.SetActive(true);
		this.neobj.SetActive(true);
		yield return StartCoroutine(this.ui.fade.FadeIn(3f));
	}
	public void OnLineFriends(){
		Application.OpenURL(this.line_url);
	}
}
