/*
 * Tests scene flow through the command runner: the opening, stage select, the three endings, the
 * result scene, the hint web view, the magic book, the keyboard puzzles, and pause and resume.
 * Timings are checked by waiting just before and just after a change. Results are read from Show's
 * lines, the scenes' public fields and the printed output, which Said cuts down to one script's
 * share.
 */
using System;
using UnityEngine;
using Xunit;

public class SceneTests : GameTest
{
	/// <summary>
	/// Returns only what this script printed, by cutting the output at the length it had before the
	/// run.
	/// </summary>
	string Said(string script)
	{
		int n = Out.Length;
		Run(script);
		return Out.Substring(n);
	}

	[Fact]
	public void Openning_SixPagesOfTaps_ButtonsAppearOverTime_Stage01Loads()
	{
		Load("Openning");
		// Nothing can be tapped at 6.6 s; by 6.8 s the first button shows.
		Run("wait 6.6");
		Assert.DoesNotContain("btns[0]", ShownBy("Openning"));
		Run("wait 0.2");
		// Page buttons are pressed in order and numbered from 1, while btns counts from 0, so tap
		// 3 is btns[2]. After each tap, 9 s pass before the next button is checked.
		var taps = new[] { 1, 2, 3, 3, 3, 4, 4, 5, 5, 6 };
		for (int i = 0; i < taps.Length - 1; i++)
		{
			Assert.Contains("btns[" + (taps[i] - 1) + "]", ShownBy("Openning"));
			Run("Openning.OnBtn0" + taps[i]);
			Assert.DoesNotContain("btns[" + (taps[i] - 1) + "]", ShownBy("Openning"));
			Run("wait 9");
		}
		// The last page and its button show while the fade is at 0; its tap loads Stage01 at stage
		// 1 within 3.1 s.
		Assert.Contains("opscene[5]", ShownBy("Openning"));
		Assert.Contains("btns[5]", ShownBy("Openning"));
		Assert.Equal(0f, Get<Openning>().fadechange.value);
		Run("Openning.OnBtn06\nwait 3.1");
		Assert.Equal("Stage01 stage_num 1", Shown("scene"));
	}

	[Fact]
	public void Select_ClearedStageUnlocksNext_StageButtonLoadsIt_HomeLoadsTitle()
	{
		// Clearing stage 1 unlocks the second entry, stagecols[1], but not the third.
		PlayerPrefs.SetInt("ClearStage1", 1);
		Load("Select");
		Assert.Contains("stagecols[1]", ShownBy("SelectManager"));
		Assert.DoesNotContain("stagecols[2]", ShownBy("SelectManager"));
		Run("wait 1");
		Assert.Equal(0f, Get<SelectManager>().fade.i_fade.color.a);
		// A tap on the locked Stage03 is only reported, and the scene stays at Select; Stage02
		// loads.
		Assert.StartsWith("[tap] Stage03 ", Run("SelectManager.OnStageBtn Stage03\nwait 1"));
		Assert.StartsWith("Select", Shown("scene"));
		Run("SelectManager.OnStageBtn Stage02\nwait 1");
		Assert.StartsWith("Stage02", Shown("scene"));
		Load("Select");
		Run("SelectManager.OnHomeBtn\nwait 1");
		Assert.StartsWith("Title", Shown("scene"));
	}

	[Fact]
	public void Select_ClearStageN_UnlocksEntryN_AndMarksEntryNMinus1Cleared()
	{
		// ClearStage3 alone unlocks entry 3 and marks entry 2 as cleared, while entry 2's button
		// stays off and entry 0 is open.
		PlayerPrefs.SetInt("ClearStage3", 1);
		Load("Select");
		var s = Get<SelectManager>();
		Assert.True(s.stagecols[0].enabled);
		Assert.True(s.stagecols[3].enabled);
		Assert.False(s.stagecols[2].enabled);
		Assert.True(s.clears[2].activeSelf);
		Assert.False(s.notclears[2].activeSelf);
		Assert.False(s.clears[3].activeSelf);
	}

