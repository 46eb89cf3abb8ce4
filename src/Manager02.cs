/*
 * Runs the stage 02 puzzle chain on top of GameManager, which supplies the item, text, up-screen,
 * audio and UI helpers used here. Tap handlers advance shared flags and counters. Using
 * item_2_code_m on the PC turns the display on. Five taps on the CD case yield item_2_cd, and
 * inserting that disc opens the PC window. Two counters, characnt and doorcnt, are raised to 1 by
 * one action and acted on once in BackBtnAction, which moves them to 2 so the follow-up never
 * repeats. Gimmic also toggles PC keys whose collider names are PCBtnCol followed by an index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ステージ02用のマネージャー
/// </summary>
public class Manager02 : GameManager
{
    [System.Serializable]
    public class St02Obj
    {
        public GameObject itemcode;
    }

    [System.Serializable]
    public class St02UpObj
    {
        public GameObject itemcdcase;
        public GameObject pccodeuse;
        public GameObject pcdispon;
        public GameObject pcdispwindow;
        public List<GameObject> pcbtns;
    }

    [System.Serializable]
    public class St02ColObj
    {
    }

    [System.Serializable]
    public class St02TweenObj
    {
        public List<TweenPosition> cds;
    }

    [Header("St02変数")]
    [SerializeField]
    St02Obj st02;

    [SerializeField]
    St02UpObj st02up;          //UPスクリーン用

    [SerializeField]
    St02ColObj st02col;

    [SerializeField]
    St02TweenObj st02tween;

    /// <summary>
    /// OnBoy raises this while the notes aren't held. BackBtnAction grants item_2_notes only when
    /// it is exactly 1, then sets it to 2.
    /// </summary>
    int characnt = 0;

    /// <summary>
    /// Counts CD-case taps and is also the index in st02tween.cds of the next tween to play.
    /// Reaching 5 completes the case.
    /// </summary>
    int cdcnt = 0;

    /// <summary>
    /// DoorInputAfter sets this to 1. BackBtnAction then starts the door opening once and moves it
    /// to 2.
    /// </summary>
    int doorcnt = 0;
               
    /// <summary>
    /// Once set, OnBoy stops responding.
    /// </summary>
    bool ismemoget;

    /// <summary>
    /// Set by OnUpPcCode; OnUpPCDisp accepts the disc only after this.
    /// </summary>
    bool isdispon;

    /// <summary>
    /// Once set, the PC display opens its close-up instead of taking the disc.
    /// </summary>
    bool isdiscin;

    /// <summary>
    /// 初回起動用
    /// </summary>
    protected override IEnumerator Start()
    {
        // The base start-up runs to completion before the stage UI and opening text are shown.
        yield return StartCoroutine(base.Start());

        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);

        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ02セリフ", 0);
        AudioController.PlayMusic("bgm");
    }

    protected override void StageUpdate()
    {
    }


    /// <summary>
    /// ギミック個別処理
    /// </summary>
    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);

        string col3d = string.Empty;
        string col2d = string.Empty;

        if (obj3d != null)
        {
            col3d = obj3d.name;
        }

        if (obj2d != null)
        {
            col2d = obj2d.name;
            Debug.Log(col2d);

            // Contains matches the text anywhere in the name, and Replace strips every occurrence
            // before parsing.
            if (col2d.Contains("PCBtnCol"))
            {
                var btn_num = -1;
                // If the rest doesn't parse, TryParse writes 0 into btn_num, so the -1 preset is
                // replaced and index 0 passes the range check. For example, "PCBtnCol3" gives 3.
                int.TryParse(col2d.Replace("PCBtnCol",string.Empty), out btn_num);

                if (btn_num >= 0 && btn_num < st02up.pcbtns.Count)
                {
                    AudioController.Play("st2_click");
                    // Each tap flips the key object's active state, so two taps restore it.
                    st02up.pcbtns[btn_num].SetActive(!st02up.pcbtns[btn_num].activeSelf);
                }
            }
        }
    }

    /// <summary>
    /// スクリーン移動時のイベント用
    /// </summary>
    public override void LocationEvent(int screen_num)
    {
        base.LocationEvent(screen_num);
    }

    public override void BackBtnAction()
    {
        base.BackBtnAction();

        if (characnt == 1)
        {
            characnt++;

            ItemGet("item_2_notes", true, true);
            ismemoget = true;

            UpscreenShow("item_2_notes", "upscreen", false);
            TextShow("アイテムゲット時St02", 2);
        }

        if (doorcnt == 1)
        {
            doorcnt++;
            StartCoroutine(UpOutDoorOpen());
        }
    }

    #region 個別ボタンリスナー

    public void OnWoman()
    {
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ02セリフ", 4);
    }

    public void OnBoy()
    {
        // While the notes aren't held, each tap repeats the line and raises characnt.
        if(!ismemoget)
        {
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ02セリフ", 6);
            characnt++;
        }
    }

    public void OnItemCode()
    {
        ItemGet("item_2_code_m", true, true);
        st02.itemcode.SetActive(false);

        UpscreenShow("item_2_code_m", "upscreen", false);
        TextShow("アイテムゲット時St02", 0);
    }

    public void OnUpPcCode()
    {
        // Acts only when item_state holds the item id with _u appended; otherwise the tap does
        // nothing.
        if (item.item_state.Contains("item_2_code_m_u"))
        {
            ItemUse("item_2_code_m");
            st02up.pccodeuse.SetActive(true);
            st02up.pcdispon.SetActive(true);
            isdispon = true;

            TextShow("ステージ02セリフ", 10);
        }
    }

    public void OnUpPCDisp()
    {
        // The disc is taken only after the display is on and only once. Before the display is on,
        // the tap does nothing.
        if (isdispon && !isdiscin)
        {
            if (item.item_state.Contains("item_2_cd_u"))
            {
                ItemUse("item_2_cd");
                st02up.pcdispwindow.SetActive(true);
                isdiscin = true;

                TextShow("ステージ02セリフ", 12);
            }
        }
        else if (isdiscin)
        {
            UpscreenShow("Up_Scr02_PCUp", "upscreen", true);
        }
    }

    public void OnItemCdCase()
    {
        ItemGet("item_2_case", true, true);
        st02up.itemcdcase.SetActive(false);

        UpscreenShow("item_2_case", "upscreen", false);
        TextShow("アイテムゲット時St02", 4);
    }

    public void OnUpCDCase()
    {
        // Plays the position tween and its TweenAlpha for the current CD, then counts the tap. The
        // fifth tap leaves cdcnt at 5.
        st02tween.cds[cdcnt].PlayForward();
        st02tween.cds[cdcnt].GetComponent<TweenAlpha>().PlayForward();
        cdcnt++;

        // Toolbars are hidden and the blocker raised so no input lands during the 0.8 s tween;
        // ICDGet undoes this.
        ui.tool.top.obj.SetActive(false);
        ui.tool.action.obj.SetActive(false);
        up_screen.allblocker.SetActive(true);

        StartCoroutine(ICDGet());
    }

    IEnumerator ICDGet()
    {
        yield return new WaitForSeconds(0.8f);

        ui.tool.top.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        up_screen.allblocker.SetActive(false);

        // Checked after the delay, so the case is swapped for the CD only on the tap that brought
        // the count to 5.
        if(cdcnt == 5)
        {
            ItemUse("item_2_case");
            ItemGet("item_2_cd", true, true);
            UpscreenClose(true);

            UpscreenShow("item_2_cd", "upscreen", false);
            TextShow("ステージ02セリフ", 8);
        }
    }

    public void OnUpClearDoor()
    {
        UpscreenShow("Up_Scr02_DoorInput", "upscreen", true);
    }

    public void DoorInputAfter()
    {
        // Opening the door waits until BackBtnAction sees doorcnt at 1.
        doorcnt++;
        TextShow("共通セリフ", 0);
    }

    public void OnSofaKira()
    {
        TextShow("ステージ02セリフ", 14);
    }

    #endregion
}
