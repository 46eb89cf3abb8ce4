/*
 * Runs a nine-button rotation puzzle: each press turns a button a quarter turn clockwise and
 * counts its turns, then the counts are checked against a winning pattern that locks the buttons
 * and calls mana.GenRootAfter.
 */
using System.Collections.Generic;
using UnityEngine;

public class RootInputSt03 : MonoBehaviour {

	public Manager03 mana;
	public List<GameObject> btns;
	public List<Collider> btncols;

	private List<int> pushes = new List<int>() {0,0,0, 0,0,0, 0,0,0};
	
	public void OnBtn(int num) {
		AudioController.Play("inputbtn");
		float rotz = btns[num].transform.localEulerAngles.z;
		btns[num].transform.localEulerAngles = new Vector3(0, 0, rotz-90f);
		pushes[num] += 1;
		// Four quarter turns return the button to its start, so the count wraps to stay in 0..3.
		if(pushes[num] == 4) {pushes[num] = 0;}
		BtnCheck();
	}

	private void BtnCheck() {
		// Only buttons 0, 1, 4, 7 and 8 are checked.
		if( (pushes[0] == 1 || pushes[0] == 2) && (pushes[1] == 1 || pushes[1] == 2) && (pushes[4] == 1 || pushes[4] == 3) && (pushes[7] == 2 && pushes[8] == 3) ) {
			AudioController.Play("inputclear");
			for(int i=0; i<btncols.Count; i++) {
				btncols[i].enabled = false;
			}
			mana.GenRootAfter();
		}
	}
}
