/*
 * Plays an opening of six panels in order, then loads Stage01. Each panel change covers the screen
 * with fadechange, swaps opscene entries behind it and uncovers again. Buttons in btns gate every
 * advance. The op03, op04 and op05 counters let one button run several steps inside its panel
 * before the next change. The "oped" sound starts in Start and is stopped in IStageMove.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 【OPシーン管理】
/// </summary>
public class Openning : MonoBehaviour {

	/// <summary>
	/// Panel roots in play order. Each change switches the current entry off and the next one on.
	/// </summary>
	public List<GameObject> opscene;
	public List<GameObject> op01;
	public List<GameObject> op02;
	public List<GameObject> op03;
	public List<GameObject> op04;
	public List<GameObject> op05;
	public List<GameObject> op06;
	public List<GameObject> beasts;
	/// <summary>
	/// btns[0] to btns[5] gate the panels. Each handler hides its own button first, and the
	/// coroutine it starts shows a button again only when its animation is done.
	/// </summary>
	public List<GameObject> btns;
	public TweenAlpha fade;
	/// <summary>
	/// Cover tween for panel changes: PlayForward, the opscene swap 0.6 s later, then PlayReverse
	/// after a further 0.5 s.
	/// </summary>
	public TweenAlpha fadechange;
	
	/// <summary>
	/// Tap counters for btns[2], btns[3] and btns[4]. Each handler branches on the incremented
	/// value, so the last value of each leaves its panel.
	/// </summary>
	private int op03cnt;
	private int op04cnt;
	private int op05cnt;
	
	void Start(){
		this.fade.PlayForward();
		AudioController.Play("oped");
		StartCoroutine(this.IFadeAfterEvent());
	}
	/// <summary>
	/// Timeline after Start: op01[0] and op01[2] at 3.2 s, op01[1] at 4.2 s, the tweens and op01[3]
	/// at 5.7 s, and btns[0] at 6.7 s.
	/// </summary>
	IEnumerator IFadeAfterEvent(){
		yield return new WaitForSeconds(3.2f);
		this.op01[0].SetActive(true);
		this.op01[2].SetActive(true);
		yield return new WaitForSeconds(1f);
		this.op01[1].SetActive(true);
		yield return new WaitForSeconds(1.5f);
		this.op01[0].GetComponent<TweenAlpha>().PlayForward();
		this.op01[1].GetComponent<TweenAlpha>().PlayReverse();
		this.op01[3].SetActive(true);
		yield return new WaitForSeconds(1f);
		this.btns[0].SetActive(true);
	}
	public void OnBtn01(){
		this.btns[0].SetActive(false);
		this.fadechange.PlayForward();
		StartCoroutine(this.IOp02());
	}
	IEnumerator IOp02(){
		yield return new WaitForSeconds(0.6f);
		this.opscene[0].SetActive(false);
		this.opscene[1].SetActive(true);
		this.op02[0].SetActive(true);
		this.op02[1].SetActive(true);
		yield return new WaitForSeconds(0.5f);
		this.fadechange.PlayReverse();
		yield return new WaitForSeconds(1.2f);
		this.op02[2].GetComponent<TweenRotation>().PlayForward();
		yield return new WaitForSeconds(1f);
		this.op02[3].SetActive(true);
		this.op02[4].SetActive(true);
		yield return new WaitForSeconds(1f);
		this.btns[1].SetActive(true);
	}
	public void OnBtn02(){
		this.btns[1].SetActive(false);
		this.fadechange.PlayForward();
		StartCoroutine(this.IOp03());
	}
	IEnumerator IOp03(){
		yield return new WaitForSeconds(0.6f);
		this.opscene[1].SetActive(false);
		this.opscene[2].SetActive(true);
		this.op03[0].SetActive(true);
		this.op03[1].SetActive(true);
		yield return new WaitForSeconds(0.5f);
		this.fadechange.PlayReverse();
		yield return new WaitForSeconds(1.2f);
		this.btns[2].SetActive(true);
	}
	public void OnBtn03(){
		this.btns[2].SetActive(false);
		this.op03cnt++;
		if(this.op03cnt == 1){
			this.op03[1].GetComponent<TweenAlpha>().PlayReverse();
			this.op03[0].GetComponent<TweenPosition>().PlayForward();
			StartCoroutine(this.IOp03_1());
		}else if(this.op03cnt == 2){
			// op03[3] is switched on by IOp03_1, so this branch relies on the first tap's
			// coroutine having run.
			this.op03[3].GetComponent<TweenAlpha>().PlayReverse();
			StartCoroutine(this.IOp03_2());
		}else if(this.op03cnt == 3){
			this.fadechange.PlayForward();
			StartCoroutine(this.IOp04());
		}
	}
	IEnumerator IOp03_1(){
		yield return new WaitForSeconds(1.2f);
		this.op03[2].SetActive(true);
		this.op03[3].SetActive(true);
		yield return new WaitForSeconds(1.2f);
		this.btns[2].SetActive(true);
	}
	IEnumerator IOp03_2(){
		yield return new WaitForSeconds(1.2f);
		// op03[2] was switched on in IOp03_1, which is why it can be moved here.
		this.op03[2].GetComponent<TweenPosition>().PlayForward();
		this.op03[4].SetActive(true);
		yield return new WaitForSeconds(1.2f);
		this.btns[2].SetActive(true);
	}
	IEnumerator IOp04(){
		yield return new WaitForSeconds(0.6f);
		this.opscene[2].SetActive(false);
		this.opscene[3].SetActive(true);
		this.op04[0].SetActive(true);
		this.op04[1].SetActive(true);
		this.op04[2].SetActive(true);
		yield return new WaitForSeconds(0.5f);
		this.fadechange.PlayReverse();
		yield return new WaitForSeconds(1.2f);
		this.btns[3].SetActive(true);
	}
	public void OnBtn04(){
		this.btns[3].SetActive(false);
		this.op04cnt++;
		if(this.op04cnt == 1){
			this.op04[2].GetComponent<TweenAlpha>().PlayReverse();
			StartCoroutine(this.IOp04_01());
		}else if(this.op04cnt == 2){
			this.fadechange.PlayForward();
			StartCoroutine(this.IOp05());
		}
	}
	IEnumerator IOp04_01(){
		yield return new WaitForSeconds(1.2f);
		this.op04[1].GetComponent<TweenPosition>().PlayForward();
		this.op04[3].SetActive(true);
		yield return new WaitForSeconds(0.5f);
		this.op04[4].SetActive(true);
		yield return new WaitForSeconds(1.2f);
		this.btns[3].SetActive(true);
	}
	IEnumerator IOp05(){
		yield return new WaitForSeconds(0.6f);
		this.opscene[3].SetActive(false);
		this.opscene[4].SetActive(true);
		this.op05[0].SetActive(true);
		this.op05[1].SetActive(true);
		this.op05[2].SetActive(true);
		this.op05[3].SetActive(true);
		yield return new WaitForSeconds(0.5f);
		this.fadechange.PlayReverse();
		yield return new WaitForSeconds(1.2f);
		this.btns[4].SetActive(true);
	}
	public void OnBtn05(){
		this.btns[4].SetActive(false);
		this.op05cnt++;
		if(this.op05cnt == 1){
			this.op05[2].GetComponent<TweenAlpha>().PlayReverse();
			this.op05[3].GetComponent<TweenAlpha>().PlayReverse();
			this.op05[4].SetActive(true);
			StartCoroutine(this.IOp05_01());
		}else if(this.op05cnt == 2){
			this.op05[1].GetComponent<TweenAlpha>().PlayReverse();
			// op05[5] was switched on by IOp05_01 after the first tap.
			this.op05[5].GetComponent<TweenAlpha>().PlayReverse();
			StartCoroutine(this.IBeastFly());
		}
	}
	IEnumerator IOp05_01(){
		yield return new WaitForSeconds(1.2f);
		this.op05[5].SetActive(true);
		yield return new WaitForSeconds(1.2f);
		this.btns[4].SetActive(true);
	}
	/// <summary>
	/// After a 1.2 s wait, beasts[0] to beasts[7] switch on 0.3 s apart, so the last appears 3.3 s
	/// after the tap. The cover change to opscene[5] starts 2.2 s later. op06[0] and btns[5] follow
	/// 1.2 s apart after the uncover.
	/// </summary>
	IEnumerator IBeastFly(){
		yield return new WaitForSeconds(1.2f);
		this.beasts[0].SetActive(true);
		yield return new WaitForSeconds(0.30f);
		this.beasts[1].SetActive(true);
		yield return new WaitForSeconds(0.30f);
		this.beasts[2].SetActive(true);
		yield return new WaitForSeconds(0.30f);
		this.beasts[3].SetActive(true);
		yield return new WaitForSeconds(0.30f);
		this.beasts[4].SetActive(true);
		yield return new WaitForSeconds(0.30f);
		this.beasts[5].SetActive(true);
		yield return new WaitForSeconds(0.30f);
		this.beasts[6].SetActive(true);
		yield return new WaitForSeconds(0.30f);
		this.beasts[7].SetActive(true);
		yield return new WaitForSeconds(2.2f);
		this.fadechange.PlayForward();
		yield return new WaitForSeconds(0.6f);
		this.opscene[4].SetActive(false);
		this.opscene[5].SetActive(true);
		yield return new WaitForSeconds(0.5f);
		this.fadechange.PlayReverse();
		yield return new WaitForSeconds(1.2f);
		this.op06[0].SetActive(true);
		yield return new WaitForSeconds(1.2f);
		this.btns[5].SetActive(true);
	}
	public void OnBtn06(){
		this.btns[5].SetActive(false);
		this.op06[0].GetComponent<TweenAlpha>().PlayReverse();
		StartCoroutine(this.IStageMove());
	}
	/// <summary>
	/// The stop of "oped" is given 2 s, and the scene load waits the same 2 s.
	/// </summary>
	IEnumerator IStageMove(){
		yield return new WaitForSeconds(1f);
		AudioController.Stop("oped",2f);
		yield return new WaitForSeconds(2f);
		SceneManager.LoadScene("Stage01");
	}
}
