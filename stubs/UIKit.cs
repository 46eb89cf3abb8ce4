// Stand-in for the UI kit (widgets, labels, input, tweens): tweens really move their value over game time.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UIBasicSprite : UIWidget { }

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UI2DSprite : UIBasicSprite { }

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 28;
	public int spacingX;
	public int spacingY;
}

public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UICamera : MonoBehaviour
{
	/// <summary>
	/// Here this is Camera.main; in NGUI it is the camera of the current UICamera event handler,
	/// which need not be the one tagged MainCamera.
	/// </summary>
	public static Camera mainCamera { get { return Camera.main; } }
}

/// <summary>
/// Moves a value from `from` to `to` over `duration` game seconds while enabled, forward or in
/// reverse, and switches itself off at the end.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor;
	bool forward = true;

	protected abstract void Apply(float t);

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	void Play(bool forward)
	{
		this.forward = forward;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = forward ? 0f : 1f;
		Apply(factor);
	}

	void Update()
	{
		factor = Mathf.Clamp01(factor + (duration > 0 ? Time.deltaTime / duration : 1f) * (forward ? 1 : -1));
		Apply(factor);
		if (factor == (forward ? 1f : 0f)) enabled = false;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	public float value { get; private set; } = 1f;

	protected override void Apply(float t)
	{
		value = Mathf.Lerp(from, to, t);
		var w = GetComponent<UIWidget>();
		if (w != null) w.alpha = value;
		var s = GetComponent<SpriteRenderer>();
		if (s != null) s.color = new Color(s.color.r, s.color.g, s.color.b, value);
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Apply(float t)
	{
		var c = Color.Lerp(from, to, t);
		var w = GetComponent<UIWidget>();
		if (w != null) w.color = c;
		var s = GetComponent<SpriteRenderer>();
		if (s != null) s.color = c;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void Apply(float t) { transform.localPosition = Vector3.Lerp(from, to, Mathf.Clamp01(t)); }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void Apply(float t) { transform.localEulerAngles = Vector3.Lerp(from, to, Mathf.Clamp01(t)); }
}
