/*
 * Activates the nums entry for the 1-based GameEngine.stage_num; stage 0 activates none.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Joint : MonoBehaviour
{
	public GameObject obj;
    public List<GameObject> nums = new List<GameObject>();
	
	public void Init()
	{
		//ゲームエンジンのステージナンバーが１以上の場合だけ
		if(GameEngine.stage_num > 0)
		{
			nums[GameEngine.stage_num -1].SetActive(true);
		}
	}
}
