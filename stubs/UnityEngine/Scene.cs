// Stand-in for Unity's scene parts (UnityEngine): materials, meshes, renderers, colliders and
// raycasts, LineRenderer, Animator, Sprite and Camera. No rendering. Plain code written for this
// project; not Unity's own.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Always gives a new shader with that name, where Unity's Shader.Find gives null for a
        /// name it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        int queue = -1;
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        readonly HashSet<string> keywords = new HashSet<string>();

        public Material(Shader shader) { name = shader.name; }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            queue = source.queue;
            values = new Dictionary<string, float>(source.values);
            keywords = new HashSet<string>(source.keywords);
        }

        // -1 reads back as the shader's own queue, 2000 for the standard shader
        public int renderQueue { get => queue == -1 ? 2000 : queue; set => queue = value; }
        public void SetInt(string name, int value) => values[name] = value;
        public int GetInt(string name) => (int)GetFloat(name);
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) ? v : 0;
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    public class Mesh : Object
    {
        /// <summary>
        /// These are plain fields, so reading vertices or the other arrays gives the stored array
        /// itself, where Unity's Mesh returns a new copy on each read.
        /// </summary>
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// Reading mesh gives the shared mesh itself here, where Unity gives the filter its own
        /// copy of the shared mesh on the first read.
        /// </summary>
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
        [System.NonSerialized] bool ownMaterials;

        public Material sharedMaterial { get => sharedMaterials.FirstOrDefault(); set => sharedMaterials = new[] { value }; }
        public Material material => materials.FirstOrDefault();

        // as in Unity, the first read gives this renderer its own copies
        public Material[] materials
        {
            get
            {
                if (!ownMaterials)
                {
                    sharedMaterials = sharedMaterials.Select(m => new Material(m) { name = m.name + " (Instance)" }).ToArray();
                    ownMaterials = true;
                }
                return (Material[])sharedMaterials.Clone();
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Animator : Behaviour
    {
        // the clips are art that is not here: Play only records the state asked for
        public int state = -1;
        public void Play(int stateNameHash) => state = stateNameHash;
    }

    public class Sprite : Object
    {
        public static Sprite Create(string name) => new Sprite { name = name };
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        internal abstract bool Raycast(Ray ray, out float distance);
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;

        internal override bool Raycast(Ray ray, out float distance)
        {
            distance = float.PositiveInfinity;
            var mesh = sharedMesh ?? GetComponent<MeshFilter>()?.sharedMesh;
            if (mesh == null) return false;
            var world = mesh.vertices.Select(transform.TransformPoint).ToArray();
            for (int i = 0; i + 2 < mesh.triangles.Length; i += 3)
            {
                Vector3 a = world[mesh.triangles[i]], e1 = world[mesh.triangles[i + 1]] - a, e2 = world[mesh.triangles[i + 2]] - a;
                var p = Vector3.Cross(ray.direction, e2);
                float det = Vector3.Dot(e1, p);
                // Triangles are hit from either side here, while Unity's raycasts by default miss
                // the back faces of a mesh collider.
                if (Mathf.Abs(det) < 1e-9f) continue;
                var s = ray.origin - a;
                float u = Vector3.Dot(s, p) / det;
                var q = Vector3.Cross(s, e1);
                float v = Vector3.Dot(ray.direction, q) / det, t = Vector3.Dot(e2, q) / det;
                if (u >= 0 && v >= 0 && u + v <= 1 && t >= 0 && t < distance) distance = t;
            }
            return distance < float.PositiveInfinity;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool Raycast(Ray ray, out float distance)
        {
            Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 min = center - size / 2, max = center + size / 2;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                near = Mathf.Max(near, Mathf.Min(t1, t2));
                far = Mathf.Min(far, Mathf.Max(t1, t2));
            }
            distance = near;
            return near <= far && near >= 0;
        }
    }

    public static class Physics
    {
        // the nearest hit among the active colliders
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (var c in Player.Components<Collider>())
            {
                if (c.enabled && c.Raycast(ray, out var d) && d <= maxDistance && d < hitInfo.distance)
                {
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        public static Camera main => Player.Components<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        float TanHalf => Mathf.Abs((float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2));
        float Aspect => (float)Screen.width / Screen.height;

        public Ray ScreenPointToRay(Vector3 pos) => new Ray(transform.position, ScreenToWorldPoint(new Vector3(pos.x, pos.y, 1)) - transform.position);

        public Vector3 ScreenToWorldPoint(Vector3 pos)
        {
            float x = (pos.x / Screen.width * 2 - 1) * TanHalf * Aspect, y = (pos.y / Screen.height * 2 - 1) * TanHalf;
            return transform.position + transform.rotation * new Vector3(x * pos.z, y * pos.z, pos.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 pos)
        {
            var v = Quaternion.Inverse(transform.rotation) * (pos - transform.position);
            return new Vector3((v.x / (v.z * TanHalf * Aspect) + 1) / 2 * Screen.width, (v.y / (v.z * TanHalf) + 1) / 2 * Screen.height, v.z);
        }
    }
}
