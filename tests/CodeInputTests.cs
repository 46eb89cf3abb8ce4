/*
 * Checks the stage puzzles' button inputs through the command runner. Each test loads a stage,
 * waits 4 game seconds, then sends OnBtn lines built by Presses. It reads the outcome from the
 * input's btncols and btns, the UpscreenManager's allblocker and the text line that Show reports.
 * A wrong entry is expected to block input for a set time and grey the buttons; a right one shows
 * the stage's line and leaves every collider off.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CodeInputTests : GameTest
{
	/// <summary>
	/// Repeats one press line: Presses("InputSt04", 1, 3) gives "InputSt04.OnBtn 1" three times,
	/// and times 0 gives an empty string, so a digit 0 adds no presses.
	/// </summary>
	static string Presses(string input, int dial, int times)
	{
		return string.Concat(Enumerable.Repeat(input + ".OnBtn " + dial + "\n", times));
	}

	[Fact]
	public void DoorCodeSt02_WaitsForThreePresses_WrongResetsAndBlocksForPoint8s()
	{
		Load("Stage02");
		var input = Get<InputSt02>();
		var up = Get<UpscreenManager>();
		// After two presses of the three-press code nothing is judged yet, so there is no blocker
		// and dial 6 still takes taps.
		Run("wait 4\nInputSt02.OnBtn 6\nInputSt02.OnBtn 0");
		Assert.False(up.allblocker.activeSelf);
		Assert.True(input.btncols[6].enabled);
		// The third press completes the wrong code 6 0 1.
		Run("InputSt02.OnBtn 1");
		Assert.True(up.allblocker.activeSelf);
		Assert.False(input.btncols[6].enabled);
		Assert.Equal(Color.gray, input.btns[9].color);
		// The block still holds at 0.7 s and is gone by 0.9 s, which brackets the 0.8 s in the
		// test's name.
		Run("wait 0.7");
		Assert.True(up.allblocker.activeSelf);
		Run("wait 0.2");
		Assert.False(up.allblocker.activeSelf);
		Assert.All(input.btncols, c => Assert.True(c.enabled));
		Assert.Equal(Color.white, input.btns[6].color);

		// 6 0 5 is the right code, so the colliders stay off afterwards.
		Run("InputSt02.OnBtn 6\nInputSt02.OnBtn 0\nInputSt02.OnBtn 5");
		Assert.Equal("共通セリフ 0", Shown("text"));
		Assert.All(input.btncols, c => Assert.False(c.enabled));
	}

	[Fact]
	public void LightOrderSt03_JudgedAfterFifth_WrongResetsAndBlocksFor1s()
	{
		Load("Stage03");
		var input = Get<LightInputSt03>();
		var up = Get<UpscreenManager>();
		// One press leaves the colliders on, because the order is judged only after the fifth
		// press.
		Run("wait 4\nLightInputSt03.OnBtn 0\nwait 0.2");
		Assert.All(input.btncols, c => Assert.True(c.enabled));
		Run("LightInputSt03.OnBtn 1\nwait 0.2\nLightInputSt03.OnBtn 0\nwait 0.2\nLightInputSt03.OnBtn 0\nwait 0.2\nLightInputSt03.OnBtn 0\nwait 0.2");
		Assert.True(up.allblocker.activeSelf);
		Assert.All(input.btncols, c => Assert.False(c.enabled));
		Assert.Equal(Color.gray, input.btns[1].color);
		// The block holds at 0.8 s and is gone at 1.0 s.
		Run("wait 0.8");
		Assert.True(up.allblocker.activeSelf);
		Assert.False(input.btncols[0].enabled);
		Run("wait 0.2");
		Assert.False(up.allblocker.activeSelf);
		Assert.All(input.btncols, c => Assert.True(c.enabled));
		Assert.Equal(Color.white, input.btns[1].color);

		Run("LightInputSt03.OnBtn 0\nwait 0.2\nLightInputSt03.OnBtn 1\nwait 0.2\nLightInputSt03.OnBtn 0\nwait 0.2\nLightInputSt03.OnBtn 0\nwait 0.2\nLightInputSt03.OnBtn 1\nwait 0.2");
		Assert.Equal("ステージ03セリフ 19", Shown("text"));
	}

	[Fact]
	public void WiringSt03_AcceptsTheAlternativeTurns_AndFourQuarterTurnsWrapToZero()
	{
		Load("Stage03");
		var input = Get<RootInputSt03>();
		// Dial 4 is left one press short. Seven presses of dial 8 end on 3 if four quarter turns
		// wrap to zero, as the test's name says.
		Run("wait 4\n" + Presses("RootInputSt03", 0, 2) + Presses("RootInputSt03", 1, 2) + Presses("RootInputSt03", 4, 2)
			+ Presses("RootInputSt03", 7, 2) + Presses("RootInputSt03", 8, 7));
		Assert.NotEqual("ステージ03セリフ 17", Shown("text"));
		Assert.True(input.btncols[8].enabled);
		Run("RootInputSt03.OnBtn 4");
		Assert.Equal("ステージ03セリフ 17", Shown("text"));
		Assert.All(input.btncols, c => Assert.False(c.enabled));
	}

	[Fact]
	public void NumberDials_WrapToZeroAtTheSpriteCount_AndTheRightDigitsOpenTheLock()
	{
		foreach (var code in new[] { "04 1 5 8", "05 3 7 5 1", "06 6 7 5", "07 9 5 1" })
		{
			// A code is a two-digit stage number, then one digit per dial: "05 3 7 5 1" loads
			// Stage05, drives InputSt05 and presses dial 0 three times, dial 1 seven times, dial 2
			// five times and dial 3 once.
			var digits = code.Split(' ').Skip(1).Select(int.Parse).ToArray();
			string input = "InputSt" + code.Substring(0, 2);
			Load("Stage" + code.Substring(0, 2));
			// Ten presses bring dial 0 back to num0, so its sprites wrap at ten.
			Run("wait 4\n" + Presses(input, 0, 10));
			// Dial 0 is the active object with a SpriteController whose name ends in [0].
			var dial = Host.Objects.First(g => g.activeInHierarchy && g.GetComponent<SpriteController>() != null && g.name.EndsWith("[0]"));
			Assert.Equal("num0", dial.GetComponent<SpriteRenderer>().sprite.name);
			Assert.Contains("shown: " + input + ": btncols", Show());
			Run(string.Concat(digits.Select((d, i) => Presses(input, i, d))));
			Assert.Equal("num" + digits[0], dial.GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal("共通セリフ 0", Shown("text"));
			// Once the lock opens, btncols no longer heads the input's shown line.
			Assert.DoesNotContain("shown: " + input + ": btncols", Show());
		}
	}
}
