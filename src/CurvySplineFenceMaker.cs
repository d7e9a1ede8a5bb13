/*
 * Builds an upright strip mesh standing on the spline's control points, like a fence. Each control
 * point gives a bottom vertex and a top vertex raised by HeighOffset. Each span between
 * neighbouring pairs is filled with two triangles, and a closed spline gets an extra pair that
 * repeats the first point. Texture u grows with horizontal distance along the fence and v with
 * height, both in textureUnitSize units. The finished mesh goes to SetMesh, and the refresh flag
 * is cleared through the base class.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

//自动生成模型网格公共脚本-添加在模型上
//主要是针对Curvy样条线算法对模型进行生成

public class CurvySplineFenceMaker : CurvySplineMeshMaker
{
    public OffsetDirectionType OffsetType = OffsetDirectionType.LocalDirection;
    public float fenceHeight = 1;
    public enum OffsetDirectionType { LocalDirection, WorldDirection }

    //高度偏移 (网格的局部坐标)
    public Vector3 HeighOffset
    {
        // The offset is in the spline's local space. LocalDirection raises along local up, while
        // WorldDirection converts world up into local space so the fence stays upright when the
        // spline object is tilted.
        get { if (OffsetType == OffsetDirectionType.LocalDirection) return Vector3.up * fenceHeight; else return targetCurvySpline.transform.InverseTransformDirection(Vector3.up) * fenceHeight; }
    }

    // Use this for initialization
    void Start()
    {

    }

    
    [ContextMenu("UpdateMesh")]
    public override void UpdateMesh() {  //生成网格

        //对安全辅助项进行检查
        if (targetMeshFilter == null || targetCurvySpline == null)
            return;

        //刷新数据
        targetCurvySpline.Refresh();

        //比网格的长度一半还小，提示错误
        if (targetCurvySpline.ControlPointCount < 2)
        {
            Debug.LogError("Point Count Limit Large Than 1");
            return;
        }

        //网格最开始实例化
        int originalPointCount = this.targetCurvySpline.ControlPointCount;
        // A closed spline adds one vertex pair, and taking the index modulo originalPointCount
        // makes that pair reuse point 0. For example, 4 closed points give 10 vertices, and the
        // last pair sits on point 0.
        int closedCount = this.targetCurvySpline.Closed == true ? 1 : 0;
        Mesh targetMesh = new Mesh();

        // 点坐标
        Vector3[] Vertices = new Vector3[(targetCurvySpline.ControlPointCount + closedCount) * 2];
        //纹理坐标 也是uv坐标
        Vector2[] Uvs = new Vector2[Vertices.Length];
        //切线数值，和法线一起实现切线方向的光照
        Vector4[] Tangents = new Vector4[Vertices.Length];
        Vector4 tangentValue = new Vector4(1, 0, 0, 1);
        //法线数值
        Vector3[] Normals = new Vector3[Vertices.Length];
        Vector3 normalValue = Vector3.up;
        Vector3 vecTemp = Vector3.zero;

        //计算位置，计算UV坐标
        float unitUCoordinateOffset = 0;
        for (int i = 0; i < Vertices.Length; ++i) {
            int pointIndex = i / 2;

            //实例化计算点坐标
            if (i % 2 == 0) {
                // Even indices are bottom vertices and odd indices are tops, so pair p sits at 2p
                // and 2p+1.
                Vertices[i] = targetCurvySpline.transform.InverseTransformPoint( targetCurvySpline.ControlPoints[pointIndex % originalPointCount].Position);
            }
            else {
                Vertices[i] = targetCurvySpline.transform.InverseTransformPoint(targetCurvySpline.ControlPoints[pointIndex % originalPointCount].Position) + HeighOffset;
            }

            if (i == 0)
                vecTemp = Vector3.zero;
            else
                vecTemp = Vertices[i] - Vertices[i - 1];

            if (i % 2 == 0) {
                Uvs[i].y = 0;
            }
            else {
                // Within a pair the step is just the offset, so the top gets v = height /
                // textureUnitSize.y and, when the offset is vertical, shares its u with the
                // bottom.
                Uvs[i].y = vecTemp.y / textureUnitSize.y;
            }


            vecTemp.y = 0;
            // u accumulates only horizontal travel: points at x 0 and x 2 with unit size 1 give u
            // 0 for the first pair and u 2 for the second.
            unitUCoordinateOffset += vecTemp.magnitude / textureUnitSize.x;
            Uvs[i].x = unitUCoordinateOffset;

            //创建切线
            Tangents[i] = tangentValue;

            //法线: 垂直于该段围栏 (高度方向叉乘该段方向)
            int segmentIndex = Mathf.Min(pointIndex, Vertices.Length / 2 - 2);
            // Clamping the segment index to the last span lets the final pair reuse that span's
            // direction; on a closed spline the last span wraps to point 0 through the modulo. The
            // normal is the height offset crossed with the span direction, so it points sideways
            // from the fence.
            normalValue = Vector3.Cross(HeighOffset, targetCurvySpline.transform.InverseTransformPoint(targetCurvySpline.ControlPoints[(segmentIndex + 1) % originalPointCount].Position)
                - targetCurvySpline.transform.InverseTransformPoint(targetCurvySpline.ControlPoints[segmentIndex].Position)).normalized;
            Normals[i] = normalValue;
        }

        List<int> targetTrangles = new List<int>();
        List<Vector3> targetNormals = new List<Vector3>();

        if ((this.normalDirection & NormalDirection.Front) != 0) {
            // Each span between pairs r and r+1 gets triangles (2r, 2r+1, 2r+3) and (2r, 2r+3,
            // 2r+2). For 3 open points that is 2 spans, 4 triangles and 12 indices.
            int[] frontTriangles = new int[(targetCurvySpline.ControlPointCount - 1 + closedCount) * 2 * 3];

            // triangle
            for (int i = 0, minI = (targetCurvySpline.ControlPointCount - 1 + closedCount) * 2; i < minI; i++) {
                int rIndex = i / 2;

                if (i % 2 == 0) {
                    frontTriangles[i * 3] = rIndex * 2;
                    frontTriangles[i * 3 + 1] = rIndex * 2 + 1;
                    frontTriangles[i * 3 + 2] = rIndex * 2 + 3;
                }
                else {
                    frontTriangles[i * 3] = rIndex * 2;
                    frontTriangles[i * 3 + 1] = rIndex * 2 + 3;
                    frontTriangles[i * 3 + 2] = rIndex * 2 + 2;
                }
            }

            targetTrangles.AddRange(frontTriangles);
        }


        if ((this.normalDirection & NormalDirection.Back) != 0) {
            // The back face uses the same triangles with reversed winding; with both flags set,
            // the two faces share the same vertices and normals.
            int[] backTriangles = new int[(targetCurvySpline.ControlPointCount - 1 + closedCount) * 2 * 3];

            for (int i = 0, minI = (targetCurvySpline.ControlPointCount - 1 + closedCount) * 2; i < minI; i++) {
                int rIndex = i / 2;

                if (i % 2 == 0) {
                    backTriangles[i * 3] = rIndex * 2;
                    backTriangles[i * 3 + 1] = rIndex * 2 + 3;
                    backTriangles[i * 3 + 2] = rIndex * 2 + 1;
                }
                else {
                    backTriangles[i * 3] = rIndex * 2;
                    backTriangles[i * 3 + 1] = rIndex * 2 + 2;
                    backTriangles[i * 3 + 2] = rIndex * 2 + 3;
                }
            }

            targetTrangles.AddRange(backTriangles);
        }


        targetNormals.AddRange(Normals);

        //整合数据
        targetMesh.vertices = Vertices;
        targetMesh.uv = Uvs;
        targetMesh.tangents = Tangents;
        targetMesh.triangles = targetTrangles.ToArray();
        targetMesh.normals = targetNormals.ToArray();
        SetMesh(targetMesh);

        //刷新父类
        base.UpdateMesh();
    }
}
