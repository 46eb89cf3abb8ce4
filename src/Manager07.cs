/*
 * Runs stage 7 on top of GameManager through the public On* handlers, the back button and
 * BookMoveEnd. After the base Start it shows the move and action tools, starts the music and shows
 * the opening line. The cloth is made wet at the bench and then cleans the clock and meter dirt.
 * Tapping the man and then pressing back grants the crank. The code solved in InputSt07 opens the
 * way to the bookshelf, which the crank moves. The locker key, card key and clear door end the
 * stage. Timed steps block input until their coroutine or BookMoveEnd restores it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager07 : GameManager
{
    [Header("St07変数")]
    [SerializeField] St07Obj st07;
    [SerializeField] St07UpObj st07up;
    [SerializeField] St07ColObj st07col;
    [SerializeField] St07TweenObj st07tween;

    /// <summary>
    /// Animator that IBookShelfMove plays with the "move" state.
    /// </summary>
    public Animator bookshelf;

    /// <summary>
    /// Counts cleaned dirt spots across OnClockDirt and OnMeterDirt. The wet cloth is used up when
    /// the count reaches 2, whichever spot is cleaned second.
    /// </summary>
    int dirtcnt;

    /// <summary>
    /// Raised by each OnMan tap before the crank is given. BackBtnAction grants the crank only
    /// while it is exactly 1, then sets it to 2.
    /// </summary>
    int boycnt;

    /// <summary>
    /// 0 before the code is solved, 1 after InputAfter, and 2 once BackBtnAction has started
    /// IInputAfter.
    /// </summary>
    int inputcnt;

    /// <summary>
    /// False until the key unlocks the bottom-right locker; after that, taps toggle it open and
    /// shut.
    /// </summary>
    bool islocker;

    /// <summary>
    /// Set when the crank is granted, which switches OnMan to its other line.
    /// </summary>
    bool iscrankget;

    /// <summary>
    /// Each dirt spot can be cleaned only once; these flags stop a second wipe from counting toward
    /// dirtcnt again.
    /// </summary>
    bool isclockdirt;

    bool ismeterdirt;

    protected override IEnumerator Start()
    {
        yield return StartCoroutine(base.Start());
        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        AudioController.PlayMusic("bgm");
        UpscreenShow("Up_Text");
        TextShow("ステージ07セリフ", 0);
    }

    protected override void StageUpdate()
    {
    }

    [System.Serializable]
    public class St07Obj
    {
        public GameObject itemcloth;
        public GameObject clockdirt;
        public GameObject bookdoor;
        public GameObject meterdirt;
    }

    [System.Serializable]
    public class St07UpObj
    {
        public GameObject itemkey;
        public GameObject itemcard;
        public GameObject clockdirt;
        public GameObject meterdirt;
        public GameObject bookcrank;
        public GameObject papertilt;
        public GameObject lockerbtmright;
        public GameObject shelfpaper;
        public GameObject doorcard;
    }

    [System.Serializable]
    public class St07ColObj
    {
        public GameObject bookshelf;
    }

    [System.Serializable]
    public class St07TweenObj
    {
    }

    protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
    {
        base.Gimmic(obj3d, obj2d);
        var name3d = string.Empty;
        var name2d = string.Empty;
        if (obj3d != null)
        {
            name3d = obj3d.name;
        }
        if (obj2d != null)
        {
            name2d = obj2d.name;
        }
        
    }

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
        // Both checks run on every back press, so a single press can grant the crank and also
        // start the input reveal if both counters are 1.
        if (boycnt == 1)
        {
            boycnt++;
            ItemGet("item_7_crank_m", true);
            iscrankget = true;
            UpscreenShow("item_7_crank_m");
            TextShow("アイテムゲット時St07", 6);
        }
        if(inputcnt == 1)
        {
            inputcnt++;
            ui.tool.top.obj.SetActive(false);
            ui.tool.action.obj.SetActive(false);
            up_screen.allblocker.SetActive(true);
            StartCoroutine(IInputAfter());
        }
    }

    public void OnWoman()
    {
        UpscreenShow("Up_Text");
        TextShow("ステージ07セリフ", 4);
    }

    public void OnMan()
    {
        if (!iscrankget)
        {
            boycnt++;
            UpscreenShow("Up_Text");
            TextShow("ステージ07セリフ", 18);
        }
        else
        {
            UpscreenShow("Up_Text");
            TextShow("ステージ07セリフ", 6);
        }
    }

    public void OnItemCloth()
    {
        ItemGet("item_7_cloth_01", true);
        st07.itemcloth.SetActive(false);
        UpscreenShow("item_7_cloth_01");
        TextShow("アイテムゲット時St07", 4);
    }

    public void OnUpBenchWaterSt07()
    {
        // Swaps the dry cloth for the wet one, but only while the dry cloth's "_u" entry is in
        // item_state.
        if (item.item_state.Contains("item_7_cloth_01_u"))
        {
            ItemUse("item_7_cloth_01");
            ItemGet("item_7_cloth_02", true);
            UpscreenShow("item_7_cloth_02");
            TextShow("アイテムゲット時St07", 0);
        }
    }

    public void OnClockDirt()
    {
        if (!isclockdirt)
        {
            // If only the dry cloth's entry is present, a hint line shows instead; with neither
            // entry, nothing happens.
            if (item.item_state.Contains("item_7_cloth_02_u"))
            {
                AudioController.Play("dirtwash");
                dirtcnt++;
                isclockdirt = true;
                st07.clockdirt.SetActive(false);
                st07up.clockdirt.GetComponent<TweenAlpha>().PlayForward();
                // For example, cleaning the clock first makes dirtcnt 1 and keeps the cloth; the
                // meter then makes it 2 and the cloth is used up.
                if (dirtcnt == 2)
                {
                    ItemUse("item_7_cloth_02");
                }
                TextShow("ステージ07セリフ", 12);
            }
            else if (item.item_state.Contains("item_7_cloth_01_u"))
            {
                TextShow("ステージ07セリフ", 10);
            }
        }
    }

    public void OnMeterDirt()
    {
        if (!ismeterdirt)
        {
            if (item.item_state.Contains("item_7_cloth_02_u"))
            {
                AudioController.Play("dirtwash");
                dirtcnt++;
                ismeterdirt = true;
                st07.meterdirt.SetActive(false);
                st07up.meterdirt.GetComponent<TweenAlpha>().PlayForward();
                if (dirtcnt == 2)
                {
                    ItemUse("item_7_cloth_02");
                }
                TextShow("ステージ07セリフ", 14);
            }
            else if (item.item_state.Contains("item_7_cloth_01_u"))
            {
                TextShow("ステージ07セリフ", 10);
            }
        }
    }

    public void OnScr06DoorSt07()
    {
        UpscreenShow("Up_Scr06_Input", "upscreen", true);
    }

    public void InputAfter()
    {
        inputcnt++;
        TextShow("共通セリフ");
    }

    IEnumerator IInputAfter()
    {
        // Closes the input screen. After 0.8 seconds it swaps the book door for the bookshelf
        // object and unblocks input.
        UpscreenClose(true);
        yield return new WaitForSeconds(0.8f);
        st07.bookdoor.SetActive(false);
        st07col.bookshelf.SetActive(true);
        ui.tool.top.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        up_screen.allblocker.SetActive(false);
    }

    public void OnScr06BookHandle()
    {
        if (item.item_state.Contains("item_7_crank_m_u"))
        {
            ItemUse("item_7_crank_m");
            st07up.bookcrank.SetActive(true);
            st07up.shelfpaper.SetActive(true);
            ui.tool.top.obj.SetActive(false);
            ui.tool.action.obj.SetActive(false);
            up_screen.allblocker.SetActive(true);
            // Input stays blocked through the 0.5-second wait and the shelf animation until
            // BookMoveEnd.
            StartCoroutine(IBookShelfMove());
        }
    }

    IEnumerator IBookShelfMove()
    {
        yield return new WaitForSeconds(0.5f);
        AudioController.Play("st8_handle");
        bookshelf.Play("move");
    }

    /// <summary>
    /// Ends the shelf move that IBookShelfMove started: stops the handle sound, restores the tools,
    /// lowers the blocker and shows the follow-up line.
    /// </summary>
    public void BookMoveEnd()
    {
        AudioController.Stop("st8_handle", 0.3f);
        ui.tool.top.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        up_screen.allblocker.SetActive(false);
        TextShow("ステージ07セリフ", 16);
    }

    public void OnScr06PaperSt07()
    {
        // Hides papertilt so the newspaper close-up always opens in the same state;
        // OnScr06UpPaperSt07 then flips it on each tap.
        st07up.papertilt.SetActive(false);
        UpscreenShow("Up_Scr06_NewsPaper", "upscreen", true);
    }

    public void OnScr06UpPaperSt07()
    {
        AudioController.Play("bookpera");
        st07up.papertilt.SetActive(!st07up.papertilt.activeSelf);
    }

    public void OnItemKey()
    {
        ItemGet("item_7_key", true);
        st07up.itemkey.SetActive(false);
        UpscreenShow("item_7_key");
        TextShow("アイテムゲット時St07", 8);
    }

    public void OnUpLockerBottomRight()
    {
        // The first tap with the key unlocks the locker and uses up the key without opening it;
        // later taps toggle the locker panel with a sound.
        if (!islocker)
        {
            if (item.item_state.Contains("item_7_key_u"))
            {
                AudioController.Play("inputclear");
                ItemUse("item_7_key");
                islocker = true;
            }
        }
        else
        {
            AudioController.Play("locker");
            st07up.lockerbtmright.SetActive(!st07up.lockerbtmright.activeSelf);
        }
    }

    public void OnItemCardKey()
    {
        ItemGet("item_7_card_key", true);
        st07up.itemcard.SetActive(false);
        UpscreenShow("item_7_card_key");
        TextShow("アイテムゲット時St07", 2);
    }

    public void OnKaidanDoorSt07()
    {
        UpscreenShow("Up_Clear_Door", "upscreen", true);
    }

    public void OnSt07ClearDoor()
    {
        if (item.item_state.Contains("item_7_card_key_u"))
        {
            ItemUse("item_7_card_key");
            st07up.doorcard.SetActive(true);
            ui.tool.top.obj.SetActive(false);
            ui.tool.action.obj.SetActive(false);
            up_screen.allblocker.SetActive(true);
            StartCoroutine(IClearCard());
        }
    }

    IEnumerator IClearCard()
    {
        // Sequence: card shown, 0.3 s, card sound, 0.8 s, card hidden, 0.3 s, then the shared
        // door-open coroutine runs to its end. That is about 1.4 s before the door starts.
        yield return new WaitForSeconds(0.3f);
        AudioController.Play("st8_cardkey");
        yield return new WaitForSeconds(0.8f);
        st07up.doorcard.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        yield return StartCoroutine(UpOutDoorOpen());
    }
}
