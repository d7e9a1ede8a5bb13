/*
 * Combined stop that works once: on the player's first entry it starts the drop-off of offPeople,
 * and the callback given to ArriveAt then boards onPeople and posts OnBusUIShow.
 */
using UnityEngine;

// 上下车站点: 先下车, 下完再上车
public class GetOnAndOffBusNode : MonoBehaviour
{
    public Transform[] offPeople;
    public Transform[] onPeople;
    public bool served;

    void OnTriggerEnter(Collider other)
    {
        BusRoadInfo bus = other.transform.root.GetComponentInChildren<BusRoadInfo>();
        if (served || other.transform.root.tag != "Player" || bus == null)
        {
            return;
        }
        served = true;
        bus.ArriveAt(offPeople, false, () =>
        {
            bus.ArriveAt(onPeople, true, null);
            NotificationCenter.DefaultCenter.PostNotification(this, "OnBusUIShow");
        });
        // OffBusUIShow is posted immediately. OnBusUIShow waits until the first ArriveAt call
        // invokes its callback.
        NotificationCenter.DefaultCenter.PostNotification(this, "OffBusUIShow");
    }
}
