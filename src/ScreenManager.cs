/*
 * Shows one screen of screen_set at a time and tracks now_screen and prev_screen. InitScreen must
 * run first, because it stores screen 0's position as the centre and hides every screen.
 * ScreenMove then gives the old screen the new one's position, hides it, and moves the new screen
 * to the centre.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScreenManager : MonoBehaviour {

	public List<GameObject> screen_set;
	public List<string> screen_name;
	public GameObject blocker;
	public GameObject[] kuniku;

	private static Dictionary<string, int> pn;
	private Vector3 center_pos { get; set; }
	public int now_screen { get; set; }
	public int prev_screen { get; set; }

	/// <summary>
	/// The three kuniku entries change only when PlayerPrefs use_terminal is ios_tablet; it
	/// defaults to smartphone.
	/// </summary>
	public void InitScreen() {
		center_pos = screen_set [0].transform.localPosition;

		for (int i = 0; i < screen_set.Count; i++) {
			screen_set [i].SetActive (false);
		}

		now_screen = 0;

		if (PlayerPrefs.GetString ("use_terminal", "smartphone") == "ios_tablet") {
			kuniku [0].SetActive (true);
			kuniku [1].SetActive (true);
			kuniku [2].SetActive (false);
		}

	}

	/// <summary>
	/// Names Screen_00 to Screen_08 update both indices; an unknown name leaves them unchanged, but
	/// the swap still runs. Example: from 0 to 3, screen 0 takes screen 3's old position and is
	/// hidden, and screen 3 moves to center_pos.
	/// </summary>
	public void ScreenMove (string stagename) {
		switch (stagename) {
		case "Screen_00" :
			prev_screen = now_screen;
			now_screen = 0;
			break;
		case "Screen_01" :
			prev_screen = now_screen;
			now_screen = 1;
			break;
		case "Screen_02" :
			prev_screen = now_screen;
			now_screen = 2;
			break;
		case "Screen_03" :
			prev_screen = now_screen;
			now_screen = 3;
			break;
		case "Screen_04" :
			prev_screen = now_screen;
			now_screen = 4;
			break;
		case "Screen_05" :
			prev_screen = now_screen;
			now_screen = 5;
			break;
		case "Screen_06" :
			prev_screen = now_screen;
			now_screen = 6;
			break;
		case "Screen_07" :
			prev_screen = now_screen;
			now_screen = 7;
			break;
		case "Screen_08" :
			prev_screen = now_screen;
			now_screen = 8;
			break;
		default :
			break;
		}

		screen_set [prev_screen].transform.localPosition = screen_set [now_screen].transform.localPosition;
		screen_set [prev_screen].SetActive (false);
		screen_set [now_screen].transform.localPosition = center_pos;
		screen_set [now_screen].SetActive (true);
	}
}
