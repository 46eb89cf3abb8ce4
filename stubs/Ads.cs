// Stand-in for the ad kit (AdManager, AdInterstitial and helpers) of the free build: prints the ads it would show.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AdExtension
{
	public enum MovieState
	{
		FINISH
	}

	// One persistent object per T, made on first use (and again if the old one was destroyed).
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (!instance)
				{
					var go = new GameObject(typeof(T).Name);
					Object.DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}
	}

	public static class AdExtensions
	{
		public static string StringBuild(params object[] objects)
		{
			return string.Concat(objects);
		}
	}

	public static class AdDebug
	{
		public static void Log(object message) { Debug.Log(message); }
		public static void LogWarning(object message) { Debug.LogWarning(message); }
		public static void LogError(object message) { Debug.LogError(message); }
		public static void LogException(System.Exception e) { Debug.LogException(e); }
	}
}

namespace Act
{
	// Answers only what the host has put in with SetString.
	public static class ActData
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();

		public static string GetString(string key)
		{
			string value;
			return values.TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}
	}
}

public class AdManager : AdExtension.Singleton<AdManager>
{
	public void Init()
	{
	}

	public void BannerShow(string name = null) { Say("BannerShow", name); }
	public void BannerHide(string name = null) { Say("BannerHide", name); }
	public void RectangleShow(string name) { Say("RectangleShow", name); }
	public void RectangleHide(string name = null) { Say("RectangleHide", name); }

	// No name means every banner / rectangle.
	static void Say(string what, string name)
	{
		System.Console.WriteLine(name == null ? "[ad] " + what : "[ad] " + what + " " + name);
	}
}

public class AdInterstitial : AdExtension.Singleton<AdInterstitial>
{
	public static event System.Action<string, AdExtension.MovieState, string> OnMovieEvent;

	public static bool IsExclusion;

	public void Init()
	{
	}

	public void InterstitialShow()
	{
		System.Console.WriteLine("[ad] InterstitialShow");
	}

	public void StageSelectAdShow()
	{
		System.Console.WriteLine("[ad] StageSelectAdShow");
	}

	public void MovieShow()
	{
		System.Console.WriteLine("[ad] MovieShow");
		StartCoroutine(IMovie());
	}

	// The movie ad plays for 3 game seconds, then reports FINISH.
	IEnumerator IMovie()
	{
		yield return new WaitForSeconds(3f);
		if (OnMovieEvent != null)
		{
			OnMovieEvent("movie", AdExtension.MovieState.FINISH, string.Empty);
		}
	}

	public void MovieDispose()
	{
	}
}

public static class AdUtility
{
	public static bool IsAd { get { return true; } }
}

public static class DeviceInfo
{
	public static bool IsTablet { get { return false; } }
}
