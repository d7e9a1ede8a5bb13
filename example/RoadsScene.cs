// The example's "Roads" scene: splines with the road tools, each added as in the editor (Reset on adding).
using FluffyUnderware.Curvy;
using UnityEngine;

public static partial class Scenes
{
    static partial void RegisterRoads()
    {
        Host.RegisterScene("Roads", Roads);
    }

    /// <summary>
    /// Builds splines from control points on the ground plane via V and adds tools through Tool,
    /// which runs Reset inside it.
    /// </summary>
    static void Roads()
    {
        Tool<CurvySplinePlaneMaker>(Spline("Square", null, V(0, 0), V(0, 10), V(10, 10), V(10, 0)));
        var fence = Spline("Fence", null, V(0, -5), V(10, -5), V(10, -15));
        // Fields are set on the component Tool returns, after its Reset has already run, so Reset
        // cannot overwrite them; every setting made after a Tool call below relies on this order.
        Tool<CurvySplineFenceMaker>(fence).normalDirection = NormalDirection.Both;
        Tool<CurvySplineCustom>(fence);
        var wall = Spline("Wall", null, V(20, 0), V(20, 10), V(30, 10), V(30, 0));
        // Closed is set before the fence tool is added, so the spline is already closed when that
        // tool's Reset runs.
        wall.Closed = true;
        Tool<CurvySplineFenceMaker>(wall).fenceHeight = 2;
        // Two points make no plane; run by hand (call:Stub.UpdateMesh).
        Tool<CurvySplinePlaneMaker>(Spline("Stub", null, V(0, 20), V(10, 20))).refresh = false;

        var roads = Ui.Thing("Roads", null, Vector3.zero).transform;
        Spline("RoadA", roads, V(0, 30), V(10, 30));
        Spline("RoadB", roads, V(10, 30), new Vector3(20, 1, 31), V(30, 30));
        Spline("RoadC", roads, V(30.3f, 30), V(40, 30));
        Tool<CurvySplineConnector>(roads);

        var lines = Ui.Thing("Lines", null, Vector3.zero).transform;
        // Points are 5, 5, 30 and 15 units apart along x, the third sits 0.05 off the line, and
        // the maxDistance set below is 10.
        Spline("Line", lines, V(0, 40), V(5, 40), V(10, 40.05f), V(40, 40), V(55, 40));
        Tool<CurvySplineSegmentManager>(lines).maxDistance = 10;

        var town = Ui.Thing("Town", null, Vector3.zero).transform;
        var north = Ui.Thing("Road_North", town, Vector3.zero).transform;
        Spline("Lane1", north, V(0, 50), V(10, 50));
        Spline("Lane2", north, V(0, 52), V(10, 52));
        Spline("Track", Ui.Thing("Rail", town, Vector3.zero).transform, V(0, 60), V(10, 60));
        // Of Town's children, Road_North begins with the parentKeyStr "Road" and Rail does not.
        var selector = Tool<CurvySplineSelector>(town);
        selector.root = town;
        selector.parentKeyStr = "Road";
    }

    static Vector3 V(float x, float z)
    {
        return new Vector3(x, 0, z);
    }

    public static CurvySpline Spline(string name, Transform parent, params Vector3[] points)
    {
        var spline = Ui.Thing(name, parent, Vector3.zero).AddComponent<CurvySpline>();
        for (int i = 0; i < points.Length; i++)
        {
            // Names pad the index to four digits (2 gives CP0002), and points become children in
            // the order they are passed.
            Ui.Thing("CP" + i.ToString("D4"), spline.transform, points[i]).AddComponent<CurvySplineSegment>();
        }
        return spline;
    }

    // The editor calls Reset when a component is added.
    public static T Tool<T>(Component on) where T : MonoBehaviour
    {
        var tool = on.gameObject.AddComponent<T>();
        // GetMethod(string) finds only a public method; when T has no public method named Reset,
        // ?. skips the call.
        typeof(T).GetMethod("Reset")?.Invoke(tool, null);
        return tool;
    }
}
