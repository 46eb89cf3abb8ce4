/*
 * Runs a three-digit dial lock. Each tap advances that button's digit, wraps it to 0 at the sprite
 * count and redraws it. When the digits read 1,5,8, it plays the clear sound, disables every
 * button collider and calls mana.InputAfter.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputSt04 : MonoBehaviour
{
    public Manager04 mana;

    public List<Collider> btncols;

    public List<SpriteController> btnnums;

    List<int> pushes = new List<int>()
    {
        0,0,0
    };

    List<int> answers = new List<int>()
    {
        1,5,8
    };

    Vector3 pushscale = new Vector3(0.4f, 0.4f, 1f);

    Vector3 releasescale = new Vector3(0.5f, 0.5f, 1f);

    public void OnBtn(int num)
    {
        AudioController.Play("inputbtn");
        pushes[num]++;

        // With 10 sprites, for example, a digit at 9 becomes 10 here and resets to 0.
        if (pushes[num] == btnnums[num].sprite.Count)
        {
            pushes[num] = 0;
        }

        btnnums[num].ChangeNum(pushes[num]);
        BtnCheck();
    }

    void BtnCheck()
    {
        if (MyExtention.ListEqual(pushes, answers))
        {
            AudioController.Play("inputclear");
            for(int i = 0; i < btncols.Count; i++)
            {
                btncols[i].enabled = false;
            }

            mana.InputAfter();
        }
    }
}
