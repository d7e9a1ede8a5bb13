// Stand-in for the Unity engine (plain stand-in; no Unity here): data parts (Mesh, physics, animation, audio, sprites).
using System;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        [SerializeField] Vector3[] v, n;
        [SerializeField] Vector2[] u;
        [SerializeField] Vector4[] tg;
        [SerializeField] int[] tri;

        static T[] C<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();

        public Vector3[] vertices { get => C(v); set => v = C(value); }
        public Vector3[] normals { get => C(n); set => n = C(value); }
        public Vector2[] uv { get => C(u); set => u = C(value); }
        public Vector4[] tangents { get => C(tg); set => tg = C(value); }
        public int[] triangles { get => C(tri); set => tri = C(value); }

        public void RecalculateNormals()
        {
            var s = vertices;
            var r = new Vector3[s.Length];
            var t = triangles;
            for (int i = 0; i + 2 < t.Length; i += 3)
            {
                var f = Vector3.Cross(s[t[i + 1]] - s[t[i]], s[t[i + 2]] - s[t[i]]).normalized;
                r[t[i]] += f;
                r[t[i + 1]] += f;
                r[t[i + 2]] += f;
            }
            for (int i = 0; i < r.Length; i++)
                r[i] = r[i].normalized;
            n = r;
        }

        /// <summary>
        /// RecalculateBounds is empty in this stub, so the bounds never change. In Unity it
        /// recomputes the mesh bounds from the vertices.
        /// </summary>
        public void RecalculateBounds()
        {
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        [NonSerialized] bool own;

        public Mesh mesh
        {
            get
            {
                if (!own && sharedMesh != null)
                {
                    var n = sharedMesh.name;
                    sharedMesh = Instantiate(sharedMesh);
                    sharedMesh.name = n + " Instance";
                    own = true;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                own = true;
            }
        }
    }

    public class MeshRenderer : Component
    {
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
    }

    public class CharacterJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts = new ContactPoint[0];
    }

    public class Animator : Behaviour
    {
        [NonSerialized] string state = "";

        public void Play(string stateName) => state = stateName;
        /// <summary>
        /// The duration is ignored and the state switches at once, unlike Unity, which blends into
        /// the new state over that time.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { n = state };
    }

    public struct AnimatorStateInfo
    {
        internal string n;

        public bool IsName(string name) => name == n;
    }

    public class ParticleSystem : Component
    {
        public bool enableEmission = true;
        [NonSerialized] bool playing;

        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute, playOnAwake = true;
        [NonSerialized] bool playing;

        public bool isPlaying => playing;
        /// <summary>
        /// This only sets a flag and no clip plays. isPlaying stays true until Stop, while in Unity
        /// it turns false when a clip that does not loop ends.
        /// </summary>
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class TextAsset : Object
    {
        [SerializeField] string t;

        public TextAsset(string text)
        {
            t = text;
        }

        public string text => t;
    }
}
