/*
 * Runs a daily login reward streak over the list of day tiles and keeps its state in PlayerPrefs
 * under the key names held in NowDay, DayNumber, HasGotReward and HasGotADsReward. Start first
 * calls CheckIsNewDay. On the first launch of a calendar day, that method clears both claimed
 * flags and advances, keeps or resets the day index. Start then wires the ad and normal buttons
 * and calls FreshDayState to paint the tiles and show or hide the buttons. A claim goes through
 * GetRewards, which lets the tile animate. In the tile's callback it stores the claimed flag,
 * refreshes the view, and notifies listeners through NotificationCenter and the static OnGetReward
 * event.
 */
using UnityEngine;
using GameDataEditor;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

//逻辑:
// 上次登陆时间是zuotian. 根据上次所在天数+1.
// 上次登陆时间不是zuotian.根据PlayerPref.决定所在天数. 
public class DailyBonusControl : MonoBehaviour
{
    /// <summary>
    /// On a consecutive day after the last tile, restart goes back to tile 0 while continueLastDay
    /// stays on the last tile; a missed day sends both to 0.
    /// </summary>
    public enum loopType
    {
        continueLastDay,
        restart
    }

    public loopType dayLoop = loopType.restart;

    /// <summary>
    /// 条目中移除广告钮,则显示  一般按钮.
    /// </summary>
    public List<OneDayItem> dayList;

    /// <summary>
    /// 条目中移除广告钮,去掉视频按钮,添加一般按钮 
    /// </summary>
    public RewardWatchAdButton watchAdToGetMoreReward = null;

    /// <summary>
    /// 普通领取按钮
    /// </summary>
    public Button getRewardButton = null;

    /// <summary>
    /// Signature of the static claim notification below; it takes no arguments.
    /// </summary>
    public delegate void GetReward();

    /// <summary>
    /// Static, so subscribers hear claims from any instance; it is raised after the claimed flag is
    /// stored and the view refreshed.
    /// </summary>
    public static event GetReward OnGetReward;

    /// <summary>
    /// 现在的日期
    /// </summary>
    [HideInInspector]
    public string NowDay = "NowDay";

    /// <summary>
    /// 上次启动 存储的索引
    /// </summary>
    [HideInInspector]
    public string DayNumber = "DayNumber";

    /// <summary>
    /// 有没领取过  一般奖励 0没有领,1已领
    /// </summary>
    [HideInInspector]
    public string HasGotReward = "HasGotReward";

    /// <summary>
    /// 有没领取过  看广告奖励 0没有领,1已领
    /// </summary>
    [HideInInspector]
    public string HasGotADsReward = "HasGotADsReward";

    // Use this for initialization
    void Start()
    {
        // Must run before FreshDayState, which indexes dayList with the DayNumber stored here; on
        // a first launch DayNumber is still -1 until this moves it to 0.
        CheckIsNewDay();

        watchAdToGetMoreReward.finishWatchAdAction = FinishWatchAd;
        watchAdToGetMoreReward.availableActionButton = OnClickWatchVideo;

        getRewardButton.onClick.AddListener(OnClickGetRewards);

        FreshDayState();
    }


