/*
 * Fills the outline formed by the spline's control points with a flat mesh. The vertices are the
 * control points in spline-local space, and the UVs project local x and z onto the texture grid.
 * Every normal points up, and the triangles fan out from the first point with Front and/or Back
 * winding. At least three points are needed.
 */
using UnityEngine;
using System.Collections.Generic;
using FluffyUnderware.Curvy;

//自动生成模型网格公共脚本-添加在模型上
//主要是针对Curvy样条线算法对模型进行生成
public class CurvySplinePlaneMaker : CurvySplineMeshMaker
{
    // Use this for initialization
    void Start () {

    }

    
    [ContextMenu("UpdateMesh")]
    public override void UpdateMesh() {  //生成网格

        //对安全辅助项进行检查
        if (targetMeshFilter == null || targetCurvySpline == null)
            return;

        //刷新数据
        targetCurvySpline.Refresh();

        //比三角形还小，不予生成网格
        if( targetCurvySpline.ControlPointCount < 3 ) {
            Debug.LogError("Point Count Limit Large Than 2");
            return;
        }

       
        Mesh targetMesh = new Mesh();

        // 点坐标
        Vector3[] Vertices = new Vector3[targetCurvySpline.ControlPointCount];
        //纹理坐标 也是uv坐标
        Vector2[] Uvs = new Vector2[Vertices.Length];
        //切线数值，和法线一起实现切线方向的光照
        Vector4[] Tangents = new Vector4[Vertices.Length];
        Vector4 tangentValue = new Vector4(1, 0, 0, 1);
        //法线数值
        Vector3[] Normals = new Vector3[Vertices.Length];
        Vector3 normalValue = Vector3.up;
        
            //计算位置，计算UV坐标
            for ( int i = 0; i < Vertices.Length; ++i) {
                Vertices[i] = targetCurvySpline.transform.InverseTransformPoint(targetCurvySpline.ControlPoints[i].Position);
                // Planar mapping: a vertex at local x 4, z 2 with textureUnitSize (2, 2) gets UV
                // (2, 1), so the texture tiles by size rather than by point order.
                Uvs[i] = new Vector2(Vertices[i].x / textureUnitSize.x, Vertices[i].z / textureUnitSize.y);
                Tangents[i] = tangentValue;
                Normals[i] = normalValue;
            }
        
        //创建三角绘制顺序
        List<int> targetTrangles = new List<int>();
        List<Vector3> targetNormals = new List<Vector3>();
        
        if((this.normalDirection & NormalDirection.Front) != 0 ) {
            int[] frontTriangles = new int[(Vertices.Length - 2)  * 3];
            // Triangle i is (0, i+1, i+2), so 5 points give 3 triangles. A fan fills the outline
            // correctly when every point can be seen from point 0, as on a convex outline.
            for(int i = 0, minI = Vertices.Length - 2 ; i < minI ; i++ ) {    
                frontTriangles[i * 3] = 0;
                frontTriangles[i * 3 + 1] = i + 1;
                frontTriangles[i * 3 + 2] = i + 2;
            }

            targetTrangles.AddRange(frontTriangles);
        }
        

        if((this.normalDirection & NormalDirection.Back) != 0 ) {
            int[] backTriangles = new int[(Vertices.Length - 2 ) * 3];

            for(int i = 0,minI = Vertices.Length - 2; i < minI; i ++ ) {
                // The back face lists the same fan in reverse order, which flips its winding.
                backTriangles[i * 3] = i + 2;
                backTriangles[i * 3 + 1] = i + 1;
                backTriangles[i * 3 + 2] = 0;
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
        this.SetMesh(targetMesh);

        //刷新父类
        base.UpdateMesh();
    }
}
