/*
 * Replaces views in a SmoothFollow with this object's FollowData entries of the same name. Names
 * with no match are skipped, and only the first match is replaced.
 */
using System.Collections.Generic;
using UnityEngine;

// 车上的视角数据, 替换相机里同名的视角
public class OverrideYiliCamera : MonoBehaviour
{
    public List<SmoothFollow.FollowData> followDatas = new List<SmoothFollow.FollowData>();

    public void OverrideTargetData(SmoothFollow follow)
    {
        foreach (SmoothFollow.FollowData data in followDatas)
        {
            int i = follow.followDatas.FindIndex(d => d.name == data.name);
            if (i >= 0)
            {
                // The same object is stored in both lists, so later edits to it also change the
                // camera's view.
                follow.followDatas[i] = data;
            }
        }
    }
}
