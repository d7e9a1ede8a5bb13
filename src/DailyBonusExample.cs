/*
 * Test helper: OnOpen spawns the DailyBonusCanvas prefab from Resources, and OneDayLater backdates
 * the stored day and clears the normal claim flag.
 */
using System;
using UnityEngine;

public class DailyBonusExample : MonoBehaviour
{
    public int d;

    public void OnOpen()
    {
        Instantiate(Resources.Load("DailyBonusCanvas") as GameObject);
    }

    public void OneDayLater()
    {
        DateTime nowTime = DateTime.Now;
        DateTime oldTime = nowTime.AddDays(-d++);
        PlayerPrefs.SetInt("HasGotReward", 0);

        PlayerPrefs.SetInt("NowDay", oldTime.DayOfYear);
        Debug.Log("OneDayLater");
    }
}