    public void CheckIsNewDay()
    {
        // Stored value is the day of the year (1 to 366) of the last recorded launch or claim; 0
        // when nothing is saved, which matches no real day and so counts as a new day.
        var _oldTime = PlayerPrefs.GetInt(NowDay, 0);
        int _day;
        //如果保存的天数不是今天
        DateTime nowTime = DateTime.Now;
        if (nowTime.DayOfYear != _oldTime)
        {
            PlayerPrefs.SetInt(HasGotReward, 0);
            PlayerPrefs.SetInt(HasGotADsReward, 0);

            //根据上次登陆天数加一天
            _day = PlayerPrefs.GetInt(DayNumber, -1);

            //是新的一天 ,7天循环 如果是7且设置到第一天.第一天则设置为0
            if (_day == dayList.Count - 1)
            {
                // With 7 tiles and a stored index of 6, restart sets -1, and the check below turns
                // that into 0.
                if (dayLoop == loopType.restart)
                {
                    _day = -1;
                    PlayerPrefs.SetInt(DayNumber, _day);
                }
                if (dayLoop == loopType.continueLastDay)
                {
                    // Set to one before the last tile so the consecutive-day branch below
                    // increments it back to the last tile; a missed day still drops it to 0.
                    _day = dayList.Count - 2;
                    PlayerPrefs.SetInt(DayNumber, _day);
                }
            }

            // -1 is both the unset default and the restart marker; either way the streak starts on
            // tile 0.
            if (_day == -1) //第一天
            {
                _day = 0;
                PlayerPrefs.SetInt(DayNumber, _day);
            }
            else //不是第一天 
            {
                // Consecutive-day test: yesterday's day of year must equal the stored one. For
                // example, stored 41 and today 42 moves index 3 to 4, and any gap resets to 0.
                if (System.DateTime.Now.Date.AddDays(-1).DayOfYear == _oldTime) //是第二天
                {
                    _day++;
                    PlayerPrefs.SetInt(DayNumber, _day);
                }
                else
                {
                    _day = 0;
                    PlayerPrefs.SetInt(DayNumber, _day);
                }
            }

            //记下这次登陆的日期, 同一天再次打开不再加一天
            PlayerPrefs.SetInt(NowDay, nowTime.DayOfYear);
        }
    }

