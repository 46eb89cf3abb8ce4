/*
 * Runs one puzzle stage through public On* handlers that scene objects call. Cutting the bag with
 * scissors yields a light. Inserting the battery lets the light switch on, and using the lit light
 * at the corridor shelf places it in the scene. The two note halves combine into one. Counters set
 * by the woman and by the locker input make the next back-button press give the first note or
 * start the exit door sequence. Item checks look for the item name with a "_u" suffix in
 * item_state.
 */
using System.Collections;
using UnityEngine;

public class Manager05 : GameManager
{
  [Header("St05変数")]
  [SerializeField] private St05Obj st05;
  [SerializeField] private St05UpObj st05up;
  [SerializeField] private St05ColObj st05col;
  [SerializeField] private St05TweenObj st05tween;

  /// <summary>
  /// Becomes 1 after talking to the woman before the memo is held; BackBtnAction reacts only at 1
  /// and then raises it to 2, so the pickup happens once.
  /// </summary>
  int womancnt; //回数カウント
  /// <summary>
  /// InputAfter raises this to 1; the next back press sees 1, moves it to 2 and starts the door
  /// sequence only once.
  /// </summary>
  int inputcnt;
  bool isbagcut;
  bool islightget;
  bool isbatteryin;
  bool islighton;
  bool ismemoget;

  protected override IEnumerator Start()
  {
    //基礎的な初期化処理
    yield return StartCoroutine(base.Start());

    ui.tool.move.obj.SetActive(true);
    ui.tool.action.obj.SetActive(true);

    yield return new WaitForSeconds(0.01f);
    AudioController.PlayMusic("bgm");
    UpscreenShow("Up_Text", "upscreen");
    TextShow("ステージ05セリフ", 0);
  }
  //更新処理
  protected override void StageUpdate()
  {

  }

  //ギミック
  protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
  {
    base.Gimmic(obj3d, obj2d);

    string name3d = string.Empty;
    string name2d = string.Empty;

    if (obj3d != null)
    {
      name3d = obj3d.name;
    }
    if (obj2d != null)
    {
      name2d = obj2d.name;
    }
  }
  //位置更新
  public override void LocationEvent(int screen_num)
  {
    base.LocationEvent(screen_num);
  }
  public override void TapBtnAction(string text_gimmic = "")
  {
    base.TapBtnAction(text_gimmic);
  }
  public override void BackBtnAction()
  {
    base.BackBtnAction();
    //女の人話しかける
    if (womancnt == 1)
    {
      womancnt++;
      ItemGet("item_5_notes_01", true, true);
      ismemoget = true;
      UpscreenShow("item_5_notes_01", "upscreen");
      TextShow("アイテムゲット時St05", 12);
    }
    //ロッカー入力終了
    if (inputcnt == 1)
    {
      inputcnt++;
      // Hides the tool buttons and turns on the blocker so no input can interrupt the 0.8 s wait
      // and door animation.
      ui.tool.top.obj.SetActive(false);
      ui.tool.action.obj.SetActive(false);
      up_screen.allblocker.SetActive(true);
      StartCoroutine(IInputAfter());
    }
  }

