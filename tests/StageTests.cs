/*
 * Plays each stage through by running its command script and checks that the stage clears. A few
 * puzzle-specific behaviours are also checked, such as the stage 1 push-code lock and its timed
 * error block. Each test loads its stage with Load and reads the state through Shown, Show, Get
 * and the Out log.
 */
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
	/// <summary>
	/// Loads stage n, runs its script and checks the clear: no script line may report an error,
	/// ClearStage plus n must be saved, the clear panel must show, and the first eight item boxes
	/// must hold firstBox followed by seven empty ones.
	/// </summary>
	static void PlayToTheDoor(int n, string firstBox = "none")
	{
		Load("Stage0" + n);
		Assert.DoesNotContain("error:", Script("stage0" + n + ".txt"));
		Assert.True(PlayerPrefs.HasKey("ClearStage" + n));
		Assert.Contains("clear", Shown("panels"));
		Assert.StartsWith(firstBox + " none none none none none none none ", Shown("items"));
	}

	[Fact]
	public void Stage01_IceLocksGlueAndHandle_OpenTheDoor()
	{
		PlayToTheDoor(1);
		Assert.DoesNotContain("st01up.benchboxtop", Show());
	}

	[Fact]
	public void Stage01_PushCode_WrongShowsErrorAndBlocksForPoint8s_RightClears()
	{
		Load("Stage01");
		var input = Get<InputSt01>();
		var up = Get<UpscreenManager>();
		// The first input comes after waiting 4 seconds, as in the other stage tests, and pressing
		// only 1 before confirming is a wrong code.
		Run("wait 4\nInputSt01.OnBtn 1\nwait 0.2\nInputSt01.OnOkBtn\nwait 0.1");
		Assert.Equal("共通セリフ 6", Shown("text"));
		Assert.True(input.errorobj.activeSelf);
		Assert.True(up.allblocker.activeSelf);
		Assert.False(input.cols[0].enabled);
		// Counting from OnOkBtn, the blocker is still up at 0.7 seconds and gone at 0.9, with the
		// error mark hidden and the button collider back on.
		Run("wait 0.6");
		Assert.True(up.allblocker.activeSelf);
		Run("wait 0.2");
		Assert.False(up.allblocker.activeSelf);
		Assert.False(input.errorobj.activeSelf);
		Assert.True(input.cols[0].enabled);

		// The sequence 1 0 1 1 0 1 is the right code: it plays the clear sound and disables both
		// button colliders, with the blocker staying down.
		Run("InputSt01.OnBtn 1\nInputSt01.OnBtn 0\nInputSt01.OnBtn 1\nInputSt01.OnBtn 1\nInputSt01.OnBtn 0\nInputSt01.OnBtn 1\nwait 0.2\nInputSt01.OnOkBtn\nwait 1");
		Assert.Contains("[audio] play Crear", Out);
		Assert.False(input.cols[0].enabled || input.cols[1].enabled);
		Assert.False(up.allblocker.activeSelf);
	}

	[Fact]
	public void Stage03_SofaTappedBeforeAnyItem_AnswersWithItsLine()
	{
		Load("Stage03");
		// Run returns its output, so no command here may log an error.
		Assert.DoesNotContain("error:", Run("wait 4\nBtnManager.BtnClose\nGameManager.OnScr02Sofa\nGameManager.OnUpSofaUnderKira"));
		Assert.Equal("ステージ03セリフ 13", Shown("text"));
	}

	[Fact]
	public void Stage02_MemoPcCdAndDoorCode_OpenTheDoor()
	{
		PlayToTheDoor(2, "item_2_notes");
		// After the clear, PC buttons 0 and 2 are shown, and clicking PCBtnCol2 hides button 2.
		Assert.Contains("st02up.pcbtns[0] st02up.pcbtns[2] ", Show());
		Run("click PCBtnCol2");
		Assert.DoesNotContain("st02up.pcbtns[2]", Show());
	}

	[Fact]
	public void Stage03_KeyGeneratorWiringAndLights_CutToThePantryAndClear()
	{
		PlayToTheDoor(3);
		// The room readout begins with 4 once the stage is cleared.
		Assert.StartsWith("4 ", Shown("room"));
	}

	[Fact]
	public void Stage04_DetergentDrawerTinCandleIceKey_OpenTheDoor()
	{
		PlayToTheDoor(4);
		Assert.Contains("commonscr04.drawer", Show());
	}

	[Fact]
	public void Stage05_MemoBagLightLocker_OpenTheDoor() { PlayToTheDoor(5, "item_5_notes"); }

	[Fact]
	public void Stage06_PhoneSnowDialsKey_OpenTheDoor()
	{
		PlayToTheDoor(6);
		Assert.DoesNotContain("st06up.entinput", Show());
	}

	[Fact]
	public void Stage07_ClothDirtCrankDialsShelfLockerCard_OpenTheDoor()
	{
		PlayToTheDoor(7);
		Assert.Contains("st07col.bookshelf", Show());
	}

	[Fact]
	public void Stage08_NormalEnding_ShowsTheResultAndOpensTheLineLink()
	{
		Load("Stage08");
		Assert.DoesNotContain("error:", Script("stage08.txt"));
		// The ending script must show the result object and log the friends address being opened.
		Assert.True(Get<NormalEndManager>().result.activeInHierarchy);
		Assert.Contains("[url] https://line.example/friends", Out);
	}
}
