using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InputSt01 : MonoBehaviour {

	public Manager01 mana;

	public List<GameObject> btns = new List<GameObject>();
	public List<Collider> cols = new List<Collider>();

	public GameObject okbtn;

	public GameObject errorobj;


	private List<int> pushes = new List<int>();
	/// <summary>
	/// This is the expected press sequence, passed to MyExtention.ListEqual together with pushes
	/// when OK is pressed.
	/// </summary>
	private List<int> answers = new List<int>{ 1, 0, 1, 1, 0, 1 };

	private bool isclear;

	//====Start Is OK,Error処理====//
	public void Init()
	{
		pushes.Clear();
	}

	public void OnBtn(int num)
	{
		AudioController.Play("inputbtn");
		btns[num].SetActive(true);
		CollDisActive();

		pushes.Add(num);

		StartCoroutine(IOnBtn(num));
	}
	private IEnumerator IOnBtn(int num)
	{
		yield return new WaitForSeconds(0.1f);
		btns[num].SetActive(false);

		for (int i = 0; i < cols.Count; i++)
		{
			cols[i].enabled = true;
		}
	}

	public void OnOkBtn()
	{
		AudioController.Play("inputbtn");
		okbtn.SetActive(true);
		CollDisActive();
		StartCoroutine(IOnOkBtn());
	}
	private IEnumerator IOnOkBtn()
	{
		yield return new WaitForSeconds(0.05f);
		okbtn.SetActive(false);
		BtnCheck();
	}

	public void CollDisActive()
	{
		for (int i = 0; i < cols.Count; i++)
		{
			cols[i].enabled = false;
		}
	}

	private void BtnCheck()
	{
		if (!isclear)
		{
			if (MyExtention.ListEqual<int>(pushes, answers))
			{
				AudioController.Play("Crear");
				for (int i = 0; i < cols.Count; i++)
				{
					cols[i].enabled = false;
				}
				// Once isclear is set, later OK presses do nothing.
				isclear = true;
			}
			else
			{
				AudioController.Play("Error");
				pushes.Clear();
				errorobj.SetActive(true);
				mana.TextShow("共通セリフ", 6);
				mana.ui.tool.top.obj.SetActive(false);
				mana.ui.tool.action.obj.SetActive(false);
				mana.up_screen.allblocker.SetActive(true);

				StartCoroutine(IInputError());
			}
		}
	}
	private IEnumerator IInputError()
	{
		yield return new WaitForSeconds(0.8f);
		for(int i = 0; i < cols.Count; i++)
		{
			cols[i].enabled = true;
		}
		errorobj.SetActive(false);
		mana.ui.tool.top.obj.SetActive(true);
		mana.ui.tool.action.obj.SetActive(true);
		mana.up_screen.allblocker.SetActive(false);
	}
	//====End====//
}
