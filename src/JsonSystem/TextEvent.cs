using System;
using System.Collections.Generic;
using UnityEngine;

namespace JsonSystem
{
	/// <summary>
	/// Dialogue tables read from Resources/TextEvent.json. An empty line ends a conversation.
	/// </summary>
	public class TextEvent
	{
		[Serializable]
		public class Table
		{
			public string key;
			public List<string> lines;
		}

		[Serializable]
		public class TableList
		{
			public List<Table> tables;
		}

		Dictionary<string, List<string>> tables = new Dictionary<string, List<string>>();

		public TextEvent()
		{
			TextAsset asset = Resources.Load<TextAsset>("TextEvent");
			TableList list = JsonUtility.FromJson<TableList>(asset.text);
			for (int i = 0; i < list.tables.Count; i++)
			{
				tables[list.tables[i].key] = list.tables[i].lines;
			}
		}

		/// <summary>
		/// Line index of table key; empty string past the end or for an unknown table.
		/// </summary>
		public string GetText(string key, int index)
		{
			List<string> lines;
			if (!tables.TryGetValue(key, out lines) || index < 0 || index >= lines.Count)
			{
				return string.Empty;
			}
			return lines[index];
		}
	}
}
