/*
 * Runs a three-press code lock. Each OnBtn call greys the pressed sprite, records its index and
 * checks the record once pushes reaches the length of answers. A match disables every button
 * collider and calls mana.DoorInputAfter. A mismatch clears the record, disables the buttons and
 * hides the tool bars; 0.8 s later IBtnNgAfter whitens the buttons and turns them back on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InputSt02 : MonoBehaviour
{
	public Manager02 mana;

	public List<SpriteRenderer> btns = new List<SpriteRenderer>();

	public List<Collider> btncols = new List<Collider>();

	private List<int> pushes = new List<int>();

	private List<int> answers = new List<int> { 6, 0, 5 };

	private bool isclear;

	public void OnBtn(int num)
	{
		AudioController.Play("inputbtn");
		pushes.Add(num);
		btns[num].color = Color.gray;
		BtnCheck();
	}

	private void BtnCheck()
	{
		if (!isclear)
		{
			// Nothing is judged before the third press, so presses 6 then 0 only grey two buttons.
			if (pushes.Count == answers.Count)
			{
				if (MyExtention.ListEqual<int>(pushes, answers))
				{
					AudioController.Play("inputclear");
					//正解後
					for (int i = 0; i < btncols.Count; i++)
					{
						btncols[i].enabled = false;
					}
					mana.DoorInputAfter();
				}
				else
				{
					//不正解後
					pushes.Clear();
					for (int i = 0; i < btncols.Count;i++)
					{
						btns[i].color = Color.gray;
						btncols[i].enabled = false;
					}

					mana.ui.tool.top.obj.SetActive(false);
					mana.ui.tool.action.obj.SetActive(false);
					mana.up_screen.allblocker.SetActive(true);

					StartCoroutine(IBtnNgAfter());
				}
			}
		}
	}
	private IEnumerator IBtnNgAfter()
	{
		yield return new WaitForSeconds(0.8f);
		for (int i = 0; i < btncols.Count; i++)
		{
			btns[i].color = Color.white;
			btncols[i].enabled = true;
		}
		mana.ui.tool.top.obj.SetActive(true);
		mana.ui.tool.action.obj.SetActive(true);
		mana.up_screen.allblocker.SetActive(false);
	}
}
