/*
 * Tests the Title-scene services through the GameTest harness. Load opens a scene, Run executes
 * command lines, Get finds a component, and Out holds the accumulated log that the assertions
 * search. The recommended-pack tests steer its display gate by seeding UnityEngine.Random. The
 * other tests check the review, report and more-apps links, the ad list read from the
 * GAME_SERVER_URL root, and the point balance. Static lists and flags, PlayerPrefs and the
 * environment variable carry over between calls, so several tests reset them first.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	/// <summary>EnableDisplay at the rate the Title scene sets, with the given first draw.</summary>
	static bool Draw(int draw)
	{
		// Random.Range on ints yields 1 to 9, so this finds the first seed in 0 to 999 whose first
		// draw equals draw, and throws if there is none; reseeding with it makes that value the
		// first draw EnableDisplay sees.
		int seed = Enumerable.Range(0, 1000).First(s => { UnityEngine.Random.InitState(s); return UnityEngine.Random.Range(1, 10) == draw; });
		UnityEngine.Random.InitState(seed);
		return Get<OsusumePack>().EnableDisplay();
	}

	[Fact]
	public void OsusumePack_SomeTitleDrawsPass_LoadThePack_DisplayAndCloseIt()
	{
		Load("Title");
		UnityEngine.Random.InitState(1);
		// From seed 1, nine successive calls must give both answers, so the gate depends on the
		// draw rather than being fixed.
		var answers = Enumerable.Range(0, 9).Select(i => Run("OsusumePack.EnableDisplay")).ToList();
		Assert.Contains("True", answers);
		Assert.Contains("False", answers);
		// The match ends at unique_id=, so any id value passes.
		Assert.Contains("[web] load " + Environment.GetEnvironmentVariable("GAME_SERVER_URL") + "osusume/osusumepack.php?fid=10222&os=android&version=101&unique_id=", Out);
		Run("OsusumePack.Display");
		Assert.True(Get<OsusumePack>().ViewStat);
		Run("OsusumePack.Close");
		Assert.False(Get<OsusumePack>().ViewStat);
	}

	[Fact]
	public void OsusumePack_ShownOnlyWhenTheDrawIsUnderTheRate()
	{
		Load("Title");
		// A first draw of 4 fails the gate and one of 3 passes, which puts the rate between them.
		Assert.False(Draw(4));
		// After a failed draw the sprite's collider stays off, nothing is requested, and Display
		// then does not set ViewStat.
		Assert.False(Start.Find("sprite").GetComponent<Collider2D>().enabled);
		Assert.DoesNotContain("[web] load", Out);
		Run("OsusumePack.Display");
		Assert.False(Get<OsusumePack>().ViewStat);
		Assert.True(Draw(3));
	}

	[Fact]
	public void Review_TapReview_OpensTheStoreAddressFromTitle()
	{
		Load("Title");
		Run("Review.PreReview");
		Assert.Contains("[url] https://store.example/review\n", Out);
		Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
		Assert.True(AdInterstitial.IsExclusion);
	}

	[Fact]
	public void Review_ReviewAgainReportAndMoreApps_OpenTheirAddressesAndSetExclusion()
	{
		PlayerPrefs.SetInt("ReviewFin", 1);
		Load("Title");
		var opens = new[]
		{
			"Review.PreReview", "https://store.example/review",
			"Review.PreReport", "mailto:support@mail.example?subject=" + Get<Review>().subject,
			"Review.PreAsobi", "http://more-apps.example/",
		};
		// Opens holds each command followed by its expected address, hence the step of 2.
		for (int i = 0; i < opens.Length; i += 2)
		{
			// Clearing the flag and remembering the log length make each pass check only what that
			// one command did.
			AdInterstitial.IsExclusion = false;
			int n = Out.Length;
			Run(opens[i]);
			Assert.Contains("[url] " + opens[i + 1] + "\n", Out.Substring(n));
			Assert.True(AdInterstitial.IsExclusion);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("ReviewFin"));
		// The report subject carries the same 101 version that the pack request sends.
		Assert.EndsWith("ver101", Get<Review>().subject);
	}

	[Fact]
	public void JsonCheck_ReadsTheAdListFromTheServer()
	{
		// jsonreadget is static, so it is cleared to make sure the result comes from this request.
		JsonCheck.jsonreadget.Clear();
		// The wait lets the request finish before the list is read.
		Run("JsonCheck.IRequestWWW\nwait 0.1");
		Assert.Equal(new[] { "ad-one", "ad-two", "ad-three" }, JsonCheck.jsonreadget);
	}

	[Fact]
	public void JsonCheck_DropsEmptyPieces_MissingOrEmptyFileKeepsTheList()
	{
		var dir = Directory.CreateTempSubdirectory().FullName;
		try
		{
			Directory.CreateDirectory(Path.Combine(dir, "json"));
			var file = Path.Combine(dir, "json", "jsoncheck.php");
			File.WriteAllText(file, "a,,b,");
			// The temp folder becomes the server root as a file URI, so the request reads
			// jsoncheck.php from disk.
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", new Uri(dir + "/").AbsoluteUri);
			Run("JsonCheck.IRequestWWW\nwait 0.1");
			// Splitting a,,b, drops the empty pieces, leaving a and b.
			Assert.Equal(new[] { "a", "b" }, JsonCheck.jsonreadget);
			// An empty file, and then a missing one, both leave the previous list in place.
			File.WriteAllText(file, "");
			Run("JsonCheck.IRequestWWW\nwait 0.1");
			Assert.Equal(new[] { "a", "b" }, JsonCheck.jsonreadget);
			File.Delete(file);
			Run("JsonCheck.IRequestWWW\nwait 0.1");
			Assert.Equal(new[] { "a", "b" }, JsonCheck.jsonreadget);
		}
		finally
		{
			Directory.Delete(dir, true);
		}
	}

	[Fact]
	public void Points_InitPointAndChangeAddToTheBalance()
	{
		Load("Title");
		PlayerPrefs.SetInt("Point", 3);
		Run("PointManager.InitPoint\nPointManager.Change 5");
		// Starting from 3, InitPoint and Change 5 together bring the balance to 18, so the two add
		// 15.
		Assert.Equal(18, PlayerPrefs.GetInt("Point"));
	}
}
