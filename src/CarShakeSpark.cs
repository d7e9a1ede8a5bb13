/*
 * Turns the vehicle's collisions into damage feedback. Start builds a pool of spark particle
 * systems under a child container. OnCollisionEnter then plays one spark at the first contact
 * point and a random impact sound. When the impact is strong enough, it also pushes nearby
 * vertices of each deformable mesh along the impact direction. The untouched vertex positions are
 * captured on the first damaging hit and are used from then on to cap how far any vertex may
 * drift.
 */
using UnityEngine;
using System.Collections.Generic;
using DarkTonic.MasterAudio;

/*
 *  该类需挂在车辆上，用于车辆损害效果
 *  1.自身碰撞到其他物体,进行判断,且声音播放
 *  2.如果设置网格受损效果，则自身网格发生变化
 *  3.粒子特效跟随碰撞到地点生成
 */
public class CarShakeSpark : MonoBehaviour {

    [Header("开启车辆变形效果")]
    public bool isDeformable = false;
    public MeshFilter[] deformableMeshFilters;
    Vector3[] colliderVerts;
    /// <summary>
    /// One entry per deformableMeshFilters element, in the same order; it stays null until the
    /// first damaging collision fills it.
    /// </summary>
    originalMeshVerts[] originalMeshData;
    public GameObject contactSparkle;
    /// <summary>
    /// Impact direction in the vehicle's local space, scaled by damageMultiplier / 50 and set on
    /// each damaging hit for DeformMesh to read. With multiplier 1 and a 10 units/s hit, its length
    /// is 0.2.
    /// </summary>
    Vector3 localVector;

    GameObject allContactParticles;

    [Header("开启车辆坏损效果")]
    public bool useDamage = true;

    [Header("开启碰撞声音")]
    public bool isCrashPlayAudio = true;
    /// <summary>
    /// Random.Range with int bounds excludes the upper bound, so any of the four entries can be
    /// picked; the first name appears twice and so plays half the time.
    /// </summary>
    string[] shakeAudio = { "DefaultCarImpact1", "DefaultCarImpact2", "DefaultCarImpact3", "DefaultCarImpact1" };
    public float randomizeVertices = 1;
    public float damageRadius = 0.5f;
    public float maximumDamage = 0.5f;
    float minimumVertDistanceForDamagedMesh = 0.002f;
    float minimumCollisionForce = 5;
    public float damageMultiplier = 1;
    public int maximumContactSparkle = 5;

    List<ParticleSystem> contactSparkeList = new List<ParticleSystem>();
    Quaternion rot = Quaternion.identity;

    [HideInInspector]
    public bool sleep = true;
    // Use this for initialization
    void Start () {
        // Container for the pooled spark instances, parented to the vehicle so the pool moves with
        // it.
        allContactParticles = new GameObject(gameObject.name + "All Contact Particles");
        allContactParticles.transform.SetParent(transform);
        allContactParticles.transform.localPosition = Vector3.zero;
        allContactParticles.transform.localRotation = Quaternion.identity;
        if (contactSparkle) {
            // 生成 contactSparkle 粒子特效
            for (int i = 0; i < maximumContactSparkle; i++) {
                GameObject contactSparkKey = Instantiate(contactSparkle, transform.position, Quaternion.identity);
                contactSparkKey.transform.SetParent(allContactParticles.transform);
                contactSparkeList.Add(contactSparkKey.GetComponent<ParticleSystem>());
                // Each instance starts silent, and CollisionParticles turns emission back on when
                // it takes one. If contactSparkle is unset the pool stays empty and no sparks
                // appear.
                contactSparkKey.GetComponent<ParticleSystem>().enableEmission = false;
            }
        }
    }

