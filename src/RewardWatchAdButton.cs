/*
 * Button component that shows whether a reward ad is ready and routes clicks and ad completion to
 * callbacks that can be assigned. Update polls SDKManager each frame and calls SetAdState only
 * when readiness changes; SetAdState swaps the texts and the sprite and records the state it drew.
 * A click only fires the available or unavailable callbacks, so whoever assigns them must start
 * the ad. Completion arrives through the OnRewardAdCompleted override.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
/// <summary>
/// 選用
/// </summary>
public class RewardWatchAdButton : SDKComponent
{
    public bool adStateFlag;

    /// <summary>
    /// Last state drawn by SetAdState; Update compares against it, so the UI is rebuilt only when
    /// readiness changes.
    /// </summary>
    public bool preAdStateFalg = true;

    public Text adStateAvailableText;

    public Text adStateNoAvailableText;

    public Image adStateImage;

    public Sprite availableSprite;

    public Sprite noAvailableSprite;

    public bool showNoVailableAdDialog = true;

    public Action availableAction;

    public Action noAvailableAction;

    public Action finishWatchAdAction;

    public Action<RewardWatchAdButton> availableActionButton;

    public Action<RewardWatchAdButton> noAvailableActionButton;

    public Action<RewardWatchAdButton> finishWatchAdActionButton;

    void Awake()
    {
        SetAdState();
    }

    void Update()
    {
        adStateFlag = SDKManager.Instance().IsRewardAdReady();
        if (preAdStateFalg != adStateFlag)
        {
            SetAdState();
        }
    }

    /// <summary>
    /// 測試方法，開放給按鈕觸發
    /// </summary>
    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if (adStateNoAvailableText != null)
        {
            adStateNoAvailableText.gameObject.SetActive(!adStateFlag);
        }

        if (adStateAvailableText != null)
        {
            adStateAvailableText.gameObject.SetActive(adStateFlag);
        }

        if (adStateImage != null)
        {
            if (adStateFlag)
            {
                adStateImage.sprite = availableSprite;
            }
            else
            {
                adStateImage.sprite = noAvailableSprite;
            }
            // Resizes the image to the pixel size of the new sprite, because the two sprites may
            // differ in size.
            adStateImage.SetNativeSize();
        }
        preAdStateFalg = adStateFlag;
    }
    /// <summary>
    /// 按鈕觸發方法
    /// </summary>
    public void OnClickWatchVideo()
    { 
        // When an ad is ready, both available callbacks run and the method returns, so the no-ad
        // dialog is never shown.
        if (adStateFlag)
        {
            if (availableAction != null)
            {
                availableAction();
            }
            if (availableActionButton != null)
            {
                availableActionButton(this);
            }
            return;
        }
        if (noAvailableAction != null)
        {
            noAvailableAction();
        }
        if (noAvailableActionButton != null)
        {
            noAvailableActionButton(this);
        }
        if (showNoVailableAdDialog)
        {
            OnClickNoAvailableVideo();
        }

    }
    /// <summary>
    /// 顯示看廣告窗體
    /// </summary>
    public void OnClickNoAvailableVideo()
    {
        InfoWindowsCtrl.AddNoAd(gameObject, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);
    }

    /// <summary>
    /// SDKManager中隨機廣告觸發事件
    /// 將事件繼續轉發 
    /// </summary>
    public override void OnRewardAdCompleted()
    {
        // The callback without parameters runs before the one that receives this button.
        if (finishWatchAdAction != null)
        {
            finishWatchAdAction();
        }
        if (finishWatchAdActionButton != null)
        {
            finishWatchAdActionButton(this);
        }
    }
}
