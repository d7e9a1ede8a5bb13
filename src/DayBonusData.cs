/*
 * When FreshData is run from the context menu, copies per-day settings from datDatas onto the
 * linked DailyBonusControl's CoinItem tiles: the icon, the normal and ad amounts, and the label.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class DayBonusData : MonoBehaviour
{
    [Serializable]
    public class dayData
    {
        public Sprite moneyicon;

        public int money;

        public int aDMoney;

        public string dayname = "DAY1";
    }

    public DailyBonusControl dailyBonusControl;

    public dayData[] datDatas;

    void Start()
    {
        if (dailyBonusControl == null)
            dailyBonusControl = FindObjectOfType<DailyBonusControl>();
    }

    [ContextMenu("FreshData")]
    public void FreshData()
    {
        for (int i = 0; i < dailyBonusControl.dayList.Count; i++)
        {
            // Each tile must be a CoinItem for this cast, and datDatas needs at least as many
            // entries as dayList, matched by index.
            var dayUnit = (CoinItem) dailyBonusControl.dayList[i];
            dayUnit.icon.sprite = datDatas[i].moneyicon;
            dayUnit.icon.SetNativeSize();
            dayUnit.nomalReward.text = "+" + datDatas[i].money;
            dayUnit.ADReward.text = "+" + datDatas[i].aDMoney;
            dayUnit.dayText.text = datDatas[i].dayname;
        }
    }
}
