/*
 * Brings one named child screen at a time into view by moving it onto this manager's x/y position,
 * and sends it back to its saved spot when hidden. up_data works as a history stack of screen
 * names: Show pushes, Change replaces the top, Back pops, and Close clears. now_up and prev_up
 * track its top two entries. InitUpscreen must run first; it creates the stack and collects
 * objects and positions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UI;

public class UpscreenManager : MonoBehaviour
{
    public GameObject blocker;
    public GameObject allblocker;
    public GameObject limiter;
    /// <summary>
    /// objects and positions are parallel lists filled together in UpscreenSet, so index i of
    /// positions is the home of objects[i].
    /// </summary>
    public List<GameObject> objects = new List<GameObject>();
    public List<Vector3> positions = new List<Vector3>();
    public List<string> up_data{get; private set;}
    public string now_up{get; private set;}
    public string prev_up{get; private set;}
    public bool isUp;

    public void InitUpscreen()
    {
        // ヒント画面の情報。現在のヒント画面（匿名で管理）
        now_up = String.Empty;
        // 直前のヒント画面（匿名で管理。戻るボタン用）
        prev_up = String.Empty;
        // ヒント画面の情報。ヒント画面が開いているか。戻る際に直前のヒント画面を見るため、リストで管理する
        up_data = new List<string>();
        UpscreenSet();
    }

    public void Show(string upscreen_name)
    {
        // An empty now_up means nothing is open. The first screen is pushed without touching
        // prev_up.
        if (now_up == string.Empty)
        {
            UpscreenEnable(upscreen_name);
            up_data.Add(upscreen_name);
            now_up = upscreen_name;
        }
        else
        {
            // Opening over another screen hides the current one and keeps it as prev_up for Back.
            UpscreenDisable(now_up);
            UpscreenEnable(upscreen_name);
            up_data.Add(upscreen_name);
            prev_up = now_up;
            now_up = upscreen_name;
        }
        isUp = true;
    }
    public void Change(string upscreen_name)
    {
        UpscreenDisable(now_up);
        UpscreenEnable(upscreen_name);
        // Change swaps the open screen without growing the history, so Back still returns to the
        // screen before it.
        up_data[up_data.Count - 1] = upscreen_name;
        now_up = upscreen_name;
    }
    public void Back()
    {
        UpscreenDisable(now_up);
        UpscreenEnable(prev_up);
        up_data.RemoveAt(up_data.Count - 1);
        now_up = prev_up;
        // With history [A, B, C], Back shows B and leaves [A, B], so prev becomes A. From [A, B],
        // it leaves [A] and prev becomes empty.
        if (up_data.Count > 1)
        {
            prev_up = up_data[up_data.Count - 2];
        }
        else
        {
            prev_up = String.Empty;
        }
    }
    public void Close()
    {
        UpscreenDisable(now_up);
        up_data.Clear();
        now_up = String.Empty;
        prev_up = String.Empty;
        isUp = false;
    }
    void UpscreenEnable(string screen_name)
    {
        // The screen keeps its own z and takes only this manager's x and y. Only the first object
        // whose name matches moves.
        float up_x = transform.position.x;
        float up_y = transform.position.y;

        for (int i = 0; i < objects.Count; i++)
        {
            if (screen_name == objects[i].transform.name)
            {
                float obj_z = objects[i].transform.position.z;
                objects[i].transform.position = new Vector3(up_x, up_y, obj_z);
                break;
            }
        }
    }
    void UpscreenDisable(string screen_name)
    {
        for (int i = 0; i < objects.Count; i++)
        {
            if (screen_name == objects[i].transform.name)
            {
                // Restores the position captured at collection time, matched by the same index as
                // objects.
                objects[i].transform.position = positions[i];
                break;
            }
        }
    }
    public void UpscreenSet()
    {
        List<Transform> children = transform.GetChildrenWithoutGrandchildren<Transform>();
        for (int i = 0; i < children.Count; i++)
        {
            if (children[i].name == "Common") // common用オブジェクト収集
            {
                // Children of "Common" are listed in their own right, flattened into the same
                // lists as direct children.
                List<Transform> commons = transform.Find("Common").GetChildrenWithoutGrandchildren<Transform>();
                for (int j = 0; j < commons.Count; j++)
                {
                    objects.Add(commons[j].gameObject);
                    positions.Add(commons[j].position);
                }
            }
            else
            {
                // The blocker and limiter children are never treated as screens.
                if (children[i].name == "Blocker")
                {
                    continue;
                }
                if (children[i].name == "All_Block")
                {
                    continue;
                }
                if (children[i].name == "Limiter")
                {
                    continue;
                }
                objects.Add(children[i].gameObject);
                positions.Add(children[i].position);
            }
        }
    }
}