	/// <summary>
	/// Fails unless a shown field path contains btn, then taps and waits.
	/// </summary>
	static void TapWhenShown(string type, string wait)
	{
		Assert.Contains("btn", ShownBy(type));
		Run(type + ".OnTapBtn\nwait " + wait);
	}

	/// <summary>
	/// A value between 0.1 and 0.9 means the fade is under way.
	/// </summary>
	static void Playing(TweenAlpha frame)
	{
		Assert.InRange(frame.value, 0.1f, 0.9f);
	}

	[Fact]
	public void Endings_FramesPlay_ThenTitleStage11OrResultLoads()
	{
		// The tap button shows by 5.3 s. 2.5 s after the tap, frame 0 has faded out and frame 1 is
		// fading; 1.6 s later the next tap leads to Title.
		Load("NormalEnd");
		Run("wait 5.3");
		TapWhenShown("NormalEnd", "2.5");
		Assert.Equal(0f, Get<NormalEnd>().frames[0].value);
		Playing(Get<NormalEnd>().frames[1]);
		Run("wait 1.6");
		TapWhenShown("NormalEnd", "4.1");
		Assert.StartsWith("Title", Shown("scene"));

		// HalfEnd ends in Stage11; TrueEnd takes three taps and ends in Result.
		Load("HalfEnd");
		Run("wait 11.7");
		Playing(Get<HalfEnd>().texts[3]);
		Run("wait 1.6");
		TapWhenShown("HalfEnd", "3.1");
		Assert.Contains("[scene] Stage11", Out);

		Load("TrueEnd");
		Run("wait 5.3");
		TapWhenShown("TrueEnd", "9.1");
		TapWhenShown("TrueEnd", "2.5");
		Playing(Get<TrueEnd>().frames[2]);
		Run("wait 1.6");
		TapWhenShown("TrueEnd", "4.1");
		Assert.StartsWith("Result", Shown("scene"));
	}

	[Fact]
	public void Result_HelicopterMovieButtonsLink_ReviewNoLoadsTitle_SkipOnceSeen()
	{
		Load("Result");
		// The helicopter sound plays within the first 12 s, and the movie starts.
		Assert.Contains("[audio] play helicopter", Said("wait 12"));
		Assert.Contains("[movie] play", Out);
		// By 27.5 s the buttons are up and the blocker is gone.
		Run("wait 15.5");
		Assert.Contains("btns", ShownBy("Result"));
		Assert.DoesNotContain("block", ShownBy("Result"));
		Assert.Contains("[url] http://line-friends.example/", Said("Result.OnLineFriends"));
		Run("Result.OnReviewNo\nwait 3.1");
		Assert.StartsWith("Title", Shown("scene"));

		// On a fresh load, the skip button is up at 17 s.
		Load("Result");
		Run("wait 17");
		Assert.Contains("movskip", ShownBy("Result"));
		Run("Result.OnMovieSkip\nwait 5.5");
		// Only the output after the second load is searched, because the first run's movie printed
		// its end; skipping keeps this movie from reporting one.
		Assert.DoesNotContain("[movie] end", Out.Substring(Out.LastIndexOf("[scene] Result")));
		Assert.DoesNotContain("mov", ShownBy("Result"));
		Assert.Contains("btns", ShownBy("Result"));
	}

	[Fact]
	public void HintWebView_Init_LoadsTheStagesHintAddress()
	{
		Load("Stage03");
		Run("HintWebView.Init 3");
		// The hint address is the server setting plus hint.php, with the platform, stage 3 and ads
		// on.
		Assert.Contains("[web] load " + Environment.GetEnvironmentVariable("GAME_SERVER_URL") + "hint.php?os=android&stage=3&adenable=adon", Out);
	}

