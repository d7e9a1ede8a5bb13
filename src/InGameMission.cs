/*
 * Tracks three mission-completed flags for the current level, shows one star image per flag, and
 * finds the nearest target to guide toward. InitData copies the flags from level data and redraws
 * the stars. OpenStar and CloseStar change only the flags, so FreashStars must be called
 * afterwards for the display to match.
 */
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

// 关卡内任务: 星星和目标点
public class InGameMission : MonoBehaviour
{
    public float firstCameraKeepTime;
    public Image[] stars;
    /// <summary>
    /// This array has exactly three entries. stars must not be longer than three, and OpenStar and
    /// CloseStar accept indices 0 to 2.
    /// </summary>
    bool[] completed = new bool[3];

    public void InitData(GDELevelDataData data)
    {
        if (data == null)
        {
            // Without level data, the flags keep their initial false values and the stars are not
            // redrawn.
            return;
        }
        completed = new[] { data.mission1Completed, data.mission2Completed, data.mission3Completed };
        FreashStars();
    }

    // 最近的任务点; lookOther 时找还没停靠的车站
    public Transform GetNearestTarget(Transform from, bool lookOther)
    {
        List<Component> targets = new List<Component>();
        CarParkGameRule rule = CarParkGameRule.single;
        if (lookOther)
        {
            // Candidates are stations from all three of the rule's lists that have not been served
            // yet.
            targets.AddRange(rule.getOnMissionList.FindAll(n => !n.served));
            targets.AddRange(rule.getOffMissionList.FindAll(n => !n.served));
            targets.AddRange(rule.getOnAndOffMissionList.FindAll(n => !n.served));
        }
        else
        {
            // Otherwise the candidates are all active objects tagged MissionPoint.
            foreach (GameObject point in GameObject.FindGameObjectsWithTag("MissionPoint"))
            {
                targets.Add(point.transform);
            }
        }
        // A linear scan keeps the smallest distance. It returns null when there are no candidates,
        // for example once every station has been served.
        Transform nearest = null;
        float best = float.MaxValue;
        foreach (Component c in targets)
        {
            float d = Vector3.Distance(c.transform.position, from.position);
            if (d < best)
            {
                best = d;
                nearest = c.transform;
            }
        }
        return nearest;
    }

    public void OpenStar(int index)
    {
        completed[index] = true;
    }

    public void CloseStar(int index)
    {
        completed[index] = false;
    }

    public void FreashStars()
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].gameObject.SetActive(completed[i]);
        }
    }

    public string SucceedInfo(int index)
    {
        // index is zero-based, so index 0 reads as "Mission 1".
        return "Mission " + (index + 1) + " Completed!";
    }

    public string FailInfo(int index)
    {
        return "Mission " + (index + 1) + " Failed!";
    }
}
