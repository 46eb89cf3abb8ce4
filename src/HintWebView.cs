/*
 * Shows a stage hint page in the web view on this object, loaded from the server with the stage id
 * and whether ads are on. Init loads the page once, while Reload loads it again on every call.
 * Show and Hide toggle the web view and an optional frame, swap the rectangle ad, and run optional
 * show and hide coroutines. The visibility flag is static, so it is shared by every instance.
 */
using UnityEngine;
using System.Collections;
using System;

[RequireComponent(typeof(WebViewObject))]
public class HintWebView : MonoBehaviour 
{
	WebViewObject webviewobj;

	//メニュー画面
	//----------------------
	[SerializeField] GameObject frame;
	public bool IsVisibility
	{
		get
		{
			return IsView;
		}
		set
		{
			IsView = value;

			// With no web view, the stored flag is forced back to false. The frame follows the
			// stored flag, not the requested value.
			if (webviewobj != null)
			{
				webviewobj.SetVisibility(value);
			}
			else
			{
				IsView = false;
			}

			if (frame != null)
			{
				frame.SetActive(IsView);
			}
		}
	}
	public static bool IsView { get; private set; }

	[SerializeField] bool isanswer = true;

	//URLのバックアップ
	public string __url;

	//データ送信
	bool isinit;
	int top;
	static Action<string> pk;

	public Func<IEnumerator> show_delegate;
	public Func<IEnumerator> hide_delegate;

	void Awake() 
	{
		webviewobj = this.gameObject.GetComponent<WebViewObject>();

		if (webviewobj != null)
		{
			webviewobj.Init(msg =>
			{
				Debug.Log(string.Format("CallFromJS[{0}]", msg));
			});
		}

		if (frame != null)
		{
			frame.SetActive(false);
		}
	} 

	void Start()
	{
		var ui_camera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
		var screen_pos = ui_camera.WorldToScreenPoint (this.transform.position);
		// top is the object's distance in pixels from the top of the screen, rounded up. With a
		// screen height of 1920 and a screen y of 1500, it is 420.
		top = Mathf.CeilToInt (Screen.height - screen_pos.y);
	}

	public void Init(int id)
	{
		if (webviewobj != null && (!isinit))
		{
			try
			{
				var url = PublicMethod.StringBuild(ServerExamination.BaseURL,"hint.php","?os=","android","&stage=",id,"&adenable=",AdUtility.IsAd ? "adon" : "adoff");

				this.__url = url;
				webviewobj.LoadURLWithData(url);

				UnityEngine.Debug.Log(url);
	
				try
				{
					// isinit is set only after LoadURLWithData returns. If building or loading the
					// URL throws, the exception is swallowed and a later Init can try again.
					isinit = true;
					// Leaves a 100-pixel top margin above the web view.
					webviewobj.SetMargins(0,100,0,0);
				}
				catch(Exception e)
				{

				}
			}
			catch(Exception e)
			{
				
			}

		}
	}

	/// <summary>
	/// Unlike Init, this ignores isinit and loads the page on every call.
	/// </summary>
	public void Reload(int id)
	{
		if (webviewobj != null)
		{
			try
			{
				var url = PublicMethod.StringBuild(ServerExamination.BaseURL,"hint.php","?os=","android","&stage=",id,"&adenable=",AdUtility.IsAd ? "adon" : "adoff");

				this.__url = url;
				webviewobj.LoadURLWithData(url);

				UnityEngine.Debug.Log(url);

				try
				{
					webviewobj.SetMargins(0,100,0,0);
				}
				catch(Exception e)
				{

				}
			}
			catch(Exception e)
			{

			}

		}
	}

	/// <summary>
	/// メニューモードを表示する
	/// </summary>
	public void Show()
	{
		IsVisibility = true;

		AdExtension.Singleton<AdManager>.Instance.RectangleHide ("レクタングル");

		if (show_delegate != null)
		{
			// The view is already visible before show_delegate's coroutine starts.
			StartCoroutine(IShowEventStart());		
		}
	}

	IEnumerator IShowEventStart()
	{
		yield return StartCoroutine(show_delegate());
	}

	/// <summary>
	/// メニューモードを非表示にする
	/// </summary>
	public void Hide()
	{
		AdExtension.Singleton<AdManager>.Instance.RectangleShow ("レクタングル");

		// The ad comes back at once, but the web view stays visible until hide_delegate's
		// coroutine finishes; only then is IsVisibility set to false.
		StartCoroutine(IHideEventStart());
	}

	IEnumerator IHideEventStart()
	{
		if (hide_delegate != null)
		{
			yield return StartCoroutine(hide_delegate());
		}

		//最後にVisibilityをfalseとする
		IsVisibility = false;
	}
}
