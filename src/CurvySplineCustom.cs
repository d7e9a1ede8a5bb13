/*
 * Finds the control point of the assigned spline nearest to paintedPosition. It keeps that point,
 * its transform and its distance in public fields for other code to read. Reset fills in the
 * spline from the same object.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

//额外的一些属性
[DisallowMultipleComponent]
public class CurvySplineCustom : MonoBehaviour
{
    public CurvySpline targetCurvySpline;
    public CurvySplineSegment nearstPoint;
    public float minDistance;
    public Vector3 distanceVector3;
    public Transform temptransform;
    public  Vector3 paintedPosition = new Vector3(-10000000.0f, 0, 0);

    public void Reset()
    {
        targetCurvySpline = gameObject.GetComponent<CurvySpline>();
    }

    public void CheckNearestPoint()
    {
        // With no control points, nearstPoint stays null and minDistance stays float.MaxValue,
        // while temptransform keeps its previous value.
        minDistance = float.MaxValue;
        nearstPoint = null;

        for (int i = 0; i < targetCurvySpline.ControlPoints.Count; i++)
        {
            distanceVector3 = targetCurvySpline.ControlPoints[i].Position - paintedPosition;
            if (distanceVector3.magnitude < minDistance)
            {
                minDistance = distanceVector3.magnitude;
                nearstPoint = targetCurvySpline.ControlPoints[i];
                temptransform = nearstPoint.transform;
            }
        }
    }
}
