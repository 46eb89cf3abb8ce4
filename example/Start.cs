// The command interpreter that Program and the tests drive: a command is a tap, a click, a wait, a scene load or a look.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Start
{
	static readonly Assembly game = typeof(GameManager).Assembly, stubs = typeof(GameObject).Assembly;
	const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

	/// <summary>Registers the scene builders, loads the scene and runs one frame (Start).</summary>
	public static void Load(string scene)
	{
		Scenes.Register();
		Host.LoadScene(scene);
		Host.Step();
	}

	/// <summary>Runs one command line and returns what it prints ("" for none). A frame follows
	/// a tap, pause, resume or load; click is its own frame; wait runs frames; show runs none.</summary>
	public static string Do(string command)
	{
		int hash = command.IndexOf('#');
		var words = (hash < 0 ? command : command.Substring(0, hash)).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		string output = "";
		try
		{
			switch (words[0])
			{
			case "show": return Show();
			case "wait": Host.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); return "";
			case "click": return Click(words[1]);
			case "load": Load(words[1]); return "";
			case "pause": Host.Pause(true); break;
			case "resume": Host.Pause(false); break;
			default: output = Call(words[0], words.Skip(1).ToArray()); break;
			}
		}
		catch (Exception e)
		{
			output = "error: " + ((e as TargetInvocationException)?.InnerException ?? e).Message;
		}
		Host.Step();
		return output;
	}

	/// <summary>Runs every line of a script and returns what the commands printed.</summary>
	public static string Run(string script)
	{
		return string.Join("\n", script.Split('\n').Select(Do).Where(o => o.Length > 0));
	}

	/// <summary>The object of that name with a collider, one that takes taps first; null if none has one.</summary>
	static GameObject Button(string name)
	{
		return Host.Objects.Where(g => g.name == name && (g.GetComponent<Collider>() || g.GetComponent<Collider2D>()))
			.OrderBy(g => Tappable(g) ? 0 : 1).FirstOrDefault();
	}

	/// <summary>On a phone a button takes a tap only while it is shown and its collider is on.</summary>
	static bool Tappable(GameObject g)
	{
		var col = g.GetComponent<Collider>();
		return g.activeInHierarchy && (col ? col.enabled : g.GetComponent<Collider2D>().enabled);
	}

	static string Click(string name)
	{
		var go = Button(name);
		if (go == null) return "error: no collider named " + name;
		var col = go.GetComponent<Collider>();
		var b = col ? col.bounds : go.GetComponent<Collider2D>().bounds;
		Host.Click(new Vector2(b.center.x, b.center.y));
		return "";
	}

	/// <summary>`Type.Method args`: on the scene's component of that type (or a subclass), else static.</summary>
	static string Call(string target, string[] args)
	{
		int dot = target.LastIndexOf('.');
		if (dot < 0) return "error: unknown command " + target;
		string typeName = target.Substring(0, dot), member = target.Substring(dot + 1);
		var type = game.GetTypes().Concat(stubs.GetTypes()).FirstOrDefault(t => t.FullName == typeName || t.Name == typeName);
		if (type == null) return "error: no type " + typeName;
		var off = args.Select(Button).FirstOrDefault(g => g != null && !Tappable(g));
		if (off != null) return "[tap] " + off.name + " is off or hidden: it takes no tap";
		var self = Components().FirstOrDefault(type.IsInstanceOfType);
		var types = new List<Type>();
		for (var t = self != null ? self.GetType() : type; t != null; t = t.BaseType) types.Add(t);
		foreach (var m in types.SelectMany(t => t.GetMethods(All)).Where(m => m.Name == member))
		{
			var ps = m.GetParameters();
			if (args.Length > ps.Length || args.Length < ps.Count(p => !p.HasDefaultValue)) continue;
			var values = new object[ps.Length];
			bool ok = true;
			for (int i = 0; i < ps.Length && ok; i++)
			{
				if (i < args.Length) ok = Convert(args[i], ps[i].ParameterType, out values[i]);
				else values[i] = ps[i].DefaultValue;
			}
			if (!ok) continue;
			if (!m.IsStatic && self == null) return "error: no " + typeName + " in the scene";
			var result = m.Invoke(m.IsStatic ? null : self, values);
			if (result is IEnumerator e)
			{
				if (self is MonoBehaviour mb && !m.IsStatic) mb.StartCoroutine(e);
				else Host.Run(e);
				return "";
			}
			return m.ReturnType == typeof(void) ? "" : Format(result);
		}
		foreach (var t in types)
		{
			var p = t.GetProperty(member, All);
			if (p != null) return Format(p.GetValue(p.GetGetMethod(true).IsStatic ? null : self));
			var f = t.GetField(member, All);
			if (f != null) return Format(f.GetValue(f.IsStatic ? null : self));
		}
		return "error: no " + member + " on " + typeName + " for " + args.Length + " arguments";
	}

	static bool Convert(string s, Type t, out object value)
	{
		value = null;
		if (t == typeof(string)) value = s;
		else if (t == typeof(int) && int.TryParse(s, out int i)) value = i;
		else if (t == typeof(float) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) value = f;
		else if (t == typeof(bool) && bool.TryParse(s, out bool b)) value = b;
		else if (t.IsEnum && Enum.TryParse(t, s, out object en)) value = en;
		else if (t == typeof(GameObject)) value = Find(s);
		else if (typeof(Component).IsAssignableFrom(t)) value = Find(s)?.GetComponent(t);
		return value != null;
	}

	/// <summary>A GameObject of the scene by name, active ones first.</summary>
	public static GameObject Find(string name)
	{
		return Host.Objects.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
	}

	/// <summary>Every component of the scene.</summary>
	public static IEnumerable<Component> Components()
	{
		return Host.Objects.SelectMany(g => g.GetComponents<Component>());
	}

	static string Format(object v)
	{
		if (v == null) return "null";
		if (v is string s) return s;
		if (v is IEnumerable list) return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
		// A label or text component reads as its text.
		var text = v is Component ? v.GetType().GetField("text") : null;
		if (text != null) return Format(text.GetValue(v));
		return v.ToString();
	}

	/// <summary>What the screen shows, one fact a line.</summary>
	public static string Show()
	{
		var lines = new List<string> { "scene: " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + " stage_num " + GameEngine.stage_num };
		var g = Components().OfType<GameEngine>().FirstOrDefault();
		if (g != null)
		{
			var ui = g.ui;
			lines.Add("room: " + g.screen.now_screen + " " + ui.tool.top.location_label.text);
			lines.Add("close-up: " + (g.up_screen.up_data.Count > 0 ? string.Join(" ", g.up_screen.up_data) : "none"));
			lines.Add("text: " + (ui.tool.bottom.text_frame.activeSelf ? ui.text.label.text : "none"));
			lines.Add("items: " + string.Join(" ", g.item.box_state) + " (state " + (string.IsNullOrEmpty(g.item.item_state) ? "none" : g.item.item_state) + ")");
			var panels = new List<string>();
			void Up(string name, GameObject o) { if (o && o.activeInHierarchy) panels.Add(name); }
			Up("top", ui.tool.top.obj);
			Up("bottom", ui.tool.bottom.obj);
			Up("action", ui.tool.action.obj);
			if (ui.tool.move.obj.activeInHierarchy)
			{
				var arrows = new[] { ui.tool.move.left, ui.tool.move.right, ui.tool.move.center }.Where(a => a.activeInHierarchy);
				panels.Add("move(" + string.Join(" ", arrows.Select(a => a.name.Substring(5))) + ")");
			}
			Up("menu", ui.menu.obj);
			Up("joint", ui.joint.obj);
			if (ui.hint.IsActive) panels.Add("hint");
			Up("clear", ui.clear.obj);
			Up("backlog", ui.log.obj);
			if (HintWebView.IsView) panels.Add("webview");
			lines.Add("panels: " + (panels.Count > 0 ? string.Join(" ", panels) : "none"));
		}
		foreach (var c in Components().Where(c => c.GetType().Assembly == game))
		{
			var shown = new List<string>();
			Walk(c, "", (path, v) =>
			{
				// Close-ups are shown by moving them, not by switching them on: `close-up:` tells.
				if (c is UpscreenManager && path.StartsWith("objects")) return;
				if (v is GameObject o ? o.activeInHierarchy
					: v is Collider k ? k.enabled && k.gameObject.activeInHierarchy
					: v is Collider2D k2 && k2.enabled && k2.gameObject.activeInHierarchy) shown.Add(path);
			});
			if (shown.Count > 0) lines.Add("shown: " + c.GetType().Name + ": " + string.Join(" ", shown));
		}
		lines.Add("prefs: " + string.Join(" ", PlayerPrefs.Entries.Select(e => e.Key + "=" + e.Value)));
		return string.Join("\n", lines);
	}

	/// <summary>The fields a scene file would set: public or [SerializeField], down to the engine's classes.</summary>
	public static IEnumerable<FieldInfo> Fields(Type type)
	{
		for (var t = type; t != null && t != typeof(object) && t.Assembly != stubs; t = t.BaseType)
		{
			foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
			}
		}
	}

	/// <summary>A [Serializable] class of the scripts' own that a scene file fills in place.</summary>
	public static bool Nested(Type t)
	{
		return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(UnityEngine.Object).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
	}

	/// <summary>Visits the engine objects held in o's fields, lists and nested classes by field path.</summary>
	public static void Walk(object o, string path, Action<string, object> visit)
	{
		foreach (var f in Fields(o.GetType()))
		{
			var v = f.GetValue(o);
			if (v is UnityEngine.Object) visit(path + f.Name, v);
			else if (v is IList list && !(v is string))
			{
				for (int i = 0; i < list.Count; i++) if (list[i] is UnityEngine.Object) visit(path + f.Name + "[" + i + "]", list[i]);
			}
			else if (v != null && Nested(f.FieldType)) Walk(v, path + f.Name + ".", visit);
		}
	}
}
