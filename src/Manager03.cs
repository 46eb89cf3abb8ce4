/*
 * Runs the stage 03 puzzle chain on top of GameManager's item, text, up-screen and UI helpers.
 * Using item_3_stock under the sofa yields item_3_key, and the key unlocks the generator. Solving
 * the root puzzle calls GenRootAfter, and solving the button sequence calls GenBtnAfter; the
 * second call comes from LightInputSt03. Each of these sets a counter to 1 and blocks or trims the
 * UI. BackBtnAction then sees the counter, moves it to 2 and runs the matching coroutine once. The
 * last one fades to Screen_04 and ends the stage.
 */
using UnityEngine;
using System.Collections;

public class Manager03 : GameManager
{
    [System.Serializable]
    public class St03Obj
    {
        public GameObject scr04back;
    }

    [System.Serializable]
    public class St03UpObj
    {
        public GameObject itemstock;

        public GameObject itemkeykira;

        public GameObject rootlight;

        public GameObject btnlight;


        public GameObject inputbtnlight;
    }

    [System.Serializable]
    public class St03ColObj
    {
    }

    [System.Serializable]
    public class St03TweenObj
    {
    }

    [Header("St03変数")]
    [SerializeField]
    St03Obj st03;

    [SerializeField]
    St03UpObj st03up;          //UPスクリーン用

    [SerializeField]
    St03ColObj st03col;

    [SerializeField]
    St03TweenObj st03tween;

    /// <summary>
    /// GenRootAfter sets this to 1; BackBtnAction runs IGenRootAfter once and moves it to 2.
    /// </summary>
    int rootcnt = 0;

    /// <summary>
    /// GenBtnAfter sets this to 1; BackBtnAction runs IGenBtnAfter once and moves it to 2.
    /// </summary>
    int btncnt = 0;

    /// <summary>
    /// False until item_3_key is spent on the generator.
    /// </summary>
    bool isgenlock;

    bool isbtnok;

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
        TextShow("ステージ03セリフ", 0);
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

        if (rootcnt == 1)
        {
            rootcnt++;
            StartCoroutine(IGenRootAfter());
        }

        if (btncnt == 1)
        {
            btncnt++;
            // The up screen is closed and the move tool hidden so the player stays put until the
            // scene switch in IGenBtnAfter.
            UpscreenClose(true);
            ui.tool.move.obj.SetActive(false);
            StartCoroutine(IGenBtnAfter());
        }
    }

    #region 個別ボタンリスナー

    public void OnWoman()
    {
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ03セリフ", 5);
    }

    public void OnBoy()
    {
        UpscreenShow("Up_Text", "upscreen", false);
        TextShow("ステージ03セリフ", 7);
    }

    public void OnItemStock()
    {
        ItemGet("item_3_stock", true, true);
        st03up.itemstock.SetActive(false);

        UpscreenShow("item_3_stock", "up_screen", false);
        TextShow("アイテムゲット時St03", 2);
    }

    public void OnUpSofaUnderKira()
    {
        // Without item_3_stock selected, the tap only shows a hint line.
        if (item.item_state.Contains("item_3_stock_u"))
        {
            ItemUse("item_3_stock");
            ItemGet("item_3_key", true, true);
            st03up.itemkeykira.SetActive(false);

            UpscreenShow("item_3_key", "up_screen", false);
            TextShow("アイテムゲット時St03", 0);
        }
        else
        {
            TextShow("ステージ03セリフ", 13);
        }
    }

    public void OnUpGenSt03()
    {
        // The first valid tap spends the key and sets isgenlock. Every later tap goes to
        // OnScr03UpGen, whatever is selected. Before unlocking, a tap without the key does
        // nothing.
        if (!isgenlock)
        {
            if (item.item_state.Contains("item_3_key_u"))
            {
                AudioController.Play("inputclear");
                ItemUse("item_3_key");
                isgenlock = true;

                TextShow("共通セリフ", 8);
            }
        }
        else
        {
            OnScr03UpGen();
        }
    }

    public void OnUpGenRootBtn()
    {
        UpscreenShow("Up_Scr03_GenRoot", "upscreen", true);
    }

    public void GenRootAfter()
    {
        st03up.rootlight.SetActive(true);

        // The toolbars stay hidden behind the blocker until IGenRootAfter restores them after the
        // back action.
        ui.tool.top.obj.SetActive(false);
        ui.tool.action.obj.SetActive(false);
        up_screen.allblocker.SetActive(true);

        TextShow("ステージ03セリフ", 17);
        rootcnt++;
    }

    IEnumerator IGenRootAfter()
    {
        yield return new WaitForSeconds(0.8f);

        // Lights the button and input-button indicators that follow the root puzzle.
        st03up.btnlight.SetActive(true);
        st03up.inputbtnlight.SetActive(true);

        ui.tool.top.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        up_screen.allblocker.SetActive(false);
    }

    public void OnGenBtns()
    {
        UpscreenShow("Up_Scr03_GeneratorBtns", "upscreen", true);
    }

    public void GenBtnAfter()
    {
        // isbtnok is only assigned here.
        isbtnok = true;

        ui.tool.top.obj.SetActive(false);
        ui.tool.action.obj.SetActive(false);
        up_screen.allblocker.SetActive(true);

        TextShow("ステージ03セリフ", 19);
        btncnt++;
    }

    IEnumerator IGenBtnAfter()
    {
        yield return new WaitForSeconds(0.8f);
        // Waits, fades out, moves to Screen_04 while the screen is dark, fades back in, hides
        // scr04back after another 0.8 s and then runs StageClear.
        yield return StartCoroutine(ui.fade.FadeOut(0.3f));
        screen.ScreenMove("Screen_04");
        yield return StartCoroutine(ui.fade.FadeIn(0.3f));
        yield return new WaitForSeconds(0.8f);
        st03.scr04back.SetActive(false);
        yield return StartCoroutine(StageClear());
    }

    #endregion
}
