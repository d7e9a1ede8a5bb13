// Replacement for the Curvy spline add-on (own plain code): a spline's control points are its child objects.
using System.Collections.Generic;
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// No curve is computed here: the spline is only its CurvySplineSegment children, read in
    /// sibling order, whereas Curvy interpolates a curve between its control points.
    /// </summary>
    public interface ICurvyMetadata
    {
    }

    public class CurvySpline : MonoBehaviour
    {
        public bool Closed;

        // Always read from the children, so the list is right after any change.
        public List<CurvySplineSegment> ControlPoints
        {
            get
            {
                List<CurvySplineSegment> list = new List<CurvySplineSegment>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    CurvySplineSegment cp = transform.GetChild(i).GetComponent<CurvySplineSegment>();
                    if (cp != null)
                        list.Add(cp);
                }
                return list;
            }
        }

        public int ControlPointCount
        {
            get { return ControlPoints.Count; }
        }

        public CurvySplineSegment FirstVisibleControlPoint
        {
            get { List<CurvySplineSegment> l = ControlPoints; return l.Count > 0 ? l[0] : null; }
        }

        public CurvySplineSegment LastVisibleControlPoint
        {
            get { List<CurvySplineSegment> l = ControlPoints; return l.Count > 0 ? l[l.Count - 1] : null; }
        }

        /// <summary>
        /// This is empty here, as are both RefreshImmediately overloads, unlike Curvy, whose
        /// refresh recomputes the spline's segments.
        /// </summary>
        public void Refresh()
        {
        }

        public void RefreshImmediately()
        {
        }

        public void RefreshImmediately(bool controlPoints, bool segments, bool skipEvents)
        {
        }

        public CurvySplineSegment Add(bool refresh)
        {
            GameObject go = new GameObject("CP" + ControlPointCount.ToString("D4"));
            go.transform.SetParent(transform, false);
            return go.AddComponent<CurvySplineSegment>();
        }

        // The new point goes right after `after`, half way to the point that followed it.
        public CurvySplineSegment Add(CurvySplineSegment after, bool refresh)
        {
            List<CurvySplineSegment> l = ControlPoints;
            int i = l.IndexOf(after);
            Vector3 pos = i + 1 < l.Count ? (after.Position + l[i + 1].Position) / 2 : after.Position;
            CurvySplineSegment cp = Add(refresh);
            cp.transform.SetSiblingIndex(after.transform.GetSiblingIndex() + 1);
            cp.Position = pos;
            return cp;
        }

        public CurvySplineSegment[] Add(params Vector3[] worldPositions)
        {
            CurvySplineSegment[] added = new CurvySplineSegment[worldPositions.Length];
            for (int i = 0; i < added.Length; i++)
            {
                added[i] = Add(true);
                added[i].Position = worldPositions[i];
            }
            return added;
        }

        public void Delete(CurvySplineSegment controlPoint)
        {
            DestroyImmediate(controlPoint.gameObject);
        }
    }

    public class CurvySplineSegment : MonoBehaviour
    {
        public Vector3 Position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Transform Transform
        {
            get { return transform; }
        }
    }
}

namespace FluffyUnderware.Curvy.Generator
{
    public class CGModule
    {
    }

    public class CGData
    {
    }

    public class CGModuleInputSlot
    {
    }

    public class CGModuleOutputSlot
    {
    }

    public class CGDataRequestParameter
    {
    }
}
