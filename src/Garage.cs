/*
 * Runs the garage screen. It steps through the car names in cars, shows the selected car's text,
 * equips that car in user data if it is unlocked, and previews or confirms a paint from that car's
 * paint list. Awake publishes the instance in single and calls Main.Sington() so that game data is
 * loaded before any GDECarData lookup. PaintScroller reads single.paintItemControl.nowPage to
 * highlight the matching paint button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

/// <summary>
/// 车库: 选车, 选喷漆, 开始游戏
/// </summary>
public class Garage : MonoBehaviour
{
    public static Garage single;

    // 喷漆按钮, 当前页的那个为激活状态
    [Serializable]
    public class PaintScroller
    {
        public List<ClickChangeSprite> items = new List<ClickChangeSprite>();

        /// <summary>
        /// Only the item whose index equals the paint control's current page is turned on; all
        /// others are turned off. This depends on single having been set in Awake.
        /// </summary>
        public void RefreshActive()
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].ChangeState(i == single.paintItemControl.nowPage);
            }
        }
    }

    public SelectType1 CarControl;
    public SelectType1 paintItemControl;
    public PaintScroller paintScroller = new PaintScroller();

    /// <summary>
    /// Index into cars. NowCarData uses it without a range check.
    /// </summary>
    public int nowCar;
    // 数据里的车
    public string[] cars = { "Truck1" };
    public Text carInfo;

    public GameObject carTip2;
    public GameObject carTip3;
    public GameObject paintTip2;
    public GameObject paintTip3;
    public GameObject paintTip4;

    void Awake()
    {
        single = this;
        // 确保数据已加载
        Main.Sington();
    }

    GDECarData NowCarData()
    {
        GDECarData data;
        // Callers use the result without a null check, so every name in cars needs an entry in the
        // data dictionary.
        GDEDataManager.DataDictionary.TryGetCustom(cars[nowCar], out data);
        return data;
    }

    // 显示选中的车, 已解锁就换上
    public void FreashPage()
    {
        GDECarData data = NowCarData();
        carInfo.text = data.toshow;
        if (data.isunlcok)
        {
            // Only unlocked cars are written to user data. The nowcar setter persists the name
            // only when it changes.
            Main.Sington().GetUserData().nowcar = cars[nowCar];
        }
    }

    // 试用第 index 种喷漆
    public void PaintDragEnd(int index)
    {
        GDECarData data = NowCarData();
        // This only sets the preview paint. PaintClick must run afterwards to make it the car's
        // current paint.
        data.temppaint = data.paint_list[index];
    }

    // 确定喷漆
    public void PaintClick()
    {
        GDECarData data = NowCarData();
        data.nowpaint = data.temppaint;
    }

    public void Play()
    {
        Loading.LoadScene("1");
    }

    public void ShowGarege_CarTip2()
    {
        carTip2.SetActive(true);
    }

    public void ShowGarege_CarTip3()
    {
        carTip3.SetActive(true);
    }

    public void ShowGarege_PaintTip2()
    {
        paintTip2.SetActive(true);
    }

    public void ShowGarege_PaintTip3()
    {
        paintTip3.SetActive(true);
    }

    public void ShowGarege_PaintTip4()
    {
        paintTip4.SetActive(true);
    }
}
