/*
 * Keeps the free-mode checkpoint count, which each TriggerCheckPoint notification raises. It also
 * picks spawn points through a PlayerPrefs index that SaveCarSpwanPointIndex writes and
 * GetTargetSpawnPoint reads.
 */
using UnityEngine;

// 自由模式: 检查点计数和出生点
public class FreeModeCheckPointManager : MonoBehaviour
{
    public static FreeModeCheckPointManager single;
    public Transform[] spawnPoints;
    public int triggerInCount;

    void Awake()
    {
        single = this;
        NotificationCenter.DefaultCenter.AddObserver(this, "TriggerCheckPoint");
    }

    void TriggerCheckPoint()
    {
        triggerInCount++;
    }

    public Transform GetTargetSpawnPoint()
    {
        int index = PlayerPrefs.GetInt("FreeModeSpawnPoint", 0);
        // A saved index at or past the array length falls back to 0, so 5 with three points gives
        // the first.
        return spawnPoints[index < spawnPoints.Length ? index : 0];
    }

    // 存下离玩家车最近的出生点 (没有管理器或车时不做)
    public static void SaveCarSpwanPointIndex()
    {
        CarParkGameRule rule = CarParkGameRule.single;
        if (single == null || rule == null || rule.userCar == null)
        {
            return;
        }
        Vector3 car = rule.userCar.transform.position;
        int nearest = 0;
        for (int i = 1; i < single.spawnPoints.Length; i++)
        {
            // The strict < keeps the lower index when two spawn points are equally close.
            if (Vector3.Distance(single.spawnPoints[i].position, car) < Vector3.Distance(single.spawnPoints[nearest].position, car))
            {
                nearest = i;
            }
        }
        PlayerPrefs.SetInt("FreeModeSpawnPoint", nearest);
    }
}
