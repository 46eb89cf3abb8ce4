// Stand-in for the web view, movie player and install-check plugins and for Crypt: prints what the player would see.
// Crypt.Decrypt decodes nothing (it returns an empty string); no decoder is written here.
using System.Collections;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	// No page runs here, so cb is never called.
	public void Init(System.Action<string> cb)
	{
	}

	public void LoadURLWithData(string url)
	{
		System.Console.WriteLine("[web] load " + url);
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
	}

	public void SetVisibility(bool visibility)
	{
		System.Console.WriteLine("[web] visible " + (visibility ? "true" : "false"));
	}
}

public class UniWebView : MonoBehaviour
{
}

public class UniWebViewEdgeInsets
{
}

public class InstallCheckPlugin : MonoBehaviour
{
	// Nothing is installed.
	public bool isInstalled(string package)
	{
		return false;
	}
}

public class MediaPlayerCtrl : MonoBehaviour
{
	public event System.Action OnEnd;

	public void Play()
	{
		System.Console.WriteLine("[movie] play");
		StartCoroutine(IPlay());
	}

	// The movie plays for 10 game seconds (switching its object off stops it, as the engine does).
	IEnumerator IPlay()
	{
		yield return new WaitForSeconds(10f);
		System.Console.WriteLine("[movie] end");
		if (OnEnd != null)
		{
			OnEnd();
		}
	}
}

public static class Crypt
{
	public static string Decrypt(string value)
	{
		return string.Empty;
	}
}
