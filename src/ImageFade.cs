/*
 * Fades a sprite's colour between start_color and end_color using a TweenColor on the same object.
 * Awake caches whichever of SpriteRenderer, UISprite or UI2DSprite it finds first, checked in that
 * order. The color property reads and writes that cached component and returns white when none was
 * found. FadeStart and FadeReverse set up the tween, restart it, and wait its duration, so callers
 * can yield on them.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// フェードイン アウトをさせるクラス
/// </summary>
[RequireComponent (typeof (TweenColor))]
public class ImageFade : MonoBehaviour 
{
	SpriteRenderer   uni_sprite;
	UISprite         ngui_sprite;
	UI2DSprite       ngui_2dsprite;

	public Color color 
	{ 
		get
		{
			Color c = Color.white;
			if (uni_sprite != null)
			{
				c = uni_sprite.color;
			}
			else if (ngui_2dsprite != null)
			{
				c = ngui_2dsprite.color;
			} 
			else if (ngui_sprite != null)
			{
				c = ngui_sprite.color;
			}

			return c;
		}
		set 
		{
			if (uni_sprite != null)
			{
				uni_sprite.color = value;
			}
			else if (ngui_2dsprite != null)
			{
				ngui_2dsprite.color = value;
			}
			else if(ngui_sprite != null)
			{
				ngui_sprite.color = value;
			}
		}  
	}
	TweenColor tween;

	public Color start_color;
	public Color end_color;

	void Awake()
	{

		if (this.GetComponent<TweenColor>() == null)
		{
			this.gameObject.AddComponent<TweenColor>();
		}

		tween = this.GetComponent<TweenColor> ();

		if (this.GetComponent<SpriteRenderer>() != null)
		{
			uni_sprite = this.GetComponent<SpriteRenderer>();
		}
		else if (this.GetComponent<UISprite>() != null)
		{
			ngui_sprite = this.GetComponent<UISprite>();
		}
		else if(this.GetComponent<UI2DSprite>() != null)
		{
			ngui_2dsprite = this.GetComponent<UI2DSprite>();
		}
	}

	public IEnumerator FadeStart(float time)
	{
		this.SetFadeTween(start_color,end_color,time);

		//リセット
		tween.ResetToBeginning ();

		// ResetToBeginning before PlayForward restarts the tween from its start colour, even if an
		// earlier fade is midway.
		tween.PlayForward ();

		// The wait equals the tween duration, so yielding on this coroutine ends when the fade
		// does.
		yield return new WaitForSeconds (time);
	}

	public IEnumerator FadeReverse(float time)
	{
		// Same as FadeStart with the colours swapped, so the fade runs from end_color back to
		// start_color.
		this.SetFadeTween(end_color,start_color,time);

		//リセット
		tween.ResetToBeginning ();

		tween.PlayForward ();

		yield return new WaitForSeconds (time);
	}


	public void FadeReset()
	{
		// Checks the components again instead of the cached fields, and resets to plain white
		// rather than to start_color.
		if (this.GetComponent<SpriteRenderer>() != null)
		{
			uni_sprite.color = Color.white;
		}
		else if (this.GetComponent<UISprite>() != null)
		{
			ngui_sprite.color = Color.white;
		}
		else if(this.GetComponent<UI2DSprite>() != null)
		{
			ngui_2dsprite.color = Color.white;
		}
	}

	private void SetFadeTween(Color f,Color t,float set_time)
	{
		tween.from = f;
		tween.to = t;
		tween.duration = set_time;
	}
}
