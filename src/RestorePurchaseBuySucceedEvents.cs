/*
 * Handlers to wire to restored-purchase events: they re-grant an oil purchase, unlock a car in the
 * GDE data, or add cash to the user data.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using GameDataEditor;

/// <summary>
/// 恢复到buy func 方法中,完成后续的东西
/// </summary>
public class RestorePurchaseBuySucceedEvents : MonoBehaviour
{
    public void OnBuyOilSucceed()
    {
        PlayerPrefs.SetInt("isForEverOil", 1);


        PlayerPrefs.SetInt(OilAdder.GetSington().realMoneyBuy_Oil, 1);
        // Stores a time as seconds, built from day of year times 86400 plus the seconds elapsed
        // today, pushed 300 days ahead, and saved as a string.
        PlayerPrefs.SetString(OilAdder.GetSington().futureTime_24Hour_Oil,
            (DateTime.Now.DayOfYear * (60 * 60 * 24) + DateTime.Now.TimeOfDay.TotalSeconds + 3600 * 24 * 300).ToString());


        OilAdder.GetSington().WatchADsdPlayerLife(Main.Sington().GetUserData().MaxOil);
    }

    public void OnBuyCarSucceed(string _Key = "Truck1")
    {
        GDECarData tmpData;
        GDEDataManager.DataDictionary.TryGetCustom(_Key, out tmpData);
        if (tmpData != null) tmpData.isunlcok = true;
    }

    public void OnCashBuySucceed(int _cash)
    {
        Main.Sington().GetUserData().money += _cash;
    }
}
