/*
 * Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
 * Behaviour, MonoBehaviour and Transform. Not Unity's code: written from what src/ calls, so that
 * the game's scripts run without the engine. The life cycle itself lives in World.cs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only a prefab registered with a builder can be instantiated here, and the builder makes
        /// a fresh object. Unity clones any Object, scene objects and components included.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is GameObject prefab && prefab.builder != null)
                return (T)(Object)World.Build(prefab.builder);
            throw new ArgumentException("The Object you want to instantiate is null or not a prefab.");
        }

        public static void Destroy(Object obj)
        {
            if (obj) World.destroyQueue.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Func<GameObject> builder;
        internal bool keep;
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            Attach(transform = new Transform());
            World.Register(this);
        }

        internal GameObject(string name, Func<GameObject> builder)
        {
            this.name = name;
            this.builder = builder;
            Attach(transform = new Transform());
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            if (typeof(T).Namespace == "UnityEngine.UI" || typeof(T) == typeof(RectTransform))
                UseRectTransform();
            if (typeof(T) == typeof(RectTransform))
                return (T)(Component)transform;
            var c = new T();
            Attach(c);
            if (c is Behaviour b) World.AddBehaviour(b);
            return c;
        }

        void UseRectTransform()
        {
            if (transform is RectTransform) return;
            var old = transform;
            var rt = new RectTransform { localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale, parentT = old.parentT, children = old.children };
            if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
            foreach (var child in rt.children) child.parentT = rt;
            rt.gameObject = this;
            components[components.IndexOf(old)] = transform = rt;
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Deactivating here runs no OnDisable and touches no behaviour. Unity calls OnDisable on
        /// the object's enabled behaviours when it leaves the hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && activeInHierarchy) World.Awaken(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            var own = GetComponent<T>();
            if (own != null) return own;
            foreach (var child in transform.children)
            {
                var found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// An undefined tag gives an empty array here. Unity throws a UnityException for a tag that
        /// is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            World.objects.Where(o => !o.destroyed && o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field here, so setting it runs neither OnEnable nor OnDisable, as
        /// Unity's enabled property does.
        /// </summary>
        public bool enabled = true;
        internal bool awakened, started;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => World.AddInvoke(this, methodName, time, -1f);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => World.AddInvoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => World.invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string methodName) => World.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            World.coroutines.Add(c);
            World.Resume(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal float until;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// World position and rotation are kept as in Unity, but localScale is left as it was, so
        /// the world scale changes under a scaled parent.
        /// </summary>
        public void SetParent(Transform p)
        {
            var pos = position;
            var rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
        }

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentT == null ? v : parentT.TransformPoint(v);
        }

        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentT != null) p = parentT.InverseTransformPoint(p);
            var v = Quaternion.Inverse(localRotation) * (p - localPosition);
            return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
        }

        /// <summary>
        /// This matches the name of a direct child only. Unity's Find also takes a path such as
        /// "a/b" through the descendants.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => !c.destroyed && c.gameObject.name == n);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
