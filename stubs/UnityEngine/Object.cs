// Stand-in for UnityEngine.Object, GameObject, Component and Behaviour: the object model with
// activation, end-of-frame destruction (destroyed objects == null) and hierarchy cloning (Instantiate).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Object
    {
        internal bool destroyed;
        string objName = "";
        static int nextId;
        int id = ++nextId;
        public virtual string name { get => objName; set => objName = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";
        /// <summary>
        /// Two distinct destroyed objects are not Equal here, because only reference identity or a
        /// null argument counts; Unity's Equals compares them as it does with == and treats both as
        /// null and so equal.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o) || o == null && destroyed;
        public override int GetHashCode() => id;

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        // ---- Instantiate ----
        public static Object Instantiate(Object original) => Clone.Of(original, null, false, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone.Of(original, null, true, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Instantiate((Object)original, position, rotation);

        // ---- Destroy ----
        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t)
        {
            if (Dead(obj)) return;
            if (obj is Transform) { Debug.LogError("Can't destroy Transform component of '" + obj.name + "'."); return; }
            EngineHost.destroyQueue.Add((obj, Time.timeD + t));
        }
        internal virtual void DestroyNow() { destroyed = true; }
        internal Object CloneAsset() { var o = (Object)MemberwiseClone(); o.id = ++nextId; o.name = name + "(Clone)"; return o; }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            var t = go.tr; while (t.parentTr != null) t = t.parentTr;
            t.go.dontDestroy = true;
        }

        // ---- Find ----
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T FindObjectOfType<T>(bool includeInactive) where T : Object => FindObjectsOfType<T>(includeInactive).FirstOrDefault();
        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object => FindObjectsOfType(typeof(T), includeInactive).Cast<T>().ToArray();
        /// <summary>Scene (and DontDestroyOnLoad) objects, never prefab assets; disabled components count, inactive objects only on request.</summary>
        public static Object[] FindObjectsOfType(Type type, bool includeInactive = false)
        {
            var res = new List<Object>();
            foreach (var go in EngineHost.objects.ToArray())
            {
                if (go.destroyed || !includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) res.Add(go);
                foreach (var c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) res.Add(c);
            }
            return res.ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform tr;
        internal bool selfActive = true, dontDestroy, isAsset;
        string tagName = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            tr = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            tr.go = this; this.components.Add(tr);
            EngineHost.objects.Add(this);
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(bool asClone) { }

        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, and null becomes Untagged; Unity rejects tags that
        /// are not defined in the project's tag list.
        /// </summary>
        public string tag { get => tagName; set => tagName = value ?? "Untagged"; }
        public bool activeSelf => selfActive;
        public bool activeInHierarchy => selfActive && (tr.parent == null || tr.parent.go.activeInHierarchy);
        [Obsolete] public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            bool before = activeInHierarchy;
            selfActive = value;
            if (before != activeInHierarchy) ActivationChanged(activeInHierarchy);
        }

        /// <summary>Runs OnEnable (and Awake if needed) or OnDisable over this object and its active children.</summary>
        internal void ActivationChanged(bool nowActive)
        {
            if (isAsset || destroyed) return;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb) { if (nowActive) mb.Activate(); else mb.Deactivate(true); }
            foreach (var ch in tr.children.ToArray()) if (ch.go.selfActive) ch.go.ActivationChanged(nowActive);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(tr is RectTransform)) tr.ReplaceWith(new RectTransform());
                return tr;
            }
            // No RequireComponent or DisallowMultipleComponent attribute is consulted here, unlike
            // Unity, which adds required components and refuses a second copy. A type that is not
            // a Component fails at the cast with an InvalidCastException instead of Unity's logged
            // error.
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            c.Created();
            return c;
        }
        internal void Attach(Component c)
        {
            c.go = this; components.Add(c);
            if (!isAsset) EngineHost.components.Add(c);
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.destroyedNow) return t; return default; }
        public Component GetComponent(Type type) { foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyedNow) return c; return null; }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyedNow).OfType<T>().ToArray();

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var ch in tr.children.ToArray()) foreach (var g in ch.go.Tree(includeInactive)) yield return g;
        }
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) { foreach (var g in Tree(includeInactive)) { var c = g.GetComponent<T>(); if (c != null) return c; } return default; }
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive)
        {
            for (var t = tr; t != null; t = t.parent)
                if (includeInactive || t.go.activeInHierarchy) { var c = t.go.GetComponent<T>(); if (c != null) return c; }
            return default;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) found |= mb.Call(methodName, value, true);
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>An active object by name, or by path "a/b" ("/a/b" from a root).</summary>
        public static GameObject Find(string name)
        {
            bool fromRoot = name.StartsWith("/");
            var path = fromRoot ? name.Substring(1) : name;
            int slash = path.IndexOf('/');
            foreach (var go in EngineHost.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || fromRoot && go.tr.parentTr != null) continue;
                if (slash < 0) { if (go.name == path) return go; continue; }
                if (go.name != path.Substring(0, slash)) continue;
                var t = go.tr.Find(path.Substring(slash + 1));
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws for an
        /// undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag) => EngineHost.objects.FirstOrDefault(g => !g.destroyed && g.tagName == tag && g.activeInHierarchy);

        internal override void DestroyNow()
        {
            if (destroyed) return;
            foreach (var ch in tr.children.ToArray()) ch.go.DestroyNow();
            bool wasActive = activeInHierarchy;
            foreach (var c in components.ToArray()) if (c is MonoBehaviour mb) mb.Deactivate(true);
            foreach (var c in components.ToArray()) if (c is MonoBehaviour mb && mb.awoken) mb.Invoke(Lifecycle.OnDestroy);
            foreach (var c in components) { c.destroyed = true; EngineHost.components.Remove(c); }
            destroyed = true;
            if (tr.parent != null && !tr.parent.destroyed) tr.parent.children.Remove(tr);
            EngineHost.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool destroyedNow => destroyed;
        public GameObject gameObject => go;
        public Transform transform => go?.tr;
        public override string name { get => go?.name; set { if (go != null) go.name = value; } }
        public string tag { get => go.tag; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>(false);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>(false);

        /// <summary>Per-frame work of built-in components (NavMeshAgent, Animator...), run after LateUpdate.</summary>
        internal virtual void EngineUpdate(float dt) { }
        /// <summary>Called once a component is attached (AddComponent / clone): Awake/OnEnable for scripts.</summary>
        internal virtual void Created() { }
        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is MonoBehaviour mb) { mb.Deactivate(true); if (mb.awoken) mb.Invoke(Lifecycle.OnDestroy); }
            destroyed = true;
            go.components.Remove(this);
            EngineHost.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        internal bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour mb && go != null && go.activeInHierarchy) { if (value) mb.Activate(); else mb.Deactivate(false); }
            }
        }
        public bool isActiveAndEnabled => on && go != null && go.activeInHierarchy;
    }
}
