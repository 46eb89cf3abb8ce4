/*
 * Three-digit code input: each button press steps its digit, and when every digit equals the
 * answer list the buttons' colliders are disabled and Manager06.InputAfter is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputSt06 : MonoBehaviour
{
    public Manager06 mana;
    public List<SpriteController> btns;
    public List<Collider> btncols;

    List<int> pushes = new List<int> { 0, 0, 0 };
    List<int> answers = new List<int> { 6, 7, 5 };

    bool isclear;

    public void OnBtn(int num)
    {
        AudioController.Play("inputbtn");
        pushes[num]++;
        // Digits wrap by sprite count: with 10 sprites, a digit at 9 goes back to 0 on the next
        // press.
        if (pushes[num] >= btns[num].sprite.Count)
        {
            pushes[num] = 0;
        }
        btns[num].ChangeNum(pushes[num]);

        InputCheck();
    }

    void InputCheck()
    {
        if (!isclear && MyExtention.ListEqual(pushes, answers))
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