    void OnCollisionEnter(Collision collision) {
        if (useDamage) {
            //1.粒子效果跟随碰撞节点
            CollisionParticles(collision.contacts[0].point);

            //2.播放汽车碰撞声
            PlayCrashAudio();

            //3.碰撞发生变化 
            Vector3 relativeVelocity = collision.relativeVelocity;
            // Scales the impact down the more the contact normal lines up with the vehicle's up
            // axis. A normal straight along up gives factor 0, so hits from directly below or
            // above do no damage, while a sideways normal keeps the full velocity.
            relativeVelocity *= (1 - Mathf.Abs(Vector3.Dot(transform.up, collision.contacts[0].normal)));  //求两向量点积
            // cos measures how head-on the hit is; a glancing scrape along the surface gives a
            // value near 0.
            float cos = Mathf.Abs(Vector3.Dot(collision.contacts[0].normal, relativeVelocity.normalized));  //余弦

            //判断碰撞后能否破坏
            if ((relativeVelocity.magnitude * cos) >= minimumCollisionForce) {
                // Reached only when the normal-facing speed is at least minimumCollisionForce (5).
                // A 10 units/s hit straight along the normal gives 10 * 1 = 10 and deforms, while
                // the same speed at cos 0.4 gives 4 and does not.
                sleep = false;
                localVector = transform.InverseTransformDirection(relativeVelocity) * (damageMultiplier / 50);

                if (isDeformable) {
                    // With no filters assigned, the error is logged and the deformation loop below
                    // runs zero times.
                    if (deformableMeshFilters.Length == 0)
                        Debug.LogError("还未添加损害变形模型!!!");
                    // The original vertices are captured on the first damaging hit, before any
                    // deformation, so they stay the reference for the maximumDamage clamp.
                    if (originalMeshData == null) {
                        LoadOriginalMeshData(); // 获取损坏模型原始顶点坐标
                    }
                    for (var i = 0; i < deformableMeshFilters.Length; i++) {
                        //执行网格变形
                        DeformMesh(deformableMeshFilters[i].mesh, originalMeshData[i].meshVerts, collision, cos, deformableMeshFilters[i].transform, rot);
                    }
                }
            }

        }
    }

    //播放车辆碰撞声音
    void PlayCrashAudio() {
        if (isCrashPlayAudio == true) {
            //从声音数组中随机选择一段进行播放
            MasterAudio.PlaySound(shakeAudio[Random.Range(0, shakeAudio.Length)]);
        }
    }

    // 碰撞效果
    void DeformMesh(Mesh mesh, Vector3[] originalMesh, Collision collision, float cos, Transform meshTransform, Quaternion rot) {
        // Works on a copy of the vertex array and writes it back once, after every contact has
        // been applied.
        Vector3[] vertices = mesh.vertices;
       
        
        foreach (ContactPoint contact in collision.contacts) {
            // Contacts are compared in the mesh's own local space, the same space as its vertices.
            Vector3 point = (meshTransform.InverseTransformPoint(contact.point));  // 碰撞点，局部坐标

            for (var i = 0; i < vertices.Length; i++) {
                // 求碰撞节点和模型的相对距离 和 damageRadius 对比
                var distanceVector = point - vertices[i];
                // Only vertices within damageRadius of a contact move.
                if (distanceVector.magnitude < damageRadius) {
                   
                    // rot  为当前物体的旋转角
                    vertices[i] += (rot * ((localVector * (damageRadius - (point - vertices[i]).magnitude) / damageRadius) * cos + Random.onUnitSphere * (randomizeVertices / 500)));
                    if (maximumDamage > 0) {
                        Vector3 vertDamage = vertices[i] - originalMesh[i];
                        // Clamps the total drift from the original position to maximumDamage while
                        // keeping its direction: a vertex 0.8 away with maximumDamage 0.5 is
                        // pulled back to 0.5 along the same line. A maximumDamage of 0 or less
                        // turns the clamp off.
                        if (vertDamage.magnitude > maximumDamage) {
                            vertices[i] = originalMesh[i] + (vertices[i] - originalMesh[i]).normalized * maximumDamage;
                        }
                    }
                }
            }
        }


        mesh.vertices = vertices;
        // Normals and bounds are rebuilt so that lighting and culling follow the dented shape.
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
    }

    //碰撞产生的粒子特效
    void CollisionParticles(Vector3 contactPoint) {
        for (int i = 0; i < contactSparkeList.Count; i++) {

            // Systems that are still playing are skipped; the first idle one is used and the
            // method returns, so a hit while every spark is busy shows none.
            if (contactSparkeList[i].isPlaying) {

                continue;

            }
            //1。粒子移动至碰撞点位置
            contactSparkeList[i].transform.position = contactPoint;

            //2。开启粒子
            contactSparkeList[i].enableEmission = true;

            //3.粒子播放
            contactSparkeList[i].Play();
            return;
        }
    }

    // 获取损坏模型原始顶点坐标
    void LoadOriginalMeshData() {
        // The array holds structs, so each element already exists and only its meshVerts needs
        // filling.
        originalMeshData = new originalMeshVerts[deformableMeshFilters.Length];
        for (int i = 0; i < deformableMeshFilters.Length; i++) {
            originalMeshData[i].meshVerts = deformableMeshFilters[i].mesh.vertices;
        }
    }

    //Declare our own struct
    struct originalMeshVerts {
        public Vector3[] meshVerts;
    }
}
