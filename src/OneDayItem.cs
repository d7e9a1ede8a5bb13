/*
 * Base class for a daily bonus day tile: the two UnityEvents hold what each reward grants, and
 * InvokeRewardEvent fires one or both. The display hooks are empty here, and GetNomalReward and
 * GetADsReward run their callback at once. Subclasses such as CoinItem add visuals and can delay
 * that callback.
 */
using UnityEngine;
using DG.Tweening;
using GameDataEditor;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System;

public class OneDayItem : MonoBehaviour
{
    /// <summary>
    /// 供继承
    /// </summary>
    //普通奖励显示
    [Header("一般奖励内容")]
    public UnityEvent todayReward;

    //广告奖励显示
    [Header("看广告额外奖励内容")]
    public UnityEvent watchADsReward;

    public virtual void Int()
    {
    }

    /// <summary>
    /// 获得普通奖励
    /// </summary>
    /// <param name="callBack"></param>
    public virtual void GetNomalReward(System.Action callBack = null)
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
    }

    /// <summary>
    /// 获得广告的额外奖励 
    /// </summary>
    /// <param name="callBack"></param>
    public virtual void GetADsReward(System.Action callBack = null)
    {
        if (callBack != null)
        {
            callBack();
            callBack = null;
        }
    }

    public virtual void SetGetNomalReward(bool isNomal = true)
    {
    }

    public virtual void SetWatchAds()
    {
    }

    public virtual void SetToHasGet()
    {
    }

    public virtual void SetTodayChoosed()
    {
    }

    public virtual void InvokeRewardEvent(bool nomalReward = true, bool watchAdsReward = false)
    {
        // Each flag gates its own event, so passing true for both grants both rewards in one call.
        if (nomalReward && todayReward != null)
        {
            todayReward.Invoke();
        }
        if (watchAdsReward && watchADsReward != null)
        {
            watchADsReward.Invoke();
        }
    }
}
