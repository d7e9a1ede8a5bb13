/*
 * Day tile for the daily bonus that adds visuals to OneDayItem: separate objects for the normal
 * reward, the ad reward and the collected state, a today marker, and a reward sound. A claim plays
 * a GetRewardAnim on the matching reward Text. Only after that animation's animTime does it run
 * the base method, which invokes the claim callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameDataEditor;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System;

public class CoinItem : OneDayItem
{
    //普通奖励显示
    [Header("一般奖励显示")]
    public GameObject nomalRewardShow;

    //广告奖励显示
    [Header("广告奖励显示")]
    public GameObject ADRewardShow;

    //已经领取显示
    [Header("已经领取显示")]
    public GameObject hasGotRewardShow;

    //得到奖励时播放的音效

    [Header("奖励时播放的音效")]
    public AudioClip sound;

    private AudioSource getRewardsAudio;

    public Text nomalReward;

    public Text ADReward;

    public Image icon;

    private GetRewardAnim nomalRewardAnim;

    private GetRewardAnim ADsRewardAnim;

    public Text dayText;

    public GameObject todayObj;

    private void Awake()
    {
        // Int runs from Awake to look up both animators, hide the ad, collected and today objects,
        // and create the non-looping AudioSource.
        Int();
    }

    public override void Int()
    {
        base.Int();

        nomalRewardAnim = nomalReward.GetComponent<GetRewardAnim>();

        ADsRewardAnim = ADReward.GetComponent<GetRewardAnim>();


        hasGotRewardShow.SetActive(false);
        ADRewardShow.SetActive(false);
        todayObj.SetActive(false);

        getRewardsAudio = gameObject.AddComponent<AudioSource>();
        getRewardsAudio.clip = sound;
        getRewardsAudio.loop = false;
        getRewardsAudio.playOnAwake = false;
    }

    /// <summary>
    /// 获得当天的普通奖励
    /// </summary>
    /// <param name="callBack"></param>
    public override void GetNomalReward(System.Action callBack = null)
    {
       
        SetTodayChoosed();
        // SetGetNomalReward is overridden as empty on this tile, so this call changes nothing
        // here.
        SetGetNomalReward(false);
        //特效动画和 已领取显示隐藏
        var animTime = nomalRewardAnim.animTime;
        nomalRewardAnim.PlayAnim();
        // The base call, and with it the callback that records the claim, waits until the fly-out
        // animation has had animTime seconds.
        DOVirtual.DelayedCall(animTime,()=>base.GetNomalReward(callBack));
    }

    /// <summary>
    /// 获得当天的广告奖励
    /// </summary>
    /// <param name="callBack"></param>
    public override void GetADsReward(System.Action callBack = null)
    {
        //特效动画和 已领取显示隐藏
        var animTime = ADsRewardAnim.animTime;
        ADsRewardAnim.PlayAnim();
        // Uses the same delay as the normal claim, but this path does not set the today marker.
        DOVirtual.DelayedCall(animTime, () => base.GetADsReward(callBack));
    }

    public override void SetGetNomalReward(bool isNomal = true)
    {
       
    }

    public override void SetWatchAds()
    {
        base.SetWatchAds();
        ADRewardShow.SetActive(true);
    }

    public override void SetToHasGet()
    {
        base.SetToHasGet();
        hasGotRewardShow.SetActive(true);
        ADRewardShow.SetActive(false);
    }

    public override void SetTodayChoosed()
    {
        base.SetTodayChoosed();
        // Replaces whatever day label the tile showed with fixed text.
        dayText.text = "Today";
        todayObj.SetActive(true);
    }

    public override void InvokeRewardEvent(bool nomalReward = true, bool watchAdsReward = false)
    {
        base.InvokeRewardEvent(nomalReward, watchAdsReward);
        // The sound plays after the base has fired the tile's reward UnityEvents.
        PlaySound();
    }

    public void PlaySound()
    {
        getRewardsAudio.Play();
    }
}
