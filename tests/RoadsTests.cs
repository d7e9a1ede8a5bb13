/*
 * Tests the Roads example scene: each test reloads it through Run.Example, reaches objects by path
 * with Get, rebuilds meshes with Make and checks spline shapes as x lists from Xs. The first test
 * runs the road tools as scripted steps and reads the printed log. The others call one tool at a
 * time on scene objects or on splines built for the test.
 */
using System.Globalization;
using System.Linq;
using FluffyUnderware.Curvy;
using UnityEngine;
using Xunit;

public class RoadsTests
{
    static T Get<T>(string path)
    {
        return Runner.Find(path).GetComponent<T>();
    }

    static Vector3 P(float x, float z = 0)
    {
        return new Vector3(x, 0, z);
    }

    /// <summary>
    /// Formats x with "0.#" in the invariant culture, so 47.5 prints as "47.5", 10 as "10", and the
    /// separator is '.' under any locale.
    /// </summary>
    static string Xs(CurvySpline spline)
    {
        return string.Join(" ", spline.ControlPoints.Select(p => p.Position.x.ToString("0.#", CultureInfo.InvariantCulture)));
    }

    /// <summary>
    /// Sets the direction and texture unit before UpdateMesh, since the rebuild reads both, then
    /// returns the mesh the target filter holds afterwards.
    /// </summary>
    static Mesh Make(CurvySplineMeshMaker maker, NormalDirection direction, Vector2 unit)
    {
        maker.normalDirection = direction;
        maker.textureUnitSize = unit;
        maker.UpdateMesh();
        return maker.targetMeshFilter.sharedMesh;
    }

    [Fact]
    public void RoadToolsRunFromTheRoadsScene()
    {
        string output = Run.Example("Roads", "call:Roads.ConnectCurvySplines", "call:Lines.DecreaseSegmentCount",
            "call:Lines.IncreaseSegmentCount", "call:Town.SearchChildrenSpline", "call:Fence.CheckNearestPoint", "call:Stub.UpdateMesh");

        Assert.Contains("Square mesh=4 vertices, 2 triangles", output);
        // Three points give 3 × 2 vertices; 2 segments × 2 triangles × front and back give 8.
        Assert.Contains("Fence mesh=6 vertices, 8 triangles", output);
        // The closed wall repeats its first point, so 4 points give 5 vertex pairs and 4 quads of
        // 2 triangles each.
        Assert.Contains("Wall mesh=10 vertices, 8 triangles", output);
        Assert.Contains("Connect : RoadA --> RoadB", output);
        Assert.Contains("Connect : RoadA --> RoadC", output);
        Assert.Contains("Error: Point Count Limit Large Than 2", output);
        // RoadB was joined into RoadA, so it is absent from the scene listing printed after the
        // steps.
        Assert.DoesNotContain("RoadB", output.Substring(output.IndexOf("== scene")));
        Assert.Equal("0 10 20 30 40", Xs(Get<CurvySpline>("RoadA")));
        Assert.Equal("0 10 20 30 40 47.5 55", Xs(Get<CurvySpline>("Line")));
        Assert.Equal(new[] { "Lane1", "Lane2" }, Get<CurvySplineSelector>("Town").childrenSpline.Select(s => s.name));
        Assert.Same(Get<CurvySplineSegment>("Fence/CP0000"), Get<CurvySplineCustom>("Fence").nearstPoint);
    }

