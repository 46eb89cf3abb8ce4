/*
 * Runs a three-frame ending driven by edcnt. The first tap reverses frame 0 and the fade, plays
 * the art tween in and out, fades back and shows frame 1. The second tap swaps frame 1 for frame
 * 2. The third tap reverses the fade over 3 s and loads Result.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// トゥルーエンド
/// </summary>
public class TrueEnd : MonoBehaviour {
	
	public List<TweenAlpha> frames = new List<TweenAlpha>();
	public GameObject btn;
	public TweenAlpha fade;
	public TweenAlpha art;
	
	private int edcnt;
	
	void Start(){
		this.fade.PlayForward();
		StartCoroutine(this.IFadeAfterEvent());
	}
	
	IEnumerator IFadeAfterEvent(){
		yield return new WaitForSeconds(3.2f);
		this.frames[0].PlayForward();
		yield return new WaitForSeconds(2f);
		this.btn.SetActive(true);
	}
	public void OnTapBtn(){
		switch(this.edcnt){
		case 0:
			this.btn.SetActive(false);
			this.frames[0].PlayReverse();
			// The same fade is reused with a duration set before each reverse. Case 0 of
			// IFrameChange replays it forward at this 1 s value.
			this.fade.duration = 1;
			this.fade.PlayReverse();
			StartCoroutine(this.IFrameChange());
			break;
		case 1:
			this.btn.SetActive(false);
			this.frames[1].PlayReverse();
			StartCoroutine(this.IFrameChange());
			break;
		case 2:
			this.btn.SetActive(false);
			this.frames[2].PlayReverse();
			this.fade.duration = 3;
			this.fade.PlayReverse();
			StartCoroutine(this.IFrameChange());
			break;
		default:
			break;
		}
	}
	IEnumerator IFrameChange(){
		yield return new WaitForSeconds(2f);
		switch(this.edcnt){
		case 0:
			this.art.PlayForward();
			yield return new WaitForSeconds(2f);
			this.art.PlayReverse();
			yield return new WaitForSeconds(2f);
			this.fade.PlayForward();
			yield return new WaitForSeconds(1f);
			this.frames[1].PlayForward();
			// edcnt moves on only after frame 1 starts. The button returns 2 s later, 9 s after
			// the tap.
			this.edcnt++;
			yield return new WaitForSeconds(2f);
			this.btn.SetActive(true);
			break;
		case 1:
			this.frames[2].PlayForward();
			yield return new WaitForSeconds(2f);
			this.edcnt++;
			this.btn.SetActive(true);
			break;
		case 2:
			yield return new WaitForSeconds(2f);
			SceneManager.LoadScene("Result");
			break;
		}
	}
}