	[Fact]
	public void MagicBook_PagesTurn_ArrowsHiddenAtTheEnds()
	{
		Load("Stage07");
		Run("UI_MagicBook.Init");
		// Init opens on page 6 with both arrows. Nothing is shown during a 1.3 s turn, and page 7,
		// the last, hides the right arrow. Seven turns left reach page 0, which hides the left
		// arrow.
		Assert.Equal(new[] { "bookleft", "bookright", "pagebeasts[6]" }, ShownBy("UI_MagicBook"));
		Run("UI_MagicBook.OnPageRight");
		Assert.Null(Shown("shown: UI_MagicBook"));
		Run("wait 1.3");
		Assert.Equal(new[] { "bookleft", "pagebeasts[7]" }, ShownBy("UI_MagicBook"));
		for (int i = 0; i < 7; i++) Run("UI_MagicBook.OnPageLeft\nwait 1.3");
		Assert.Equal(new[] { "bookright", "pagebeasts[0]" }, ShownBy("UI_MagicBook"));
	}

	[Fact]
	public void Keyboard_RightAnswerClears_WrongFailsAndClearsInput()
	{
		Load("Keyboard");
		var kb = Get<Gimmic_Keyboard>();
		var kb7 = Get<Gimmic_Keyboard_St07>();
		// For the wrong answer あめ, the input value, its label and the private input_text are all
		// emptied.
		Assert.Contains("[keyboard] clear", Said("Gimmic_Keyboard.TextInput ゆき\nGimmic_Keyboard.TextCheck"));
		kb.input_label.text = kb.input.value = "あめ";
		Assert.Contains("[keyboard] fail", Said("Gimmic_Keyboard.TextInput あめ\nGimmic_Keyboard.TextCheck"));
		Assert.Equal("", kb.input.value);
		Assert.Equal("", kb.input_label.text);
		Assert.Equal("", Field(kb, "input_text"));
		Assert.Contains("[keyboard07] clear B", Said("Gimmic_Keyboard_St07.TextInput つき\nGimmic_Keyboard_St07.TextCheck"));
		// On failure the St07 keyboard resets its label to init_text, which is set to ? here to
		// tell it apart.
		kb7.init_text = "?";
		kb7.input_label.text = "あめ";
		Assert.Contains("[keyboard07] fail", Said("Gimmic_Keyboard_St07.TextInput あめ\nGimmic_Keyboard_St07.TextCheck"));
		Assert.Equal("?", kb7.input_label.text);
	}

	[Fact]
	public void Keyboard_TrailingNewlineAndSpacesTrimmed_ABeforeB()
	{
		Load("Keyboard");
		// Trailing ASCII spaces, a full-width space and a newline are trimmed before the check.
		Get<Gimmic_Keyboard>().TextInput("ゆき 　\n");
		Get<Gimmic_Keyboard>().TextCheck();
		var kb7 = Get<Gimmic_Keyboard_St07>();
		// Even with ほし in the B answers, clear A is logged and clear B is not, so answer A is
		// tried first.
		kb7.answer_textB = new[] { "ほし" };
		kb7.TextInput("ほし\n　 ");
		kb7.TextCheck();
		Assert.Contains("[keyboard] clear", Out);
		Assert.Contains("[keyboard07] clear A", Out);
		Assert.DoesNotContain("clear B", Out);
	}

	[Fact]
	public void Pause_PausesSound_ResumeShowsInterstitial()
	{
		Load("Stage01");
		// Pause pauses all audio, and resume shows an interstitial.
		Assert.Contains("[audio] pause all", Said("pause"));
		Assert.Contains("[ad] InterstitialShow", Said("resume"));
	}

	[Fact]
	public void Resume_ExclusionSkipsOneInterstitialAndIsConsumed()
	{
		Load("Stage01");
		// IsExclusion skips one interstitial and is then reset to false, so the next resume shows
		// it.
		AdInterstitial.IsExclusion = true;
		Assert.DoesNotContain("[ad] InterstitialShow", Said("pause\nresume"));
		Assert.False(AdInterstitial.IsExclusion);
		Assert.Contains("[ad] InterstitialShow", Said("pause\nresume"));
	}
}
