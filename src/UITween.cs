/*
 * Scale tweens for UI objects grouped by tweenName. Each instance joins a static list in Awake and
 * leaves it in OnDestroy, and the static methods act on every instance with a given name. Each
 * tween uses its component as its id, so starting a new tween or snapping to a state first kills
 * the running one. Tweens ignore time scale, so menus still animate while the game is paused.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

/// <summary>
/// 按名字显示/隐藏的缩放动画: 隐藏为缩放 0, 显示为初始缩放
/// </summary>
public class UITween : MonoBehaviour
{
    static List<UITween> tweens = new List<UITween>();

    public string tweenName;

    public float duration = 0.3f;

    // 显示动画结束时调用
    public UnityEvent onShowEnd = new UnityEvent();

    // 显示时的缩放, 不设置时取初始缩放
    public Vector3 showScale;

    void Awake()
    {
        // A zero showScale counts as unset, and Awake then uses the starting scale. An object that
        // starts at scale 0 would therefore "show" at 0.
        if (showScale == Vector3.zero)
        {
            showScale = transform.localScale;
        }
        tweens.Add(this);
    }

    void OnDestroy()
    {
        tweens.Remove(this);
    }

    // 暂停时 (timeScale 0) 也要播放
    public void Show()
    {
        DOTween.Kill(this);
        // onShowEnd fires only if the show tween completes. A Kill from another call before then
        // means it never fires.
        transform.DOScale(showScale, duration).SetUpdate(true).SetId(this).OnComplete(onShowEnd.Invoke);
    }

    public void Hide()
    {
        DOTween.Kill(this);
        transform.DOScale(Vector3.zero, duration).SetUpdate(true).SetId(this);
    }

    // 准备显示: 回到隐藏的起点
    public void SetShow()
    {
        // Snaps to scale 0 so that a following Show animates up from nothing.
        SetHide();
    }

    public void SetHide()
    {
        DOTween.Kill(this);
        transform.localScale = Vector3.zero;
    }

    public void ShowAllThisName()
    {
        ShowTween(tweenName);
    }

    public void HideAllThisName()
    {
        HideTween(tweenName);
    }

    static List<UITween> Find(string name)
    {
        // The null check skips entries whose objects are destroyed but still in the list.
        return tweens.FindAll(t => t != null && t.tweenName == name);
    }

    public static void ShowTween(string name)
    {
        Find(name).ForEach(t => t.Show());
    }

    public static void HideTween(string name)
    {
        Find(name).ForEach(t => t.Hide());
    }

    public static void SetTweenTarget(string name)
    {
        Find(name).ForEach(t =>
        {
            DOTween.Kill(t);
            // Snaps straight to the shown scale, with no animation and no onShowEnd call.
            t.transform.localScale = t.showScale;
        });
    }

    public static void SetTweenHide(string name)
    {
        Find(name).ForEach(t => t.SetHide());
    }

    public static void SetTweenShow(string name)
    {
        Find(name).ForEach(t => t.SetShow());
    }
}