  public void OnWoman()
  {
    // Only the first talk before the memo is held counts toward the pickup; both branches show the
    // same line.
    if (!ismemoget)
    {
      womancnt++;
      UpscreenShow("Up_Text", "upscreen");
      TextShow("ステージ05セリフ", 4);
    }
    else
    {
      UpscreenShow("Up_Text", "upscreen");
      TextShow("ステージ05セリフ", 4);
    }
  }
  public void OnBoy()
  {
    UpscreenShow("Up_Text", "upscreen");
    TextShow("ステージ05セリフ", 6);
  }
  public void OnItemScissors()
  {
    ItemGet("item_5_scissors", true, true);
    st05.itemscissors.SetActive(false);
    UpscreenShow("item_5_scissors", "upscreen");
    TextShow("アイテムゲット時St05", 10);
  }
  public void OnItemBattery()
  {
    ItemGet("item_5_battery", true, true);
    st05up.itembattery.SetActive(false);
    UpscreenShow("item_5_battery", "upscreen");
    TextShow("アイテムゲット時St05", 4);
  }
  public void OnUpBagSt05()
  {
    // Taps go through three stages: cut the bag with scissors selected, then take the light, then
    // do nothing. Without scissors selected, the first stage stays.
    if (!isbagcut)
    {
      if (item.item_state.Contains("item_5_scissors_u"))
      {
        AudioController.Play("st5_scissors");
        ItemUse("item_5_scissors");
        st05up.bagbreak.SetActive(true);

        isbagcut = true;
      }
    }
    else if (!islightget)
    {
      ItemGet("item_5_light", true, true);
      UpscreenShow("item_5_light", "upscreen");
      TextShow("アイテムゲット時St05", 0);
      islightget = true;
    }
    else
    {
      return;
    }
  }
  public void OnUpItemLight()
  {
    // Before the battery is in, tapping opens the light's close-up; after, it toggles the light.
    if (!isbatteryin)
    {
      UpscreenShow("Up_5_light", "upscreen", UpObj: true);
    }
    else
    {
      st05up.lightoff.SetActive(!st05up.lightoff.activeSelf);
      // Reads lightoff's new state so lighton is always its opposite; islighton follows each
      // toggle and is required at the shelf.
      st05up.lighton.SetActive(!st05up.lightoff.activeSelf);
      islighton = !islighton;
    }
  }
  public void OnUpItemLightOpen()
  {
    // The battery goes in once with the battery selected; later taps close the view and reopen the
    // light item view.
    if (!isbatteryin)
    {
      if (item.item_state.Contains("item_5_battery_u"))
      {
        ItemUse("item_5_battery");
        st05up.lightinbat.SetActive(true);

        isbatteryin = true;
        TextShow("アイテムゲット時St05", 6);
      }
    }
    else
    {
      UpscreenClose(Open3d: true);
      UpscreenShow("item_5_light", "upscreen", UpObj: true);
    }
  }
  public void OnCorriderSHelfUnder()
  {
    // Needs the light both selected and switched on; the light is consumed, placed on the shelf,
    // and its collider object hidden.
    if (item.item_state.Contains("item_5_light_u") && islighton)
    {
      ItemUse("item_5_light");
      st05.itemlight.SetActive(true);
      st05col.light.SetActive(false);
      UpscreenShow("Up_Text", "upscreen");
      TextShow("ステージ05セリフ", 10);
    }
  }
  public void OnItemMemo()
  {
    ItemGet("item_5_notes_02", true, true);
    st05.itemmemo.SetActive(false);
    UpscreenShow("item_5_notes_02", "upscreen");
    TextShow("アイテムゲット時St05", 12);
  }
  public void OnUpItemMemo1()
  {
    // Mirror of OnUpItemMemo2: tapping one half with the other selected consumes both and grants
    // the combined note.
    if (item.item_state.Contains("item_5_notes_02_u"))
    {
      ItemUse("item_5_notes_01");
      ItemUse("item_5_notes_02");
      ItemGet("item_5_notes", true, true);
      UpscreenClose(Open3d: true);
      UpscreenShow("item_5_notes", "upscreen");
      TextShow("アイテムゲット時St05", 8);
    }
  }
  public void OnUpItemMemo2()
  {
    if (item.item_state.Contains("item_5_notes_01_u"))
    {
      ItemUse("item_5_notes_01");
      ItemUse("item_5_notes_02");
      ItemGet("item_5_notes", true, true);
      UpscreenClose(Open3d: true);
      UpscreenShow("item_5_notes", "upscreen");
      TextShow("アイテムゲット時St05", 8);
    }
  }
  public void OnLockerDoor()
  {
    UpscreenShow("Up_Clear_Door", "upscreen", UpObj: true);
  }
  public void OnUpLockerDoor()
  {
    UpscreenShow("Up_Scr01_Input", "upscreen", UpObj: true);
  }
  public void InputAfter()
  {
    inputcnt++;
    TextShow("共通セリフ", 0);
  }
  IEnumerator IInputAfter()
  {
    // Delay before the base class's door-opening coroutine runs.
    yield return new WaitForSeconds(0.8f);
    yield return StartCoroutine(UpOutDoorOpen());
  }

  [System.Serializable]
  public class St05Obj
  {
    public GameObject itemscissors;
    public GameObject itemmemo;
    public GameObject itemlight;
  }
  [System.Serializable]
  public class St05UpObj
  {
    public GameObject itembattery;
    public GameObject bagbreak;
    public GameObject lightinbat;
    public GameObject lighton;
    public GameObject lightoff;
  }
  [System.Serializable]
  public class St05ColObj
  {
    public GameObject light;
    public GameObject bag;
  }
  [System.Serializable]
  public class St05TweenObj
  {
  }
}
