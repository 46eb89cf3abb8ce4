/*
 * Checks a five-press button sequence. Each press grays the button, records its index and disables
 * all colliders. After 0.1 s the button turns white and BtnCheck runs: it re-enables input if
 * fewer than five presses are recorded, or compares the record with 0,1,0,0,1 once there are five.
 * A match plays the clear sound and calls mana.GenBtnAfter, and the colliders stay off. A mismatch
 * clears the record, grays every button and hides the tool UI behind the blocker. IBtnErrorAfter
 * restores all of it one second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LightInputSt03 : MonoBehaviour
{
    public Manager03 mana;

    public List<SpriteRenderer> btns;

    public List<Collider> btncols;

    List<int> pushes = new List<int>();

    List<int> answers = new List<int>()
    {
        0,1,0,0,1
    };



    public void OnBtn(int num)
    {
        AudioController.Play("inputbtn");
        btns[num].color = Color.gray;
        pushes.Add(num);

        // Colliders stay off until IBtnAfter finishes, so a second press can't land during the 0.1
        // s flash.
        for(int i = 0; i < btncols.Count; i++)
        {
            btncols[i].enabled = false;
        }

        StartCoroutine(IBtnAfter(num));
    }

    IEnumerator IBtnAfter(int num)
    {
        yield return new WaitForSeconds(0.1f);
        btns[num].color = Color.white;

        BtnCheck();
    }

    void BtnCheck()
    {
        if (pushes.Count == answers.Count)
        {
            if (MyExtention.ListEqual(pushes, answers))
            {
                AudioController.Play("inputclear");
                mana.GenBtnAfter();
            }
            else
            {
                pushes.Clear();

                for (int i = 0; i < btns.Count; i++)
                {
                    btns[i].color = Color.gray;
                }

                mana.ui.tool.top.obj.SetActive(false);
                mana.ui.tool.action.obj.SetActive(false);
                mana.up_screen.allblocker.SetActive(true);

                StartCoroutine(IBtnErrorAfter());
            }
        }
        else
        {
            for (int i = 0; i < btncols.Count; i++)
            {
                btncols[i].enabled = true;
            }
        }
    }

    IEnumerator IBtnErrorAfter()
    {
        yield return new WaitForSeconds(1f);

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
