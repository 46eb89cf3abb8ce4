/*
 * Three-digit code input for Manager07. On success isclear is set before the colliders are
 * disabled, so any later BtnCheck call does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputSt07 : MonoBehaviour
{
    public Manager07 mana;
    public List<SpriteController> nums;
    public List<BoxCollider> btncols;

    List<int> pushes = new List<int> { 0, 0, 0 };
    List<int> answers = new List<int> { 9, 5, 1 };

    bool isclear;

    public void OnBtn(int num)
    {
        AudioController.Play("inputbtn");
        pushes[num]++;
        // A press past the last sprite index returns the digit to 0, so each digit cycles through
        // nums[num].sprite.Count values.
        if (pushes[num] >= nums[num].sprite.Count)
        {
            pushes[num] = 0;
        }
        nums[num].ChangeNum(pushes[num]);
        BtnCheck();
    }

    void BtnCheck()
    {
        if (!isclear && MyExtention.ListEqual(pushes, answers))
        {
            AudioController.Play("inputclear");
            isclear = true;
            for (int i = 0; i < btncols.Count; i++)
            {
                btncols[i].enabled = false;
            }
            mana.InputAfter();
        }
    }
}
