/*
 * Runs a two-frame ending: after the fade, frame 0 shows, and each tap fades a frame out, then
 * IFrameChange either shows frame 1 or, on the second tap, loads Title. edcnt picks the step a tap
 * runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// ノーマルエンド
/// </summary>
public class NormalEnd : MonoBehaviour {

	public List<TweenAlpha> frames = new List<TweenAlpha>();
	public GameObject btn;
	public TweenAlpha fade;

	private int edcnt;

	void Start(){
		this.fade.PlayForward();
		StartCoroutine(IFadeAfterEvent());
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
			StartCoroutine(this.IFrameChange());
			break;
		case 1:
			this.btn.SetActive(false);
			this.frames[1].PlayReverse();
			this.fade.PlayReverse();
			StartCoroutine(this.IFrameChange());
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Reads edcnt after the 2 s wait. The button stays hidden until edcnt moves, so the value
	/// still matches the tap that started this coroutine.
	/// </summary>
	IEnumerator IFrameChange(){
		yield return new WaitForSeconds(2f);
		switch(this.edcnt){
		case 0:
			this.frames[1].PlayForward();
			yield return new WaitForSeconds(2f);
			this.edcnt++;
			this.btn.SetActive(true);
			break;
		case 1:
			yield return new WaitForSeconds(2f);
			SceneManager.LoadScene("Title");
			break;
		}
	}
}
