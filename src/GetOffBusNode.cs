/*
 * Drop-off stop that works once. The first time a Player-tagged root containing a BusRoadInfo
 * enters, it marks itself served, passes people to ArriveAt with false and no callback, and posts
 * OffBusUIShow.
 */
using UnityEngine;

// 下车站点: 巴士到站, 乘客下车走到各自的位置
public class GetOffBusNode : MonoBehaviour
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
        bus.ArriveAt(people, false, null);
        NotificationCenter.DefaultCenter.PostNotification(this, "OffBusUIShow");
    }
}
