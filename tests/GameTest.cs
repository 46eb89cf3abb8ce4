using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine, empty PlayerPrefs and session, and the server setting
/// pointed at the stand-in folder; what the game prints is kept in Out.
/// </summary>
public abstract class GameTest : IDisposable
{
	static readonly string root = FindRoot();
	/// <summary>The movie ad's static event, which the hint panels listen to.</summary>
	protected static readonly FieldInfo MovieEvent = typeof(AdInterstitial).GetField("OnMovieEvent", BindingFlags.Static | BindingFlags.NonPublic);
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", new Uri(Path.Combine(root, "stubs", "server") + "/").AbsoluteUri);
		Host.Reset();
		PlayerPrefs.DeleteAll();
		Clear(typeof(EscapeSystem.Session));
		MovieEvent.SetValue(null, null);
		AdInterstitial.IsExclusion = false;
		Console.SetOut(output);
	}

	public void Dispose() { Console.SetOut(console); }

	/// <summary>Everything printed so far.</summary>
	protected string Out { get { return output.ToString(); } }

	protected static void Load(string scene) { Start.Load(scene); }

	/// <summary>Runs commands, one a line, as typed into the start.</summary>
	protected static string Run(string script) { return Start.Run(script); }

	/// <summary>Runs one of the example's scripts (example/stage01.txt ...).</summary>
	protected static string Script(string file) { return Start.Run(File.ReadAllText(Path.Combine(root, "example", file))); }

	protected static string Show() { return Start.Show(); }

	/// <summary>The line of Show that starts with the given label, without the label.</summary>
	protected static string Shown(string label)
	{
		return Show().Split('\n').Where(l => l.StartsWith(label + ": ")).Select(l => l.Substring(label.Length + 2)).FirstOrDefault();
	}

	/// <summary>The field paths that Show lists as shown for a script type.</summary>
	protected static string[] ShownBy(string type)
	{
		var line = Shown("shown: " + type);
		return line == null ? new string[0] : line.Split(' ');
	}

	/// <summary>A private field of a script, where nothing public shows the state.</summary>
	protected static object Field(object o, string name)
	{
		return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	}

	protected static T Get<T>() where T : Component
	{
		return Host.Objects.Select(g => g.GetComponent<T>()).First(c => c != null);
	}

	static void Clear(Type type)
	{
		foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
		{
			(f.GetValue(null) as System.Collections.IDictionary)?.Clear();
		}
	}

	static string FindRoot()
	{
		var dir = new DirectoryInfo(AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(dir.FullName, "EscapeGame.sln"))) dir = dir.Parent;
		return dir.FullName;
	}
}
