/*
 * Holds references to scene UI components and initializes them; InitUI calls Init on each assigned
 * component and skips unassigned fields.
 */
using UnityEngine;
using UnityEngine.UI;
using JsonSystem;
using System.Xml.Serialization;

public class UIManager : MonoBehaviour {
  //UI
  public UI_Toolbar tool;
  public UI_Menu menu;
  public UI_Joint joint;
  public UI.UIHint hint;
  public UI_Clear clear;
  public UI_Text text;
  public UICharacters chara;
  public UI_BackLog log;
  public UI_Fade fade;

  //Hint Text
  public EscapeSystem.HintTextDL text_dl;
  TextEvent text_event;

  /// <summary>
  /// clear, text, chara and log are not initialized here.
  /// </summary>
  public void InitUI () {
    if(tool != null) tool.Init();
    if(menu != null) menu.Init();
    if(joint != null) joint.Init();
    if(hint != null) hint.Init();
    if(fade != null) fade.Init();
  }
}
