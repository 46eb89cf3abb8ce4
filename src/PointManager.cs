/*
 * Keeps a running point total in PlayerPrefs; InitPoint adds the saved initial amount to it
 * through Change.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class PointManager : MonoBehaviour {

  public void InitPoint() {
    int point = PlayerPrefs.GetInt("Init_Point", 10);
    Change(point);
  }

  public void AddEventReturnGame() {
    DateTime date = DateTime.Now;
    string key = string.Empty + date.Month + date.Day;
  }

  public void Change (int point) {
    // A missing key reads as 0, so the first Change sets the total to point.
    int now_point = PlayerPrefs.GetInt("Point", 0);
    PlayerPrefs.SetInt("Point" ,now_point + point);
  }
}
