// Stand-in for the engine's object model: GameObject / Component / Transform tree, MonoBehaviour
// messages and coroutines, driven by a frame loop (PlayerLoop.Tick) that the host calls, 50 frames
// a second of game time. A small replacement written for this port, not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        public virtual string name { get { return _name; } set { _name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && destroyed); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object obj)
        {
            // Destruction happens at once here, with OnDestroy sent during the call, unlike Unity,
            // which defers Destroy to the end of the current frame. Destroying a Transform only
            // marks it destroyed and leaves its GameObject in place.
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c && !(c is Transform)) c.gameObject.RemoveComponent(c);
            else if (!ReferenceEquals(obj, null)) obj.destroyed = true;
        }

        /// <summary>Clones the object's GameObject tree as a new scene root; gives back the counterpart.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // The copy keeps the original's name here, unlike Unity, which appends "(Clone)" to
            // the name of an instantiated object.
            if (original is GameObject go) return (T)(Object)go.CloneTree(null);
            Component c = original as Component;
            GameObject copy = c.gameObject.CloneTree(null);
            return (T)(Object)copy.components[c.gameObject.components.IndexOf(c)];
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        public Coroutine StartCoroutine(IEnumerator routine) { return PlayerLoop.Run(routine, this); }

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        /// <summary>Calls a message method (Awake, Start, Update...) declared by the behaviour's class, whatever its access.</summary>
        internal void Send(string message)
        {
            MethodInfo m;
            var key = (GetType(), message);
            if (!messages.TryGetValue(key, out m))
            {
                for (Type t = GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            PlayerLoop.roots.Add(this);
            foreach (Type t in types)
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public GameObject gameObject { get { return this; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Only Awake is sent when an object becomes active. Unity also sends OnEnable on
            // activation and OnDisable on deactivation, and this stub never calls either.
            if (value) PlayerLoop.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                PlayerLoop.behaviours.Add(mb);
                if (PlayerLoop.loading == 0 && activeInHierarchy) { mb.awoken = true; mb.Send("Awake"); }
            }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (!components.Remove(c)) return;
            if (c is MonoBehaviour mb && mb.awoken) mb.Send("OnDestroy");
            c.destroyed = true;
        }

        internal void DestroyTree()
        {
            if (destroyed) return;
            foreach (Transform child in new List<Transform>(transform.children)) child.gameObject.DestroyTree();
            foreach (Component c in new List<Component>(components))
                if (c is MonoBehaviour mb && mb.awoken) mb.Send("OnDestroy");
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            if (transform.parent != null) transform.parent.children.Remove(transform);
            PlayerLoop.roots.Remove(this);
        }

        /// <summary>Copies the tree; fields that point into the original tree are pointed at the copy.</summary>
        internal GameObject CloneTree(Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyNode(parent, map);
            foreach (Object o in map.Values)
            {
                if (!(o is Component c) || c is Transform) continue;
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object target && map.TryGetValue(target, out Object mapped))
                            f.SetValue(c, mapped);
            }
            PlayerLoop.Wake(copy);
            return copy;
        }

        GameObject CopyNode(Transform parent, Dictionary<Object, Object> map)
        {
            PlayerLoop.loading++;
            var copy = new GameObject(name, transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            PlayerLoop.loading--;
            copy.active = active;
            copy.tag = tag;
            copy.transform.CopyFrom(transform);
            if (parent != null) copy.transform.SetParent(parent, false);
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component cc = (Component)c.ShallowCopy();
                cc.gameObject = copy;
                copy.components.Add(cc);
                if (cc is MonoBehaviour mb) { mb.awoken = false; mb.started = false; PlayerLoop.behaviours.Add(mb); }
                map[c] = cc;
            }
            foreach (Transform child in transform.children) child.gameObject.CopyNode(copy.transform, map);
            return copy;
        }

        /// <summary>The first active object with that name (or root-relative path), searching the scene roots in order.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in PlayerLoop.roots.ToArray())
            {
                if (!root.activeInHierarchy) continue;
                Transform hit = root.name == name ? root.transform : root.transform.FindActive(name);
                if (hit != null) return hit.gameObject;
            }
            return null;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Vector3 position
        {
            // Position is the sum of local positions up the parent chain, ignoring parent rotation
            // and scale, unlike Unity, which applies the parents' full transforms. With a parent
            // at (1,0,0) scaled by 2, a local (1,0,0) gives (2,0,0) here and (3,0,0) in Unity.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }
        public int childCount { get { return children.Count; } }
        public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            else PlayerLoop.roots.Remove(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else PlayerLoop.roots.Add(gameObject);
            if (worldPositionStays) position = world;
            if (!wasActive) PlayerLoop.Wake(gameObject);
        }

        public void SetAsLastSibling()
        {
            List<Transform> list = parentTransform != null ? parentTransform.children : null;
            if (list != null) { list.Remove(this); list.Add(this); }
        }

        /// <summary>The first active descendant of that name, depth first.</summary>
        internal Transform FindActive(string name)
        {
            foreach (Transform c in children)
            {
                if (!c.gameObject.activeSelf) continue;
                if (c.name == name) return c;
                Transform deeper = c.FindActive(name);
                if (deeper != null) return deeper;
            }
            return null;
        }

        /// <summary>Finds a descendant by a '/' path of names, inactive ones included.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void Rotate(Vector3 eulers)
        {
            // Angles are added per axis and wrapped with %, unlike Unity, which composes the
            // rotation as a quaternion. The two agree only for turns about a single axis. The
            // result can be negative, for example -30 % 360 is -30.
            localEulerAngles = new Vector3((localEulerAngles.x + eulers.x) % 360, (localEulerAngles.y + eulers.y) % 360, (localEulerAngles.z + eulers.z) % 360);
        }

        internal virtual void CopyFrom(Transform t)
        {
            localPosition = t.localPosition;
            localScale = t.localScale;
            localEulerAngles = t.localEulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        internal override void CopyFrom(Transform t)
        {
            base.CopyFrom(t);
            if (t is RectTransform r) sizeDelta = r.sizeDelta;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeAt;
        internal object waitingOn;
        internal bool done;
    }

    public static class Time
    {
        /// <summary>
        /// The frame step is fixed at 0.02 s here, matching the 50 frames a second of Tick. In
        /// Unity, deltaTime is measured anew for each frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// The frame loop. Each Tick is one frame of 0.02 s: Start for new behaviours, FixedUpdate,
    /// Update, the Updated event (tweens, web replies), coroutines, then LateUpdate; only behaviours
    /// of active objects take part.
    /// </summary>
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int loading;

        /// <summary>Raised once a frame after the behaviours' Update.</summary>
        public static event Action Updated;

        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        public static void Tick()
        {
            Time.time += Time.deltaTime;
            behaviours.RemoveAll(b => b.destroyed);
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all)
                if (!b.destroyed && b.awoken && !b.started && b.isActiveAndEnabled) { b.started = true; b.Send("Start"); }
            Each(all, "FixedUpdate");
            Each(all, "Update");
            if (Updated != null) Updated();
            foreach (Coroutine c in coroutines.ToArray()) Step(c);
            coroutines.RemoveAll(c => c.done);
            Each(all, "LateUpdate");
        }

        static void Each(MonoBehaviour[] all, string message)
        {
            foreach (MonoBehaviour b in all)
                if (!b.destroyed && b.started && b.isActiveAndEnabled) b.Send(message);
        }

        /// <summary>Calls Awake on the behaviours of the tree's active objects that have not woken yet.</summary>
        internal static void Wake(GameObject go)
        {
            if (loading > 0 || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed) { mb.awoken = true; mb.Send("Awake"); }
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        /// <summary>Starts a coroutine with no owner (it runs until it ends).</summary>
        public static Coroutine StartCoroutine(IEnumerator routine) { return Run(routine, null); }

        internal static Coroutine Run(IEnumerator routine, MonoBehaviour owner)
        {
            var c = new Coroutine { routine = routine, owner = owner };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (c.done) return;
            if (!ReferenceEquals(c.owner, null) && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)) { c.done = true; return; }
            if (Time.time + 0.0001f < c.resumeAt) return;
            if (c.waitingOn is Coroutine inner && !inner.done) return;
            if (c.waitingOn is CustomYieldInstruction y && y.keepWaiting) return;
            Advance(c);
        }

        static void Advance(Coroutine c)
        {
            c.waitingOn = null;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { c.done = true; return; }
            object y = c.routine.Current;
            if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
            else if (y is IEnumerator nested && !(y is CustomYieldInstruction)) c.waitingOn = Run(nested, c.owner);
            else c.waitingOn = y;
        }
    }
}
