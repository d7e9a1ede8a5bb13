/*
 * Each LateUpdate places the camera behind and above target using the active FollowData, adds
 * optional shake, and looks at the target. Views are picked by name from followDatas. The faded
 * variant blends from the camera's earlier position to the new view over fadeTime seconds of
 * unscaled time.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Random = UnityEngine.Random;

// 相机跟随: 按名字切换的视角数据
public class SmoothFollow : MonoBehaviour
{
    [Serializable]
    public class FollowData
    {
        public string name;
        public Vector3 angleOffset;
        public bool useShake;
        public float distance = 10;
        public float height = 5;
    }

    public Transform target;
    public List<FollowData> followDatas = new List<FollowData>();
    public FollowData nowFollowData = new FollowData();

    Vector3 fadeFrom;
    float fadeTime, fadeLeft;

    public void ChangeCameraByName(string name)
    {
        // An unknown name leaves the current view unchanged.
        FollowData data = followDatas.Find(d => d.name == name);
        if (data != null)
        {
            nowFollowData = data;
        }
    }

    // 带过渡: 从当前位置平滑移到新视角 (不受时间缩放影响)
    public void ChangeCameraByNameWithFade(string name, float fadeTime, float delay)
    {
        TweenCallback change = () =>
        {
            // The start position and timer are captured when the switch happens, so a delayed
            // switch blends from where the camera is at that moment, not where it was when the
            // switch was requested.
            fadeFrom = transform.position;
            this.fadeTime = fadeLeft = fadeTime;
            ChangeCameraByName(name);
        };
        if (delay > 0)
            DOVirtual.DelayedCall(delay, change);
        else
            change();
    }

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        FollowData d = nowFollowData;
        Quaternion rot = target.rotation * Quaternion.Euler(d.angleOffset);
        // The camera sits height units up in world space and distance units back along the rotated
        // forward. For example, distance 10, height 5 and no angle offset on an unrotated target
        // give target + (0, 5, -10).
        Vector3 pos = target.position + Vector3.up * d.height - rot * Vector3.forward * d.distance;
        if (d.useShake)
        {
            // Adds random jitter of 0.05 units every frame.
            pos += Random.onUnitSphere * 0.05f;
        }
        if (fadeLeft > 0)
        {
            fadeLeft -= Time.unscaledDeltaTime;
            // The blend weight starts at 1 (fully at fadeFrom) and falls toward 0. With fadeTime
            // 1, after 0.25 s the camera is 0.75 of the way toward fadeFrom. Lerp clamps the
            // weight, so a negative weight on the last frame lands exactly on the new view.
            pos = Vector3.Lerp(pos, fadeFrom, fadeLeft / fadeTime);
        }
        transform.position = pos;
        transform.LookAt(target);
    }
}
