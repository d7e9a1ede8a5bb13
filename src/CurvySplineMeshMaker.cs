/*
 * Base class for the spline mesh builders. Update calls UpdateMesh every frame while autoRefresh
 * is on, or once while refresh is still true. The base UpdateMesh only clears refresh, so
 * subclasses build their mesh, hand it to SetMesh and call the base method last. An early return
 * in a subclass leaves refresh set, so the build is tried again on the next frame.
 */
using UnityEngine;
using FluffyUnderware.Curvy;

//该脚本是模型创建脚本的父类
[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(CurvySpline))]
[RequireComponent(typeof(MeshFilter))]
public class CurvySplineMeshMaker : MonoBehaviour
{
    public MeshFilter targetMeshFilter;   //目标网格
    public CurvySpline targetCurvySpline;  //获得的线条
    public bool autoRefresh = false;   //是否自动刷新
    public NormalDirection normalDirection = NormalDirection.Front;  //法线方向
    public Vector2 textureUnitSize = Vector2.one;//默认纹理为1*1  纹理单位坐标系大小
    public  bool refresh = true;

    public bool meshColliderFlag = true;  

    public virtual void Reset()
    {
        targetMeshFilter = gameObject.GetComponent<MeshFilter>();
        targetCurvySpline = gameObject.GetComponent<CurvySpline>();
    }
    // Use this for initialization
    public virtual void Start()
    {

    }

    //更新
    public virtual void Update()
    {
        if (this.autoRefresh || refresh)  //是否在Update周期自动更新
        {
            this.UpdateMesh();
        }
    }

    //设置Mesh
    public virtual void SetMesh(Mesh targetMesh)
    {
        //销毁上次生成的网格, 否则每次刷新都留下一个
        if (targetMeshFilter.sharedMesh != null)
            DestroyImmediate(targetMeshFilter.sharedMesh);
        targetMeshFilter.mesh = targetMesh;
        if (this.meshColliderFlag == true)  //是否需要生成MeshCollider
        {
            MeshCollider meshCollider = this.gameObject.GetComponent<MeshCollider>();
            if (meshCollider == null)
            {
                meshCollider = this.gameObject.AddComponent<MeshCollider>();
            }

            // The collider takes the filter's current shared mesh, which is the mesh just
            // assigned, and an existing MeshCollider is reused rather than a second one added.
            meshCollider.sharedMesh = this.targetMeshFilter.sharedMesh;
        }
    }

    public virtual void UpdateMesh()
    {
        refresh = false;
    }
}