    [Fact]
    public void PlaneFansTrianglesFromTheFirstPointOnTheChosenSides()
    {
        Run.Example("Roads");
        var maker = Get<CurvySplinePlaneMaker>("Square");
        maker.transform.position = P(100);

        Mesh mesh = Make(maker, NormalDirection.Front, new Vector2(2, 5));
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3 }, mesh.triangles);
        // The maker was moved to x=100, yet the vertex stays at (10,0,10), so vertices are local
        // to the maker.
        Assert.Equal(P(10, 10), mesh.vertices[2]);
        // With unit (2,5), vertex (10,10) maps to (10/2, 10/5) = (5,2).
        Assert.Equal(new Vector2(5, 2), mesh.uv[2]);
        // Back keeps the fan but reverses each triangle's winding.
        Assert.Equal(new[] { 2, 1, 0, 3, 2, 0 }, Make(maker, NormalDirection.Back, Vector2.one).triangles);
        // The rebuild at the previous line destroyed the earlier mesh, so Unity's bool conversion
        // of it is false.
        Assert.False(mesh);
        Assert.Equal(new[] { 0, 1, 2, 0, 2, 3, 2, 1, 0, 3, 2, 0 }, Make(maker, NormalDirection.Both, Vector2.one).triangles);
    }

    [Fact]
    public void FenceHasABottomAndTopVertexPerPointAndClosesBackToTheFirst()
    {
        Run.Example("Roads");
        var fence = Get<CurvySplineFenceMaker>("Fence");

        Mesh open = Make(fence, NormalDirection.Both, new Vector2(2, 4));
        Assert.Equal(new[] { P(0, -5), P(0, -5) + Vector3.up, P(10, -5) }, open.vertices.Take(3));
        // Points lie 0, 10 and 20 along the fence, so u is 0, 5, 10 with unit 2, and the top at
        // height 1 gets v = 1/4.
        Assert.Equal(new[] { new Vector2(0, 0), new Vector2(0, 0.25f), new Vector2(5, 0), new Vector2(5, 0.25f), new Vector2(10, 0), new Vector2(10, 0.25f) }, open.uv);
        // Each quad from bottom b is (b,b+1,b+3),(b,b+3,b+2); the back side follows with the same
        // quads wound the other way.
        Assert.Equal(new[] { 0, 1, 3, 0, 3, 2, 2, 3, 5, 2, 5, 4, 0, 3, 1, 0, 2, 3, 2, 5, 3, 2, 4, 5 }, open.triangles);
        // The wall's normals face out of its front side, not up.
        Vector3 back = new Vector3(0, 0, -1), left = new Vector3(-1, 0, 0);
        Assert.Equal(new[] { back, back, left, left, left, left }, open.normals);

        Mesh closed = Get<MeshFilter>("Wall").sharedMesh;
        Assert.Equal(closed.vertices[0], closed.vertices[8]);
        Assert.Equal(new Vector2(40, 2), closed.uv[9]);
        // Skipping 18 indices reaches the fourth and last quad, which starts at bottom vertex 6.
        Assert.Equal(new[] { 6, 7, 9, 6, 9, 8 }, closed.triangles.Skip(18));

        // Rolled over, the top stands on the fence's own up, or on the world's up when asked.
        fence.transform.rotation = Quaternion.Euler(0, 0, 90);
        Vector3[] rolled = Make(fence, NormalDirection.Front, Vector2.one).vertices;
        Assert.True(rolled[1] - rolled[0] == Vector3.up);
        fence.OffsetType = CurvySplineFenceMaker.OffsetDirectionType.WorldDirection;
        rolled = Make(fence, NormalDirection.Front, Vector2.one).vertices;
        Assert.True(rolled[1] - rolled[0] == Vector3.right);
        // Keeps the current mesh to check that a later rebuild with too few points leaves it in
        // place.
        open = fence.targetMeshFilter.sharedMesh;

        var spline = fence.targetCurvySpline;
        // Deleting index 2 before 1 keeps the second index pointing at the intended point.
        spline.Delete(spline.ControlPoints[2]);
        spline.Delete(spline.ControlPoints[1]);
        fence.UpdateMesh();
        Assert.Same(open, fence.targetMeshFilter.sharedMesh);
    }

    /// <summary>
    /// Builds splines S0, S1, … under a fresh Join root, connects them and returns only the splines
    /// still listed as sources, each with its x list.
    /// </summary>
    static string Connect(CurvySplineConnectorType type, bool ignoreHeight, params Vector3[][] lines)
    {
        Run.Example("Roads");
        var root = new GameObject("Join").transform;
        for (int i = 0; i < lines.Length; i++)
        {
            Scenes.Spline("S" + i, root, lines[i]);
        }
        var connector = Scenes.Tool<CurvySplineConnector>(root);
        connector.targetConnectType = type;
        connector.ignoreHeighOffset = ignoreHeight;
        connector.ConnectCurvySplines();
        return string.Join(" | ", connector.sourceSplineList.Select(s => s.name + ": " + Xs(s)));
    }

    [Fact]
    public void ConnectorJoinsLinesWhoseEndsMeetByItsConnectType()
    {
        Vector3 up = Vector3.up * 3;
        // S1 starts 3 up and (0.2, 0.4) off S0's end; ignoring height this joins, S1's first point
        // is dropped, and the distant S2 is left alone.
        Assert.Equal("S0: 0 10 20 | S2: 50 60", Connect(CurvySplineConnectorType.LastConnectFirst, true, new[] { P(0), P(10) }, new[] { P(10.2f, 0.4f) + up, P(20) }, new[] { P(50), P(60) }));
        // Without ignoring height, the 3-unit rise keeps the ends apart.
        Assert.Equal("S0: 0 10 | S1: 10 20", Connect(CurvySplineConnectorType.LastConnectFirst, false, new[] { P(0), P(10) }, new[] { P(10) + up, P(20) }));
        // A 0.5 gap is too far even when height is ignored.
        Assert.Equal("S0: 0 10 | S1: 10.5 20", Connect(CurvySplineConnectorType.LastConnectFirst, true, new[] { P(0), P(10) }, new[] { P(10.5f), P(20) }));
        Assert.Equal("S0: 0 10 20", Connect(CurvySplineConnectorType.LastConnectLast, true, new[] { P(0), P(10) }, new[] { P(20), P(10) }));
        Assert.Equal("S0: 0 10 20 30", Connect(CurvySplineConnectorType.FirstConnectFirst, true, new[] { P(10), P(20), P(30) }, new[] { P(10), P(0) }));
        // In both orders, the result stays in the three-point spline, with the two-point one
        // reversed in front.
        Assert.Equal("S1: 0 10 20 30", Connect(CurvySplineConnectorType.FirstConnectFirst, true, new[] { P(10), P(0) }, new[] { P(10), P(20), P(30) }));
    }

    [Fact]
    public void SegmentManagerCullsShortStraightPointsAndSplitsLongSegments()
    {
        Run.Example("Roads");
        var manager = Get<CurvySplineSegmentManager>("Lines");
        var spline = Scenes.Spline("Cull", null, P(0), P(4), P(12), P(24), P(28, 3), P(40, 3), P(43, 3));
        manager.CullSegment(ref spline);
        // 4 (4 from 0) and 40 (3 from 43) drop out on straight runs; 28, about 5 from 24 but at a
        // bend, stays.
        Assert.Equal("0 12 24 28 43", Xs(spline));

        spline = Scenes.Spline("Add", null, P(0), P(30), P(47), P(61));
        manager.AddSegment(ref spline);
        // The 30-long segment splits into three of 10, the 17-long one into two of 8.5, and 14
        // stays whole.
        Assert.Equal("0 10 20 30 38.5 47 61", Xs(spline));

        // Left at zero, maxDistance adds nothing, and the command ends.
        manager.maxDistance = 0;
        // The thread and 5-second Join make a loop that never ends fail the test instead of
        // hanging it; IsBackground lets the process exit anyway.
        var split = new System.Threading.Thread(() => manager.AddSegment(ref spline)) { IsBackground = true };
        split.Start();
        Assert.True(split.Join(5000));
        Assert.Equal("0 10 20 30 38.5 47 61", Xs(spline));
    }

    [Fact]
    public void SelectorTakesOnlySplinesWhoseOwnParentHoldsTheKey()
    {
        Run.Example("Roads");
        var selector = Get<CurvySplineSelector>("Town");
        Scenes.Spline("RoadLane", Runner.Find("Rail").transform, P(0));
        // Lane3's own parent is Bend, so Road_North above it does not count.
        Scenes.Spline("Lane3", Ui.Thing("Bend", Runner.Find("Road_North").transform, Vector3.zero).transform, P(0));
        selector.SearchChildrenSpline();
        Assert.Equal(new[] { "Lane1", "Lane2" }, selector.childrenSpline.Select(s => s.name));
    }
}
