/*
 * Tests the shared stage UI: line advance and the back log, menu and between-stage navigation, the
 * hint panel whose later hints need a watched movie, per-frame tap limiters, and back-log sizing.
 * Private UIHint fields are read through Field. Count tallies whole log lines in Out, so repeated
 * events such as scene loads can be counted.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SystemTests : GameTest
{
	/// <summary>
	/// Reads the private textcontent field, which is null before the hint download finishes.
	/// </summary>
	static string HintText() { return ((TMPro.TextMeshProUGUI)Field(Get<UI.UIHint>(), "textcontent")).text; }

	static UI.UIHint.Dialog Question() { return (UI.UIHint.Dialog)Field(Get<UI.UIHint>(), "dialog"); }

	/// <summary>
	/// Trailing carriage returns are trimmed, so a line counts whether the log ends it with \n or
	/// \r\n.
	/// </summary>
	int Count(string line) { return Out.Split('\n').Count(l => l.TrimEnd('\r') == line); }

	[Fact]
	public void TapsAdvanceTheLinesAndTheBackLogHoldsThem()
	{
		Load("Stage03");
		Run("wait 4");
		Assert.Equal("ステージ03セリフ 0", Shown("text"));
		Assert.False(Get<UI_Text>().text_completed);
		Run("BtnManager.BtnTap\nBtnManager.BtnTap\nBtnManager.BtnTap");
		Assert.Equal("ステージ03セリフ 3", Shown("text"));
		Assert.True(Get<UI_Text>().text_completed);
		Run("BtnManager.BtnTap\nBtnManager.BtnBackLogShow");
		Assert.Equal("ステージ03セリフ 3", Shown("text"));
		Assert.Contains("backlog", Shown("panels"));
		var log = Get<UI_BackLog>().label_log;
		Assert.Equal(string.Join("\n", Enumerable.Range(0, 4).Select(i => "ステージ03セリフ " + i)), log.text);
		Assert.Equal(4 * 28, log.height);
	}

	[Fact]
	public void MenuJointSceneButtonsAndMoreApps()
	{
		Load("Stage03");
		Run("wait 4\nBtnManager.BtnMenuShow");
		Assert.Contains("menu", Shown("panels"));
		// Clearing closes the menu and opens the joint panel between stages.
		Run("BtnManager.BtnMenuClose\nBtnManager.BtnClear");
		Assert.DoesNotContain("menu", Shown("panels"));
		Assert.Contains("joint", Shown("panels"));
		Run("wait 0.6\nBtnManager.BtnMoreApp");
		Assert.Contains("[ad] InterstitialShow", Out);
		// Next loads Stage04 as stage 4, and Retry loads it again, so its scene line appears
		// twice.
		Run("BtnManager.BtnNext\nwait 1");
		Assert.Equal("Stage04 stage_num 4", Shown("scene"));
		Run("BtnManager.BtnRetry\nwait 1");
		Assert.Equal(2, Count("[scene] Stage04"));
		Run("BtnManager.BtnSelect\nwait 1");
		Assert.StartsWith("Select", Shown("scene"));
		// Title is tried from a fresh Stage03 load because Select has left the stage scene.
		Load("Stage03");
		Run("BtnManager.BtnTitle\nwait 1");
		Assert.StartsWith("Title", Shown("scene"));
	}

	[Fact]
	public void HintPanelShowsHint1AndHint2AfterTheMovie()
	{
		Load("Stage02");
		// Loading Stage02 first leaves a stale hint panel behind, which the single-handler check
		// below relies on.
		Load("Stage03");
		Run("wait 4\nBtnManager.BtnHintMenuShow");
		Assert.Contains("hint", Shown("panels"));
		Assert.Equal("stage 3 hint01 placeholder", HintText());
		// Tab 1 shows no text until the movie is watched, and it asks first.
		Run("UIHint.OnTab 1");
		Assert.Equal("", HintText());
		Assert.Equal("広告を視聴して\nヒント2を見ますか？", Question().Text);
		Run("UIHint.OnMovieYes\nwait 3.2");
		Assert.Contains("[ad] MovieShow", Out);
		Assert.Equal("stage 3 hint02 placeholder", HintText());
		// The panel of the stage left behind no longer answers the movie.
		Assert.Single(((Delegate)MovieEvent.GetValue(null)).GetInvocationList());
	}

	[Fact]
	public void LimitersDropASecondTapInTheSameFrameAndLetOneThroughAfter()
	{
		Load("Stage03");
		Run("wait 4\nBtnManager.BtnBack");
		var btn = Get<BtnManager>();
		var screen = Get<ScreenManager>();
		var item = Get<ItemManager>();
		var box = Start.Find("ItemBox1");
		// Item x is put in the box so that selecting it changes item_state.
		Get<GameManager>().ItemGet("x", false, false);

		// Each action called twice in one frame takes effect once: the screen moves one step to 4,
		// the item goes to x_use, and one interstitial shows.
		btn.BtnMoveRight();
		btn.BtnMoveRight();
		btn.BtnItemSelect(box);
		btn.BtnItemSelect(box);
		btn.BtnMoreApp();
		btn.BtnMoreApp();
		Run("wait 0.05");
		Assert.Equal(4, screen.now_screen);
		Assert.Equal("x_use", item.item_state);
		Assert.Equal(1, Count("[ad] InterstitialShow"));

		// After a frame has passed, one more call of each goes through, giving screen 5, x_up and
		// a second interstitial.
		btn.BtnMoveRight();
		btn.BtnItemSelect(box);
		btn.BtnMoreApp();
		Run("wait 0.05");
		Assert.Equal(5, screen.now_screen);
		Assert.Equal("x_up", item.item_state);
		Assert.Equal(2, Count("[ad] InterstitialShow"));
	}

	[Fact]
	public void BackLogHeightCountsWrappedAndNewLines()
	{
		Load("Stage03");
		var label = Get<UI_BackLog>().label_log;
		// Setting the text and waiting a frame lets the label resize, and height divided by 28
		// gives the line count.
		int Lines(string text)
		{
			label.text = text;
			Run("wait 0.05");
			return label.height / 28;
		}
		var a19 = new string('a', 19);
		// Nineteen characters fit on one line, a twentieth wraps onto a second, and a newline
		// between two 19-character runs also makes two lines.
		Assert.Equal(1, Lines(a19));
		Assert.Equal(2, Lines(a19 + "a"));
		Assert.Equal(2, Lines(a19 + "\n" + a19));
	}

	[Fact]
	public void Hint1AfterTheDownloadHint2OnlyAfterTheMovieAndMissingTextsEmpty()
	{
		Load("Stage03");
		// Before the download finishes the hint text is null, and 0.3 seconds later hint 1 is
		// shown.
		Assert.Null(HintText());
		Run("wait 0.3");
		Assert.Equal("stage 3 hint01 placeholder", HintText());

		// Declining the movie keeps hint 1 and hides the question.
		Run("UIHint.OnTab 2");
		Assert.Equal("広告を視聴して\n答えを見ますか？", Question().Text);
		Run("UIHint.OnMovieNo");
		Assert.Equal(("stage 3 hint01 placeholder", false), (HintText(), Question().IsActive));

		// After Yes, the hint stays empty at 2.5 seconds and appears by 3.5, and switching tabs
		// later shows it again without asking.
		Run("UIHint.OnTab 1\nUIHint.OnMovieYes\nwait 2.5");
		Assert.Equal("", HintText());
		Run("wait 1");
		Assert.Equal("stage 3 hint02 placeholder", HintText());
		Run("UIHint.OnTab 0\nUIHint.OnTab 1");
		Assert.Equal(("stage 3 hint02 placeholder", false), (HintText(), Question().IsActive));

		// An empty folder as the server root leaves the hint files missing, which makes the text
		// empty rather than null.
		var empty = Directory.CreateTempSubdirectory();
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", new Uri(empty.FullName + "/").AbsoluteUri);
		Load("Stage03");
		Run("wait 0.3");
		empty.Delete();
		Assert.Equal("", HintText());
	}
}
