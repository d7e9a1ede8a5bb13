/*
 * Once a second, stores the player car's position and angles, skipping samples where the car leans
 * too far.
 */
using UnityEngine;

// 每秒记下玩家车 (车身正立时) 的位置和角度, 复位时用
public class EasyTrafficSystem : MonoBehaviour
{
    public Vector3 oldCarPosition;
    public Vector3 oldCarAngle;

    void Start()
    {
        InvokeRepeating("RecordCar", 0, 1);
    }

    void RecordCar()
    {
        CarParkGameRule rule = CarParkGameRule.single;
        // An up.y above 0.7 means the car is tilted less than about 45.6° from upright.
        if (rule != null && rule.userCar != null && rule.userCar.transform.up.y > 0.7f)
        {
            oldCarPosition = rule.userCar.transform.position;
            oldCarAngle = rule.userCar.transform.eulerAngles;
        }
    }
}