    public void FreshDayState()
    {
        // Today's tile index, as stored by CheckIsNewDay.
        var _index = PlayerPrefs.GetInt(DayNumber, -1);
        Debug.Log("FreshDayState : " + Time.time);
        // Three display states follow. With nothing claimed, earlier tiles show as collected and
        // both buttons show. With only the normal reward claimed, earlier tiles show as collected,
        // today offers the ad, and only the ad button shows. With both claimed, tiles up to and
        // including today show as collected and both buttons are hidden.
        if (!HasGot_NomalReward())
        {
            for (int i = 0; i < dayList.Count; i++)
            {
                if (i < _index) //设置以前的显示都是已经领取的了
                {
                    dayList[i].SetToHasGet();
                }
            }

            //设置今天
            //未领取
            dayList[_index].SetTodayChoosed();

            // Buttons are shown and hidden by scaling them to one or zero, not by deactivating
            // them.
            watchAdToGetMoreReward.transform.localScale = Vector3.one;
            getRewardButton.gameObject.transform.localScale = Vector3.one;
        }
        else //领取
        {
            dayList[_index].SetGetNomalReward(false);
            if (HasGot_ADsReward()) //领取广告
            {
                for (int i = 0; i < dayList.Count; i++)
                {
                    if (i <= _index) //设置以前的显示都是已经领取的了
                    {
                        dayList[i].SetToHasGet();
                    }
                }

                //设置今天

                dayList[_index].SetTodayChoosed();


                watchAdToGetMoreReward.transform.localScale = Vector3.zero;
                getRewardButton.gameObject.transform.localScale = Vector3.zero;
            }

            if (!HasGot_ADsReward())
            {
                for (int i = 0; i < dayList.Count; i++)
                {
                    if (i < _index) //设置以前的显示都是已经领取的了
                    {
                        dayList[i].SetToHasGet();
                    }
                }

                //设置今天
                //未领取

                dayList[_index].SetTodayChoosed();
                // Only in this state does today's tile show its ad offer.
                dayList[_index].SetWatchAds();

                watchAdToGetMoreReward.transform.localScale = Vector3.one;
                getRewardButton.gameObject.transform.localScale = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// The stored flag is only set after the tile's animation, so disabling the Button component is
    /// what blocks repeat clicks in the meantime.
    /// </summary>
    public void OnClickGetRewards()
    {
        if (!HasGot_NomalReward())
        {
            GetRewards();
            getRewardButton.enabled = false;
        }
    }



    /// <summary>
    /// 延迟领取,用于每日奖励提示窗口的 呼出广告.
    /// </summary>
    public void OnClickGetRewards_Delay(float delayTime)
    {
        if (!HasGot_NomalReward())
        {
            // The claimed flag is checked when scheduling; DelayOnClickGetRewards calls GetRewards
            // without checking again.
            Invoke("DelayOnClickGetRewards",delayTime);
        }
    }
    private void DelayOnClickGetRewards()
    {
        GetRewards();
    }






    /// <summary>
    /// Daily奖励领取处理 .
    /// </summary>
    /// <param name="nomalReward"></param>
    /// <param name="watchAdsReward"></param>
    public void GetRewards(bool nomalReward = true, bool watchAdsReward = false)
    {
        // Read at call time and captured by the callbacks, so the tile that animates is the one
        // whose claim is recorded.
        var _dayNumber = PlayerPrefs.GetInt(DayNumber, -1);


        if (nomalReward)
        {
            // CoinItem runs this callback after its animation delay, and base OneDayItem runs it
            // at once; the flag is saved only inside it.
            dayList[_dayNumber].GetNomalReward(() =>
            {
                dayList[_dayNumber].InvokeRewardEvent(nomalReward, false);
                PlayerPrefs.SetInt(HasGotReward, 1);
                // Re-storing today's day of year keeps CheckIsNewDay from treating a same-day
                // relaunch as new.
                PlayerPrefs.SetInt(NowDay, DateTime.Now.DayOfYear);
                FreshDayState();
                NotificationCenter.DefaultCenter.PostNotification(this, "FreshCheckState");
                OnGetReward?.Invoke();
            });
        }
        else
        {
            dayList[_dayNumber].GetADsReward(() =>
            {
                dayList[_dayNumber].InvokeRewardEvent(false, watchAdsReward);
                PlayerPrefs.SetInt(HasGotADsReward, 1);
                PlayerPrefs.SetInt(NowDay, DateTime.Now.DayOfYear);
                FreshDayState();
                NotificationCenter.DefaultCenter.PostNotification(this, "FreshCheckState");
                OnGetReward?.Invoke();
            });
        }

        // Posted immediately, before the tile's delayed callback has stored the claim.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreshRedPointSymbol");
    }

    /// <summary>
    /// Static form that reads the literal key names, for callers without an instance; it agrees
    /// with HasGot_NomalReward only while the instance key fields keep their default strings.
    /// </summary>
    public static bool HasGotNomalReward()
    {
        if (PlayerPrefs.GetInt("HasGotReward") == 0)
        {
            return false;
        }

        return true;
    }

    public static bool HasGotAdsReward()
    {
        if (PlayerPrefs.GetInt("HasGotADsReward") == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Stores today's day of year under its own key, so it returns true on the first call of a day
    /// and false on later calls that day.
    /// </summary>
    public static bool TodayIsFirstEnterGame()
    {
        var _oldTime = PlayerPrefs.GetInt("IsFirstEnter_TodayData", 0);
        //如果保存的天数不是今天
        DateTime nowTime = DateTime.Now;
        if (nowTime.DayOfYear != _oldTime)
        {
            PlayerPrefs.SetInt("IsFirstEnter_TodayData", System.DateTime.Now.DayOfYear);
            return true;
        }
        else
        {
            return false;
        }
    }


    public bool HasGot_NomalReward()
    {
        if (PlayerPrefs.GetInt(HasGotReward) == 0)
        {
            return false;
        }

        return true;
    }

    public bool HasGot_ADsReward()
    {
        if (PlayerPrefs.GetInt(HasGotADsReward) == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Handed to the ad button as its action in Start; the button itself is passed to the SDK, and
    /// FinishWatchAd is wired as the completion action.
    /// </summary>
    private void OnClickWatchVideo(RewardWatchAdButton target)
    {
        SDKManager.Instance().WatchRewardAd(target);
    }

    public void FinishWatchAd()
    {
        // Claims only the ad reward: nomalReward false routes to GetADsReward and fires only
        // watchADsReward.
        GetRewards(false, true);
        watchAdToGetMoreReward.enabled = false;
    }

    /// <summary>
    /// 查找列表中的内容
    /// </summary>
    [ContextMenu("查找days")]
    public void SearchDays()
    {
        // Editor context-menu helper that rebuilds dayList from child OneDayItem components in
        // hierarchy order, which becomes the day order.
        dayList.Clear();
        var _dayList = GetComponentsInChildren<OneDayItem>();
        for (int i = 0; i < _dayList.Length; i++)
        {
            dayList.Add(_dayList[i]);
        }
    }
}
