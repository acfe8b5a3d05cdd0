/*
 * Stand-in for Unity's physics, navigation and scene parts (UnityEngine, UnityEngine.AI):
 * rays against box-shaped colliders, layers, NavMeshAgent moving straight to its destination,
 * and plain Animator, AudioSource, Camera, Canvas, Material, Mesh and renderer types.
 * Not Unity's code: written from what src/ calls. Nothing is drawn or heard.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        Vector3 dir;
        public Vector3 origin;
        public Vector3 direction { get => dir; set => dir = value.normalized; }
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point, normal;
        public float distance;
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

        /// <summary>
        /// An unknown name is appended as a new layer and its index returned. Unity returns -1 for
        /// a layer name that is not defined.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            if (!layers.Contains(layerName)) layers.Add(layerName);
            return layers.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~4;

        /// <summary>
        /// Every collider is tested as an axis-aligned box in its own transform's space, so
        /// capsules and meshes are hit as their bounding boxes, not their real shapes as in Unity.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (var go in World.objects.Where(o => !o.destroyed && o.activeInHierarchy && (layerMask & 1 << o.layer) != 0).ToArray())
                foreach (var c in go.components.OfType<Collider>())
                    if (c.enabled && c.Bounds() is Bounds b && Hit(ray, c, b, maxDistance, out var hit)) hits.Add(hit);
            return hits.ToArray();
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = RaycastAll(ray, maxDistance, layerMask).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.collider != null;
        }

        static bool Hit(Ray ray, Collider c, Bounds b, float maxDistance, out RaycastHit hit)
        {
            hit = default;
            var t = c.transform;
            var o = t.InverseTransformPoint(ray.origin);
            var d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            float near = 0f, far = maxDistance;
            var normal = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                float lo = b.min[i], hi = b.max[i];
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (o[i] < lo || o[i] > hi) return false;
                    continue;
                }
                float t1 = (lo - o[i]) / d[i], t2 = (hi - o[i]) / d[i], side = -1f;
                if (t1 > t2) { (t1, t2) = (t2, t1); side = 1f; }
                if (t1 > near)
                {
                    near = t1;
                    normal = new Vector3(i == 0 ? side : 0, i == 1 ? side : 0, i == 2 ? side : 0);
                }
                far = Math.Min(far, t2);
                if (near > far) return false;
            }
            if (normal.sqrMagnitude == 0) return false;
            hit = new RaycastHit { collider = c, point = ray.origin + ray.direction * near, normal = t.rotation * normal, distance = near };
            return true;
        }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        internal abstract Bounds? Bounds();
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Bounds? Bounds() => new Bounds(center, size);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
        internal override Bounds? Bounds() =>
            new Bounds(center, new Vector3(direction == 0 ? height : 2 * radius, direction == 1 ? height : 2 * radius, direction == 2 ? height : 2 * radius));
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
        internal override Bounds? Bounds() => sharedMesh?.bounds;
    }

    public class Mesh : Object
    {
        public Bounds bounds;
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Bounds localBounds;
        public void BakeMesh(Mesh mesh) => mesh.bounds = localBounds;
    }

    public class Light : Behaviour { }
    public class LineRenderer : Renderer { }
    public class ParticleSystem : Component { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// This only sets the flag. No clip is played, and isPlaying stays true until Stop, whereas
        /// in Unity it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
    }

    public class Canvas : Behaviour
    {
        public Rect pixelRect = new Rect(0, 0, Screen.width, Screen.height);
        public float scaleFactor = 1f;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 destination;
        public float speed = 3.5f, stoppingDistance;
        /// <summary>
        /// This is always false, because the path is never computed. The agent just heads straight
        /// for the destination.
        /// </summary>
        public bool pathPending => false;
        public bool hasPath { get; private set; }
        public float remainingDistance { get; private set; }
        public Vector3 velocity { get; private set; }

        /// <summary>
        /// This always accepts the target and returns true, even off any mesh, where Unity can
        /// return false.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            remainingDistance = Vector3.Distance(transform.position, target);
            return true;
        }

        void Update()
        {
            if (!hasPath) return;
            var way = destination - transform.position;
            float distance = way.magnitude, step = speed * Time.deltaTime;
            if (distance <= Math.Max(stoppingDistance, step))
            {
                if (distance <= step) transform.position = destination;
                hasPath = false;
                velocity = Vector3.zero;
                remainingDistance = 0f;
                return;
            }
            transform.position += way / distance * step;
            transform.rotation = Quaternion.Euler(0f, (float)Math.Atan2(way.x, way.z) * Mathf.Rad2Deg, 0f);
            velocity = way / distance * speed;
            remainingDistance = distance - step;
        }
    }
}
