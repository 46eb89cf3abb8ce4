using System.Collections.Generic;

namespace EscapeSystem
{
	/// <summary>
	/// Flags kept only for this run of the app.
	/// </summary>
	public static class Session
	{
		static Dictionary<string, bool> flags = new Dictionary<string, bool>();

		public static bool GetBoolean(string key)
		{
			bool value;
			flags.TryGetValue(key, out value);
			return value;
		}

		public static void SetBoolean(string key, bool value)
		{
			flags[key] = value;
		}
	}
}
