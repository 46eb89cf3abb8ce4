using System;

public static class ServerExamination
{
	/// <summary>
	/// Server address ending with '/': GAME_SERVER_URL when set, else the production address.
	/// </summary>
	public static string BaseURL
	{
		get
		{
			string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(url))
			{
				url = "https://game-server.example/" + "snowtown/";
			}
			return url;
		}
	}
}
