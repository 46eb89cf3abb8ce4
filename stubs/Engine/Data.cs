// Stand-in for the game engine's data, scene, web and logging services (UnityEngine, .Events, .Networking, .SceneManagement).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset(string text) { this.text = text; }
	}

	/// <summary>Reads the Resources folder shipped beside the build.</summary>
	public static class Resources
	{
		/// <summary>
		/// Only TextAsset loads, from .json or .txt files in a Resources folder beside the build;
		/// other types give null, whereas Unity loads any asset type packed into the build.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			foreach (var ext in new[] { ".json", ".txt" })
			{
				var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
				if (File.Exists(file) && typeof(T).IsAssignableFrom(typeof(TextAsset))) return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = path };
			}
			return null;
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		/// <summary>
		/// Built on System.Text.Json, so non-public fields, SerializeField ones included, stay
		/// unread, while Unity's JsonUtility fills them.
		/// </summary>
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
	}

	/// <summary>
	/// Kept in a file beside the build between runs, as on a phone; every change is written at once.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> data;
		static string File_ { get { return Path.Combine(AppContext.BaseDirectory, "playerprefs.json"); } }

		static Dictionary<string, JsonElement> Data
		{
			get
			{
				if (data == null)
				{
					data = File.Exists(File_)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(File_))
						: new Dictionary<string, JsonElement>();
				}
				return data;
			}
		}

		/// <summary>What is saved, for the host to show.</summary>
		public static IEnumerable<KeyValuePair<string, string>> Entries
		{
			get { return Data.OrderBy(e => e.Key).Select(e => new KeyValuePair<string, string>(e.Key, e.Value.ToString())).ToList(); }
		}

		static void Set(string key, object value)
		{
			Data[key] = JsonSerializer.SerializeToElement(value);
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			JsonElement e;
			int v;
			return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out v) ? v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			JsonElement e;
			return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			JsonElement e;
			return Data.TryGetValue(key, out e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
		}

		public static bool HasKey(string key) { return Data.ContainsKey(key); }
		public static void DeleteKey(string key) { Data.Remove(key); Save(); }
		public static void DeleteAll() { Data.Clear(); Save(); }
		public static void Save() { File.WriteAllText(File_, JsonSerializer.Serialize(Data)); }
	}

	public static class Application
	{
		/// <summary>
		/// Prints the address instead of opening it, as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
		public static void LogException(Exception e) { Console.WriteLine("exception: " + e); }
	}

	public class WWW
	{
		public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void Invoke() { foreach (var l in listeners.ToList()) l(); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		/// <summary>The scene is swapped at the end of this frame.</summary>
		public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		public string text { get; internal set; }
	}

	/// <summary>Reads http(s) and file:// addresses for real; the request completes within Send.</summary>
	public class UnityWebRequest : IDisposable
	{
		/// <summary>
		/// Requests time out after 20 seconds, where Unity's timeout defaults to none.
		/// </summary>
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

		public string url { get; private set; }
		public bool isError { get; private set; }
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public DownloadHandler downloadHandler { get; private set; } = new DownloadHandler();

		public static UnityWebRequest Get(string url) { return new UnityWebRequest { url = url }; }

		public AsyncOperation Send()
		{
			try
			{
				var uri = new Uri(url);
				if (uri.IsFile)
				{
					downloadHandler.text = File.ReadAllText(uri.LocalPath);
					responseCode = 200;
				}
				else
				{
					using (var response = client.GetAsync(uri).Result)
					{
						responseCode = (long)response.StatusCode;
						downloadHandler.text = response.Content.ReadAsStringAsync().Result;
					}
				}
			}
			catch (Exception e)
			{
				isError = true;
				error = (e.InnerException ?? e).Message;
			}
			return new AsyncOperation { isDone = true };
		}

		public void Dispose() { }
	}
}
