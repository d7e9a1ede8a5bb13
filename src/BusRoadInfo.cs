/*
 * Walks a stop's passengers onto or off the bus when a bus button is pressed. ArriveAt stores the
 * people, the direction and a callback. Walk tweens them over walkTime on unscaled time. SkipWalk
 * runs from Walk's timer or when called directly; it snaps them to their end spots and hands
 * control to the callback or to StartBusUIShow.
 */
using System;
using DG.Tweening;
using UnityEngine;

// 巴士上: 到站后乘客上下车 (时间停止时也走, 用不受缩放的时间)
public class BusRoadInfo : MonoBehaviour
{
    public int totalMissionPeopleCount;
    public float walkTime = 3;

    Transform[] people;
    Vector3[] spots;
    bool getOn, walking;
    Action afterWalk;
    int walkCount;

    void Start()
    {
        if (CarParkGameRule.single == null)
        {
            return;
        }
        CarParkUICtrl ui = CarParkGameRule.single.uiCtrl;
        ui.onBusButton.onClick.AddListener(Walk);
        ui.offBusButton.onClick.AddListener(Walk);
    }

    // 车站告诉巴士: 到站了, 这些人上车(或下车); after 在走完后代替发车
    public void ArriveAt(Transform[] stopPeople, bool on, Action after)
    {
        people = stopPeople;
        getOn = on;
        afterWalk = after;
    }

    void Walk()
    {
        if (people == null || walking)
        {
            return;
        }
        walking = true;
        CarParkGameRule.single.ToggleSkipButton(true);
        CarParkGameRule.single.ChangeGetOnBusCamera();
        // Boarders head to the bus position; leavers are first placed at the bus and then walk
        // back to where they stood.
        spots = new Vector3[people.Length];
        for (int i = 0; i < people.Length; i++)
        {
            spots[i] = getOn ? transform.position : people[i].position;
            if (!getOn)
            {
                people[i].position = transform.position;
            }
            people[i].gameObject.SetActive(true);
            people[i].DOMove(spots[i], walkTime).SetUpdate(true).SetId(this);
        }
        if (getOn)
        {
            totalMissionPeopleCount += people.Length;
        }
        // walkCount tags each walk, so a timer left from an earlier walk finds a newer count and
        // does nothing.
        int n = ++walkCount;
        DOVirtual.DelayedCall(walkTime, () =>
        {
            if (n == walkCount)
                SkipWalk();
        });
    }

    public void SkipWalk()
    {
        if (!walking)
        {
            return;
        }
        walking = false;
        DOTween.Kill(this);
        for (int i = 0; i < people.Length; i++)
        {
            people[i].position = spots[i];
            people[i].gameObject.SetActive(!getOn);
        }
        people = null;
        CarParkGameRule rule = CarParkGameRule.single;
        rule.ToggleSkipButton(false);
        rule.TogglOnBusButton(false);
        rule.TogglOffBusButton(false);
        rule.ResetCamera();
        // afterWalk is cleared before the call, so a callback that calls ArriveAt again keeps its
        // new callback.
        Action after = afterWalk;
        afterWalk = null;
        if (after != null)
            after();
        else
            rule.StartBusUIShow();
    }
}
