/*
 * Runs the same dial lock with four digits. A tap advances that digit, resets it to 0 once it
 * reaches the sprite count and redraws it. When all four read 3,7,5,1, it plays the clear sound,
 * disables the button colliders and calls mana.InputAfter.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputSt05 : MonoBehaviour
{
    public Manager05 mana;

    public List<SpriteController> btnnums;

    public List<Collider> btncols;

    List<int> pushes = new List<int>()
    {
        0,0,0,0
    };

    List<int> answers = new List<int>()
    {
        3,7,5,1
    };

    bool isclear;

    public void OnBtn(int num)
    {
        AudioController.Play("inputbtn");
        pushes[num]++;

        // Because of >=, a digit that passes the sprite count still returns to 0.
        if (pushes[num] >= btnnums[num].sprite.Count)
        {
            pushes[num] = 0;
        }

        btnnums[num].ChangeNum(pushes[num]);
        NumCheck();
    }

    void NumCheck()
    {
        if (!isclear)
        {
            if (MyExtention.ListEqual(pushes, answers))
            {
                AudioController.Play("inputclear");
                for (int i = 0; i < btncols.Count; i++)
                {
                    btncols[i].enabled = false;
                }

                mana.InputAfter();
            }
        }
    }
}
