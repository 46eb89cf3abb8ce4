/*
 * Fetches a comma-separated list from the server and keeps its non-empty entries in a static list,
 * read through jsonreadget. IRequestWWW must run as a coroutine. Only a 200 response with a
 * non-empty body replaces the list, so after any error the previous entries stay.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

using UnityEngine.Networking;

public class JsonCheck
{
	/// <summary>
	/// Returns the static list itself, not a copy, so callers see later updates and can change it.
	/// </summary>
	public static List<string> jsonreadget { get{ return jsonreads;} }

	static List<string> jsonreads = new List<string>();

	public static IEnumerator IRequestWWW() 
	{
		// The query always sends version 101 and os android.
		var adcheck_url = StringBuild (ServerExamination.BaseURL,"json/jsoncheck.php?version=","101","&os=","android");

		// Request the URL you want with UnityWebRequest.Get
		using (UnityWebRequest request = UnityWebRequest.Get (adcheck_url))
		{
			// Await the result
			yield return request.Send ();

			//通信エラーの場合の処理
			if (request.isError) 
			{
				var error_message = AdExtension.AdExtensions.StringBuild(adcheck_url,"\n",request.responseCode," :",request.error);
				AdExtension.AdDebug.LogWarning(error_message);
			}
			else if(request.responseCode == 200)
			{
				//エラー文言を入れない
				var document = request.downloadHandler.text;

				//空文字かチェック
				if(!string.IsNullOrEmpty(document))
				{
					// Any exception from splitting is logged, and the coroutine still completes
					// normally.
					try
					{
						Debug.Log("CheckAds----------->" + document);

						//分割処理へ
						StringShaping(document);
					}
					catch(Exception e)
					{
						AdExtension.AdDebug.LogException(e);
					}

				} 
				else
				{
					var error_message = AdExtension.AdExtensions.StringBuild(adcheck_url,": File To Empty!!");
					AdExtension.AdDebug.LogError(error_message);
				}
			}
			else
			{
				var error_message = AdExtension.AdExtensions.StringBuild(adcheck_url,"----->",request.responseCode);
				AdExtension.AdDebug.LogError(error_message);
			}
		}

		yield return null;
	}

	static string StringBuild(params object[] objects)
	{
		StringBuilder sb = new StringBuilder();
		for(int i = 0;i < objects.Length;++i)
		{
			sb.Append(objects[i]);
		}

		return sb.ToString();
	}

	/// <summary>
	/// The body is split on commas, not parsed as JSON: "a,,b," yields "a" and "b". Entries
	/// containing only whitespace are kept. The list is cleared and refilled, so earlier entries
	/// are replaced.
	/// </summary>
	static List<string> StringShaping(string value)
	{
		var contents = new List<string>();

		var val = value.Split(',');

		for (int i = 0; i < val.Length; i++) 
		{
			//空白ではない文言を入れて行く
			if(!string.IsNullOrEmpty(val[i]))
			{
				contents.Add(val[i]);
			}
		}

		jsonreads.Clear ();


		for (int i = 0; i < contents.Count; i++)
		{
			jsonreads.Add (contents [i]);

			Debug.Log("adscount------------------------>" + jsonreads[i]);
		}
			
		return jsonreads;
	}
		
}
