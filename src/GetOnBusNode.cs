/*
 * Pickup stop that works once. On the first entry by a Player-tagged root holding a BusRoadInfo,
 * it sets served, passes people to ArriveAt with true, and posts OnBusUIShow.
 */
using UnityEngine;

// 上车站点: 巴士到站, 等车的人上车
public class GetOnBusNode : MonoBehaviour
{
    public Transform[] people;
    public bool served;

    void OnTriggerEnter(Collider other)
    {
        BusRoadInfo bus = other.transform.root.GetComponentInChildren<BusRoadInfo>();
        if (served || other.transform.root.tag != "Player" || bus == null)
        {
            return;
        }
        served = true;
        bus.ArriveAt(people, true, null);
        NotificationCenter.DefaultCenter.PostNotification(this, "OnBusUIShow");
    }
}
