/*
 * Runs the stage 04 puzzle chain on top of GameManager's item, text, up-screen and UI helpers. One
 * line cleans the wall: item_3_stock frees item_4_detergent, which fades the wall dirt. The drawer
 * opens after its dial lock calls InputAfter. The tin goes through five item ids: opened, then
 * item_4_tin_03, filled from the snow as item_4_tin_04, and boiled on the candle as item_4_tin_05.
 * The candle must first be lit with item_4_match. The hot tin melts the door ice, and item_4_key
 * then opens the door. Flags track the one-time steps, and inputcnt defers the drawer reveal to
 * BackBtnAction.
 */
using UnityEngine;
using System.Collections;

public class Manager04 : GameManager
{
    [System.Serializable]
    public class St04Obj
    {
        public GameObject itemdetergent;
    }

    [System.Serializable]
    public class St04UpObj
    {
        public GameObject itemstock;

        public GameObject itemkey;

        public GameObject itemmatch;

        public GameObject itemtin;

        public GameObject candlefire;

        public GameObject doorice;



        public GameObject walldirt;
    }

    [System.Serializable]
    public class St04ColObj
    {
    }

    [System.Serializable]
    public class St04TweenObj
    {
    }

    [Header("St04変数")]
    [SerializeField]
    St04Obj st04;

    [SerializeField]
    St04UpObj st04up;          //UPスクリーン用

    [SerializeField]
    St04ColObj st04col;

    [SerializeField]
    St04TweenObj st04tween;

    /// <summary>
    /// InputAfter sets this to 1; BackBtnAction blocks the UI and runs IInputAfter once, then it
    /// stays at 2.
    /// </summary>
    int inputcnt = 0;
               
    /// <summary>
    /// After the lock is solved, the drawer opens directly instead of showing the input screen.
    /// </summary>
    bool isinput;

    /// <summary>
    /// Set when the candle is lit; the candle tap then switches to boiling the tin.
    /// </summary>
    bool isfire;

    /// <summary>
    /// Set when the door ice melts; the door tap then takes item_4_key.
    /// </summary>
    bool isicehot;

    /// <summary>
    /// Once set, tapping the wall without detergent no longer shows the hint.
    /// </summary>
    bool isdirtafter;

