/*
 * Wraps a fade object and its collider. Init must run first, because it activates obj and caches
 * the ImageFade and Collider2D that the fade methods use.
 */
using UnityEngine;
using System.Collections;

public class UI_Fade : MonoBehaviour
{
	public GameObject obj;
	
	public ImageFade i_fade { get; set; }
	
	public Collider2D col2d { get; set; }
	
	/// <summary>
	/// 処理開始処理
	/// </summary>
	public void Init()
	{
		obj.SetActive(true);
		i_fade = obj.GetComponent<ImageFade>();
		col2d = obj.GetComponent<Collider2D>();
	}
	
	/// <summary>
	/// 処理開始処理（アルファ値指定可）
	/// </summary>
	public void Init(float alpha)
	{
		Init();
		Color c = i_fade.color;
		c.a = alpha;
		// Presets only the alpha of the fade color, keeping its RGB.
		i_fade.color = c;
	}
	
	/// <summary>
	/// イン処理
	/// </summary>
	/// <returns></returns>
	public IEnumerator FadeIn(float time)
	{
		// The collider is on for the whole fade and off once FadeIn completes.
		col2d.enabled = true;
		yield return StartCoroutine(i_fade.FadeStart(time));
		col2d.enabled = false;
	}

	/// <summary>
	/// アウト処理
	/// </summary>
	/// <returns></returns>
	public IEnumerator FadeOut(float time)
	{
		col2d.enabled = true;
		// Unlike FadeIn, FadeOut leaves the collider enabled after it ends.
		yield return StartCoroutine(i_fade.FadeReverse(time));
	}
	
	/// <summary>
	/// フェードをリセット
	/// </summary>
	public void FadeReset()
	{
		i_fade.FadeReset();
	}
}
