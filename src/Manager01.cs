/*
 * Drives stage 01 on top of GameManager. Start shows the opening line and starts the music, and
 * the first back-button press after that fades away the opening backdrop. The public handlers
 * wired to scene objects hand out items, combine them and advance the bench and door puzzles.
 * Progress is kept in private flags, and each item check looks for the item name with "_u"
 * appended in item.item_state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager01 : GameManager
{
	[System.Serializable]public class St01Obj
	{
		public GameObject itemhandle;
		public GameObject opback;
	}
	[Header("St01変数")]
	[SerializeField] private St01Obj st01 = new St01Obj();

	[System.Serializable]
	public class St01UpObj
	{
		public GameObject benchice;
		public GameObject benchboxtop;
		public GameObject benchlockleft;
		public GameObject benchlockright;
		public GameObject itemice;
		public GameObject itemadhesive;
		public GameObject dooradhesive;
		public GameObject doorhandle;
	}
	[SerializeField] private St01UpObj st01up = new St01UpObj();

	//--[コライダーオブジェクト]--//
	[System.Serializable]
	public class St01ColObj
	{

	}
	[SerializeField] private St01ColObj st01col = new St01ColObj();
	//--[End]--//

	//--[トゥイーン]--//
	[System.Serializable]
	public class St01TweenObj
	{
		public TweenAlpha iceobj;
	}
	[SerializeField] private St01TweenObj st01tween = new St01TweenObj();
	//--[End]--//

	private int opcnt;
	private bool islockleft;
	private bool islockright;

	/// <summary>
	/// isiceout gates the bench, since the locks can be removed only after the ice is broken.
	/// isadhesive switches the door from taking the adhesive to taking the handle.
	/// </summary>
	private bool isiceout;
	private bool isadhesive;
	protected override IEnumerator Start()
	{
		yield return StartCoroutine(base.Start());
		ui.tool.top.obj.SetActive(false);
		ui.tool.action.obj.SetActive(true);

		yield return new WaitForSeconds(0.01f);
		opcnt++;

		UpscreenShow("Up_Text","upscreen",false);
		TextShow("ステージ01セリフ",0);

		AudioController.PlayMusic("bgm");
	}
	protected override void StageUpdate()
	{
		
	}
	protected override void Gimmic(Transform obj3d = null,Transform obj2d = null)
	{
		base.Gimmic(obj3d,obj2d);
		string obj3d_chk = string.Empty;
		string obj2d_chk = string.Empty;
		if (obj3d != null) { obj3d_chk = obj3d.name; }
		if (obj2d != null) { obj2d_chk = obj2d.name; }
	}

	public override void LocationEvent(int screen_num)
	{
		base.LocationEvent(screen_num);
	}

	public override void TapBtnAction(string text_gimmic = "")
	{
		base.TapBtnAction(text_gimmic);
	}
	public override void BackBtnAction()
	{
		base.BackBtnAction();
		if (opcnt == 1)
		{
			ui.tool.move.obj.SetActive(false);
			screen.blocker.SetActive(true);
			opcnt++;
			StartCoroutine(IOpAfter());
		}
	}
	private IEnumerator IOpAfter()
	{
		yield return StartCoroutine(ui.fade.FadeOut(1f));
		st01.opback.SetActive(false);
		ui.tool.top.obj.SetActive(true);
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(ui.fade.FadeIn(1f));
		yield return new WaitForSeconds(0.5f);
		UpscreenShow("Up_Text","upscreen",false);
		TextShow("ステージ01セリフ",14);
	}

	public void OnWoman()
	{
		UpscreenShow("Up_Text","upscreen",false);
		TextShow("ステージ01セリフ",17);
	}

	public void OnBoy()
	{
		UpscreenShow("Up_Text", "upscreen", false);
		TextShow("ステージ01セリフ", 19);
	}

	public void OnItemHandle()
	{
		ItemGet("item_1_handle_01",true,true);
		st01.itemhandle.SetActive(false);
		UpscreenShow("item_1_handle_01","upscreen",false);
		TextShow("アイテムゲット時St01",0);
	}

	public void OnItemIce()
	{
		ItemGet("item_1_gluttonous",true,true);
		st01up.itemice.SetActive(false);
		UpscreenShow("item_1_gluttonous","upscreen",false);
		TextShow("アイテムゲット時St01",2);
	}

	public void OnUpBenchSt01()
	{
		// The first successful tap breaks the ice, which needs the ice item in the "_u" state.
		// After that, taps open or close the box top only once both locks are removed.
		if (!isiceout)
		{
			if (item.item_state.Contains("item_1_gluttonous_u"))
			{
				AudioController.Play("st_1_icebreak");
				ItemUse("item_1_gluttonous");
				st01up.benchice.SetActive(false);
				st01tween.iceobj.PlayForward();
				TextShow("ステージ01セリフ",21);
				isiceout = true;
			}
		}
		else
		{
			if(islockleft && islockright)
			{
				AudioController.Play("locker");
				st01up.benchboxtop.SetActive(!st01up.benchboxtop.activeSelf);
			}
		}
	}

	public void OnBoxLeftLock()
	{
		if (isiceout)
		{
			AudioController.Play("st1_box");
			st01up.benchlockleft.SetActive(false);
			islockleft = true;
		}
	}

	public void OnBoxRightLock()
	{
		if (isiceout)
		{
			AudioController.Play("st1_box");
			st01up.benchlockright.SetActive(false);
			islockright = true;
		}
	}

	public void OnItemAdhesive()
	{
		ItemGet("item_1_adhesive_01",true,true);
		st01up.itemadhesive.SetActive(false);
		UpscreenShow("item_1_adhesive_01","upscreen",false);
		TextShow("アイテムゲット時St01",4);
	}

	/// <summary>
	/// Adhesive 01 splits into 02 and 04. OnUpItemAdhesive02 then turns 02 plus 04 in the "_u"
	/// state into 03, which OnUpClearDoor applies to the door.
	/// </summary>
	public void OnUpItemAdhesive01()
	{
		ItemUse("item_1_adhesive_01");
		ItemGet("item_1_adhesive_02",true,true);
		ItemGet("item_1_adhesive_04",true,true);
		UpscreenClose(true);
		UpscreenShow("item_1_adhesive_02","upscreen",false);
		TextShow("アイテムゲット時St01",6);
	}

	public void OnUpItemAdhesive02()
	{
		if (item.item_state.Contains("item_1_adhesive_04_u"))
		{
			ItemUse("item_1_adhesive_02");
			ItemUse("item_1_adhesive_04");
			ItemGet("item_1_adhesive_03",true,true);
			UpscreenClose(true);
			UpscreenShow("item_1_adhesive_03","upscreen",false);
			TextShow("アイテムゲット時St01",8);
		}
	}

	public void OnUpClearDoor()
	{
		if (!isadhesive)
		{
			if (item.item_state.Contains("item_1_adhesive_03_u"))
			{
				ItemUse("item_1_adhesive_03");
				st01up.dooradhesive.SetActive(true);
				isadhesive = true;
				TextShow("ステージ01セリフ",23);
			}
			else if (item.item_state.Contains("item_1_handle_01_u"))
			{
				TextShow("ステージ01セリフ",25);
			}
		}
		else
		{
			// With the adhesive on the door, using the handle swaps the adhesive object for the
			// handle and starts UpOutDoorOpen.
			if (item.item_state.Contains("item_1_handle_01_u"))
			{
				ItemUse("item_1_handle_01");
				st01up.dooradhesive.SetActive(false);
				st01up.doorhandle.SetActive(true);
				TextClose();
				StartCoroutine(UpOutDoorOpen());
			}
		}
	}
}