    /// <summary>
    /// 初回起動用
    /// </summary>
    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());

        ui.tool.action.obj.SetActive(true);
        ui.tool.move.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);

        AudioController.PlayMusic("bgm");
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ04セリフ", 0);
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

        if(inputcnt == 1)
        {
            inputcnt++;

            ui.tool.top.obj.SetActive(false);
            ui.tool.action.obj.SetActive(false);
            up_screen.allblocker.SetActive(true);

            StartCoroutine(IInputAfter());
        }
    }

    #region 個別ボタンリスナー

    public void OnWoman()
    {
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ04セリフ", 5);
    }

    public void OnBoy()
    {
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ04セリフ", 7);
    }

    public void OnItemStock()
    {
        ItemGet("item_3_stock", true, true);
        st04up.itemstock.SetActive(false);

        UpscreenShow("item_3_stock", "up_screen", false);
        TextShow("アイテムゲット時St04", 10);
    }

    public void OnItemDetergent()
    {
        // Without item_3_stock selected, the tap shows a hint line instead of freeing the
        // detergent.
        if (item.item_state.Contains("item_3_stock_u"))
        {
            ItemUse("item_3_stock");
            ItemGet("item_4_detergent", true, true);
            st04.itemdetergent.SetActive(false);

            UpscreenShow("item_4_detergent", "up_screen", false);
            TextShow("アイテムゲット時St04", 0);
        }
        else
        {
            UpscreenShow("Up_Text", "upscreen", false);
            TextShow("ステージ04セリフ", 25);
        }
    }

    public void OnItemKey()
    {
        ItemGet("item_4_key", true, true);
        st04up.itemkey.SetActive(false);

        UpscreenShow("item_4_key", "up_screen", false);
        TextShow("アイテムゲット時St04", 2);
    }

    public void OnItemTin()
    {
        ItemGet("item_4_tin_01", true, true);
        st04up.itemtin.SetActive(false);

        UpscreenShow("item_4_tin_01", "up_screen", false);
        TextShow("アイテムゲット時St04", 6);
    }

    public void OnUpItemTin1()
    {
        // Each tin tap spends the current stage and grants the next, closing the up screen before
        // showing the new item.
        AudioController.Play("st4_canoepn");
        ItemUse("item_4_tin_01");
        ItemGet("item_4_tin_02", true, false);
        UpscreenClose(true);

        UpscreenShow("item_4_tin_02", "up_screen", false);
        TextShow("ステージ04セリフ", 13);
    }

    public void OnUpItemTin2()
    {
        ItemUse("item_4_tin_02");
        ItemGet("item_4_tin_03", true, true);
        UpscreenClose(true);

        UpscreenShow("item_4_tin_03", "up_screen", false);
        TextShow("ステージ04セリフ", 15);
    }

    public void OnUpScr00SnowSt04()
    {
        // Acts only when item_4_tin_03 is selected; the snow tap does nothing otherwise.
        if(item.item_state.Contains("item_4_tin_03_u"))
        {
            ItemUse("item_4_tin_03");
            ItemGet("item_4_tin_04", true, true);
            UpscreenShow("item_4_tin_04", "up_screen", false);
            TextShow("ステージ04セリフ", 17);
        }
    }

    public void OnUpScr04Wall()
    {
        if(item.item_state.Contains("item_4_detergent_u"))
        {
            ItemUse("item_4_detergent");
            // The dirt fades out through its TweenAlpha; the object itself stays active.
            st04up.walldirt.GetComponent<TweenAlpha>().PlayForward();
            isdirtafter = true;
            TextShow("ステージ04セリフ", 9);
        }
        else if(!isdirtafter)
        {
            TextShow("ステージ04セリフ", 23);
        }
    }

    public void OnUpScr04DrawerSt04()
    {
        // The input screen is shown until InputAfter sets isinput; after that the tap opens the
        // drawer.
        if (!isinput)
        {
            UpscreenShow("Up_Scr04_DrawerInput", "upscreen", true);
        }
        else
        {
            OnUpScr04Drawer();
        }
    }

    /// <summary>
    /// InputSt04 calls this when its digits match. The drawer opens later, when BackBtnAction sees
    /// inputcnt at 1.
    /// </summary>
    public void InputAfter()
    {
        inputcnt++;

        isinput = true;
        TextShow("共通セリフ", 0);
    }

    IEnumerator IInputAfter()
    {
        yield return new WaitForSeconds(0.8f);

        // The drawer opens after 0.8 s, then the toolbars and blocker hidden in BackBtnAction are
        // restored.
        OnUpScr04Drawer();

        ui.tool.top.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        up_screen.allblocker.SetActive(false);
    }

    public void OnItemMatch()
    {
        ItemGet("item_4_match", true, true);
        st04up.itemmatch.SetActive(false);

        UpscreenShow("item_4_match", "up_screen", false);
        TextShow("アイテムゲット時St04", 4);
    }

    public void OnUpScr02DeskCandle()
    {
        // The first use needs item_4_match to light the candle. After that, the tap only responds
        // to item_4_tin_04, which becomes item_4_tin_05.
        if(!isfire)
        {
            if (item.item_state.Contains("item_4_match_u"))
            {
                AudioController.Play("st4_matchfire");
                ItemUse("item_4_match");
                st04up.candlefire.SetActive(true);
                isfire = true;
                TextShow("ステージ04セリフ", 11);
            }
        }
        else if(item.item_state.Contains("item_4_tin_04_u"))
        {
            AudioController.Play("st4_boiling");
            ItemUse("item_4_tin_04");
            ItemGet("item_4_tin_05", true, false);

            UpscreenShow("item_4_tin_05", "upscreen", false);
            TextShow("ステージ04セリフ", 19);
        }
    }

    public void OnUpClearDoorSt04()
    {
        // The ice must be melted with item_4_tin_05 before item_4_key is accepted. Each step needs
        // its item selected, or the tap does nothing.
        if(!isicehot)
        {
            if (item.item_state.Contains("item_4_tin_05_u"))
            {
                AudioController.Play("st4_icehot");
                ItemUse("item_4_tin_05");
                st04up.doorice.GetComponent<TweenAlpha>().PlayForward();
                isicehot = true;

                TextShow("ステージ04セリフ", 21);
            }
        }
        else if(item.item_state.Contains("item_4_key_u"))
        {
            AudioController.Play("inputclear");
            ItemUse("item_4_key");
            TextClose();
            StartCoroutine(UpOutDoorOpen());
        }
    }
    #endregion
}
