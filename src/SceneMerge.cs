using System.Text.RegularExpressions;
using UnityEngine.SceneManagement;

public static class SceneMerge
{
	/// <summary>
	/// The number in the active scene's name (Stage03 -> 3), -1 where it has none.
	/// </summary>
	public static int GetActiveSceneID()
	{
		string num = Regex.Replace(SceneManager.GetActiveScene().name, "[^0-9]", string.Empty);
		int id;
		if (!int.TryParse(num, out id))
		{
			return -1;
		}
		return id;
	}
}
