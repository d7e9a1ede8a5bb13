/*
 * Thins out or adds control points on the splines in results. CullSegment removes interior points
 * that barely change direction and sit close to their predecessor. AddSegment inserts points into
 * gaps of at least 1.5 times maxDistance. Both refresh the spline first and then walk its point
 * list while editing it.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

public class CurvySplineSegmentManager : MonoBehaviour {
    public float maxDistance;
    public float maxAngleOffset = 1;
    public float minDistance = 10;

    public List<CurvySpline> results = new List<CurvySpline>();

    public void Reset()
    {
        results.Clear();
        results.AddRange(gameObject.GetComponentsInChildren<CurvySpline>());
    }

    [ContextMenu("DecreaseSegmentCount")]
    //缩小分段
    public void DecreaseSegmentCount() {
        for (int i = 0; i < results.Count; ++ i ) {
            CurvySpline targetCurvySpline = results[i];

            if(targetCurvySpline != null) {
                //对曲线进行精简
                CullSegment( ref targetCurvySpline );
            }
        }
    }

    //精简曲线段
    public void CullSegment(ref CurvySpline targetCurvySpline) {
        float angleOffsetValue = 0;
        float distanceOffsetValue = 0;

        targetCurvySpline.RefreshImmediately(true,true,false);

        // The first and last points are never removed. With minDistance 10, collinear points at 0,
        // 3, 6 and 20 lose 3 and then 6; each deletion steps i back, so the point that moved into
        // slot i is checked too.
        for(int i = 1 ; i < targetCurvySpline.ControlPointCount - 1; ++ i) {
            // The angle in degrees between the incoming and outgoing directions; 0 means the point
            // lies on a straight line.
            angleOffsetValue = Vector3.Angle(targetCurvySpline.ControlPoints[i + 1].Position - targetCurvySpline.ControlPoints[i].Position,targetCurvySpline.ControlPoints[i].Position - targetCurvySpline.ControlPoints[ i - 1].Position);
            if(angleOffsetValue <= maxAngleOffset) { //如果角度差异比较小
                distanceOffsetValue = Vector3.Distance(targetCurvySpline.ControlPoints[i].Position,targetCurvySpline.ControlPoints[i - 1].Position);

                if(distanceOffsetValue < minDistance) {
                    targetCurvySpline.Delete(targetCurvySpline.ControlPoints[i]);
                    i--;
                }
                else if(i == targetCurvySpline.ControlPointCount - 2) { //如果是倒数第二个节点，那么开始检查最后一个节点
                    distanceOffsetValue = Vector3.Distance(targetCurvySpline.ControlPoints[i + 1].Position,targetCurvySpline.ControlPoints[i].Position);
                    if(distanceOffsetValue < minDistance) {
                        targetCurvySpline.Delete(targetCurvySpline.ControlPoints[i]);
                        i--;
                    }
                }
            }
        }
    }

    [ContextMenu("IncreaseSegmentCount")]
    //增加分段
    public void IncreaseSegmentCount() {
        for (int i = 0; i < results.Count; ++i) {
            CurvySpline targetCurvySpline = results[i];

            if (targetCurvySpline != null) {
                //对曲线增加分段
                AddSegment(ref targetCurvySpline);
            }
        }
    }

    //增加线条段
    public void AddSegment(ref CurvySpline targetCurvySpline) {
        float distanceOffsetValue = 0;

        targetCurvySpline.RefreshImmediately(true, true, false);

        for (int i = 0; i < targetCurvySpline.ControlPointCount - 1; ++i) {
            distanceOffsetValue = Vector3.Distance(targetCurvySpline.ControlPoints[i + 1].Position, targetCurvySpline.ControlPoints[i].Position);

            // A maxDistance of 0 or less turns insertion off.
            if(maxDistance > 0 && distanceOffsetValue >= maxDistance * 1.5f) {
                CurvySplineSegment newSegment =  targetCurvySpline.Add(targetCurvySpline.ControlPoints[i],true);

                // The new point sits right after point i, so the old neighbour is now at i+2. Gaps
                // of at least 2 * maxDistance get a point maxDistance along the way, and the loop
                // continues from that point; shorter gaps get the midpoint. With maxDistance 10, a
                // gap of 35 gets points at 10, 20 and 27.5.
                if (distanceOffsetValue >= maxDistance * 2) {
                    newSegment.Position = targetCurvySpline.ControlPoints[i].Position + (targetCurvySpline.ControlPoints[i + 1].Position - targetCurvySpline.ControlPoints[i].Position).normalized * maxDistance;
                }
                else {
                    newSegment.Position = (targetCurvySpline.ControlPoints[i + 2].Position + targetCurvySpline.ControlPoints[i].Position) / 2;
                }
            }
        }
    }
}
