using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace EscapeSystem
{
	/// <summary>
	/// Hint texts fetched from the server: BaseURL + "hint/" + stage + "/" + key + ".txt".
	/// </summary>
	public class HintTextDL : MonoBehaviour
	{
		Dictionary<string, string> datas = new Dictionary<string, string>();

		public IEnumerator Init(int stage, string[] keys)
		{
			for (int i = 0; i < keys.Length; i++)
			{
				string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "hint/", stage, "/", keys[i], ".txt");
				using (UnityWebRequest request = UnityWebRequest.Get(url))
				{
					yield return request.Send();

					if (request.isError || request.responseCode != 200)
					{
						Debug.LogWarning(PublicMethod.StringBuild(url, "\n", request.responseCode, " :", request.error));
						datas[keys[i]] = string.Empty;
					}
					else
					{
						datas[keys[i]] = request.downloadHandler.text;
					}
				}
			}
		}

		/// <summary>
		/// Empty string when the key was not loaded.
		/// </summary>
		public string GetData(string key)
		{
			string data;
			if (!datas.TryGetValue(key, out data))
			{
				return string.Empty;
			}
			return data;
		}
	}
}
