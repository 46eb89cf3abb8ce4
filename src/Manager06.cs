/*
 * Runs stage 6 on top of GameManager, reacting to taps through the public On* handlers and to the
 * back button. After the base Start finishes, it shows the move and action tools, starts the music
 * and shows the first dialogue line. Progress is kept in three fields: ischarge for the desk
 * phone, snowcnt for the entrance steps, and inputcnt for the code puzzle, which InputSt06
 * advances through InputAfter and BackBtnAction then finishes. Timed steps hide the top and action
 * tools and raise up_screen.allblocker before their coroutine starts, and that coroutine restores
 * them at its end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager06 : GameManager
{
    [Header("St06変数")]
    [SerializeField] St06Obj st06;
    [SerializeField] St06UpObj st06up;
    [SerializeField] St06ColObj st06col;
    [SerializeField] St06TweenObj st06tween;

    /// <summary>
    /// Entrance step counter for OnUpEntSnow: steps 0 and 1 each need the shovel to clear one snow
    /// pile, step 2 reveals the mat and step 3 opens the input screen. It never rises past 3.
    /// </summary>
    int snowcnt;

    /// <summary>
    /// 0 before the code is solved, 1 after InputAfter, and 2 once BackBtnAction has started
    /// IInputAfter, which stops that sequence from running twice.
    /// </summary>
    int inputcnt;

    /// <summary>
    /// Set by IPhoneCharge; after that, tapping the desk shows the phone screen instead of charging
    /// again.
    /// </summary>
    bool ischarge;

    protected override IEnumerator Start()
    {
        // Runs the base Start to completion first, so the UI changes below are applied after it.
        yield return StartCoroutine(base.Start());
        ui.tool.move.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        yield return new WaitForSeconds(0.01f);
        AudioController.PlayMusic("bgm");
        UpscreenShow("Up_Text");
        TextShow("ステージ06セリフ", 0);
    }

    protected override void StageUpdate()
    {

    }

    [System.Serializable]
    public class St06Obj
    {
        public GameObject itemshovel;
        public GameObject snow01;
        public GameObject snow02;
    }

    [System.Serializable]
    public class St06UpObj
    {
        public GameObject itemphone;
        public GameObject deskphone;
        public GameObject deskphoneon;
        public GameObject entsnow1;
        public GameObject entsnow2;
        public GameObject entinput;
        public GameObject itemkey;
        public GameObject entmat;
    }

    [System.Serializable]
    public class St06ColObj
    {
    }

    [System.Serializable]
    public class St06TweenObj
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
        // Runs only on a back press that comes after a solved code (inputcnt 1). Raising the count
        // to 2 first stops a second back press from repeating it.
        if (inputcnt == 1)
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
        TextShow("ステージ06セリフ", 4);
    }

    public void OnBoy()
    {
        UpscreenShow("Up_Text");
        TextShow("ステージ06セリフ", 6);
    }

    public void OnItemPhone()
    {
        ItemGet("item_6_sumaho", true);
        st06up.itemphone.SetActive(false); 
        UpscreenShow("item_6_sumaho");
        TextShow("アイテムゲット時St06", 0);
    }

    public void OnUpDeskCharge()
    {
        if (!ischarge)
        {
            // Charging needs the phone's "_u" entry in item_state; without it the tap does
            // nothing.
            if (item.item_state.Contains("item_6_sumaho_u"))
            {
                ItemUse("item_6_sumaho");
                st06up.deskphone.SetActive(true);
                ui.tool.top.obj.SetActive(false);
                ui.tool.action.obj.SetActive(false);
                up_screen.allblocker.SetActive(true);
                StartCoroutine(IPhoneCharge());
            }
        }
        else
        {
            UpscreenShow("Up_Scr03_PhoneScr", "upscreen", true);
        }
    }

    IEnumerator IPhoneCharge()
    {
        yield return new WaitForSeconds(1);
        st06up.deskphoneon.SetActive(true);
        ischarge = true;
        ui.tool.top.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        up_screen.allblocker.SetActive(false);
        TextShow("ステージ06セリフ", 8);
    }

    public void OnItemShovel()
    {
        ItemGet("item_6_shovel", true);
        st06.itemshovel.SetActive(false);
        UpscreenShow("item_6_shovel");
        TextShow("アイテムゲット時St06", 4);
    }

    public void OnUpEntSnow()
    {
        switch (snowcnt)
        {
            case 0:
                if (item.item_state.Contains("item_6_shovel_u"))
                {
                    AudioController.Play("st6_shabel");
                    st06.snow01.SetActive(false);
                    st06up.entsnow1.SetActive(false);
                    snowcnt++;
                }
                break;
            case 1:
                if (item.item_state.Contains("item_6_shovel_u"))
                {
                    AudioController.Play("st6_shabel");
                    st06.snow02.SetActive(false);
                    st06up.entsnow2.SetActive(false);
                    snowcnt++;
                    // The second pile uses up the shovel, so the shovel is spent only once both
                    // piles are gone.
                    ItemUse("item_6_shovel");
                    TextShow("ステージ06セリフ", 10);
                }
                break;
            // There is no item check here: the third tap only shows the mat and moves on to step
            // 3.
            case 2:
                snowcnt++;
                st06up.entmat.SetActive(true);
                break;
            case 3:
                UpscreenShow("Up_Scr00_Input", "upscreen", true);
                break;
        }
    }

    /// <summary>
    /// Called by InputSt06 when the code matches. The key reveal waits for the next BackBtnAction,
    /// which sees inputcnt at 1.
    /// </summary>
    public void InputAfter()
    {
        inputcnt++;
        TextShow("共通セリフ");
    }

    IEnumerator IInputAfter()
    {
        UpscreenShow("Up_Scr00_Input", "upscreen", true);
        // Waits 0.8 seconds with input blocked, then swaps the input panel for the key and
        // unblocks input.
        yield return new WaitForSeconds(0.8f);
        st06up.entinput.SetActive(false);
        st06up.itemkey.SetActive(true);
        ui.tool.top.obj.SetActive(true);
        ui.tool.action.obj.SetActive(true);
        up_screen.allblocker.SetActive(false);
    }

    public void OnItemKeySt06()
    {
        ItemGet("item_4_key", true);
        st06up.itemkey.SetActive(false);
        UpscreenShow("item_4_key");
        TextShow("アイテムゲット時St06", 2);
    }

    public void OnShokoDoorSt06()
    {
        UpscreenShow("Up_Clear_Door", "upscreen", true);
    }

    public void OnUpClearDoorSt06()
    {
        // Without the key's "_u" entry the tap does nothing. With it, the key is used up and the
        // shared door-open coroutine runs.
        if (item.item_state.Contains("item_4_key_u"))
        {
            AudioController.Play("inputclear");
            ItemUse("item_4_key");
            TextClose();
            StartCoroutine(UpOutDoorOpen());
        }
    }
}
