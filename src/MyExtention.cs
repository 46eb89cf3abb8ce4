using System.Collections.Generic;
using UnityEngine;

public static class MyExtention
{
	/// <summary>
	/// Same count and the same items in the same order.
	/// </summary>
	public static bool ListEqual<T>(List<T> a, List<T> b)
	{
		if (a.Count != b.Count)
		{
			return false;
		}
		for (int i = 0; i < a.Count; i++)
		{
			if (!EqualityComparer<T>.Default.Equals(a[i], b[i]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// T of each direct child (grandchildren are not searched).
	/// </summary>
	public static List<T> GetChildrenWithoutGrandchildren<T>(this Transform t)
	{
		List<T> list = new List<T>();
		foreach (Transform child in t)
		{
			T c = child.GetComponent<T>();
			if (c != null)
			{
				list.Add(c);
			}
		}
		return list;
	}
}
