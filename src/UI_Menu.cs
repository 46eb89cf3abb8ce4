/*
 * Shows or hides the menu object. About one second after Init, it activates the nums entry for the
 * 1-based stage number.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class UI_Menu : MonoBehaviour
{
    public GameObject obj;
    public GameObject close;
    public GameObject charaswitchoff;
    public List<GameObject> nums = new List<GameObject>();

    public void Init()
    {
        StartCoroutine(IInit());
    }

    IEnumerator IInit()
    {
        // The stage number appears only after a one second delay; stage 0 shows none.
        yield return new WaitForSeconds(1f);

        if (GameEngine.stage_num > 0)
        {
            nums[GameEngine.stage_num - 1].SetActive(true);
        }
    }

	/// <summary>
	/// メニューの 非表示
	/// </summary>
	public void MenuChange(bool enable)
    {
        obj.SetActive(enable);
    }
}
