// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour and coroutines. Not Unity: a plain replacement that lets the game's scripts run; the
// frame loop that drives it is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        // A destroyed object equals null, as in Unity.
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return base.Equals(o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Destroy takes effect at the end of the frame.
        public static void Destroy(Object o) { if (o) Host.doomed.Add(o); }
        public static void DestroyImmediate(Object o) { if (o) o.Kill(); }
        internal virtual void Kill() { destroyed = true; }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject g = o as GameObject ?? ((Component)o).gameObject;
            g.kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        // Copies a prefab's object, its components and its children; the copy wakes once it is whole.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = null;
            // Only a GameObject can be copied here. A component original throws
            // InvalidCastException, unlike Unity, which copies the component's object and returns
            // the copied component.
            Host.Load(() => copy = ((GameObject)original).Copy(null));
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        internal Object Clone() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        public bool activeSelf { get; private set; }
        internal List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            this.components.Add(transform);
            Host.objects.Add(this);
            foreach (Type t in components)
                AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            activeSelf = value;
            if (parentActive && !Host.loading)
                Cascade(value);
        }

        // Awake and OnEnable (or OnDisable) for this object and the children that follow it.
        void Cascade(bool active)
        {
            foreach (MonoBehaviour m in scripts)
                if (active) m.Wake(); else m.Sleep();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf)
                    child.gameObject.Cascade(active);
        }

        public bool CompareTag(string tag) { return this.tag == tag; }

        // The object's scripts, as they are now.
        internal MonoBehaviour[] scripts { get { return components.OfType<MonoBehaviour>().ToArray(); } }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                foreach (T c in t.gameObject.components.OfType<T>())
                    return c;
            return default(T);
        }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        // Depth first, on active objects only, as Unity does by default.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            if (activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
                foreach (Transform child in transform.children)
                    found.AddRange(child.gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            if (c is MonoBehaviour)
                Serialize(c);
            components.Add(c);
            if (c is MonoBehaviour && activeInHierarchy && !Host.loading)
                ((MonoBehaviour)c).Wake();
            return c;
        }

        // Unity's serializer fills a script's empty serialized fields: "" for strings, empty arrays
        // and lists, and new objects of serializable classes such as UnityEvents.
        static void Serialize(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type t = f.FieldType;
                if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), true)) || f.GetValue(c) != null)
                    continue;
                if (t == typeof(string))
                    f.SetValue(c, "");
                else if (t.IsArray)
                    f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsDefined(typeof(SerializableAttribute), false) && t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject g = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            g.transform.parent = parent;
            g.transform.position = transform.position;
            g.transform.rotation = transform.rotation;
            foreach (Component c in components.Where(c => c != transform))
            {
                // A shallow copy: fields that point at objects inside the original still point
                // there, unlike Unity, which remaps them to the copies.
                Component copy = (Component)c.Clone();
                copy.gameObject = g;
                if (copy is MonoBehaviour)
                    ((MonoBehaviour)copy).awoken = ((MonoBehaviour)copy).started = false;
                g.components.Add(copy);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Copy(g.transform);
            return g;
        }

        internal override void Kill()
        {
            if (destroyed)
                return;
            base.Kill();
            Host.objects.Remove(this);
            transform.parent = null;
            foreach (Component c in components.ToArray())
                c.Kill();
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Kill();
        }

        // Finds an active object by name.
        public static GameObject Find(string name)
        {
            return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        internal override void Kill()
        {
            base.Kill();
            gameObject.components.Remove(this);
            Host.routines.RemoveAll(r => r.owner == this);
            Host.invokes.RemoveAll(i => i.owner == this);
        }
    }

    // Keeps its place and turn relative to its parent, as in Unity; position and rotation are in
    // the world's terms, so a child moves and turns with its parent.
    public class Transform : Component
    {
        Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position
        {
            // No scale is kept, so a parent's scale never shifts a child's position, unlike Unity.
            get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
            set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        // A new parent keeps the object where it is in the world.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 point) { rotation = Quaternion.LookRotation(point - position); }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value)
                    return;
                on = value;
                MonoBehaviour m = this as MonoBehaviour;
                if (m != null && m.awoken && gameObject.activeInHierarchy)
                    Host.Call(m, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return this && on && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Host.Call(this, "Awake");
            }
            if (enabled)
                Host.Call(this, "OnEnable");
        }

        // The object stopped being active: OnDisable, and its coroutines end.
        internal void Sleep()
        {
            if (awoken && enabled)
                Host.Call(this, "OnDisable");
            Host.routines.RemoveAll(r => r.owner == this);
        }

        // Runs to the first yield at once; the rest runs in the frame loop.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // This stub returns null silently, while Unity also logs an error.
            if (!gameObject.activeInHierarchy)
                return null;
            Coroutine r = new Coroutine { owner = this, routine = routine };
            Host.routines.Add(r);
            r.Next();
            return r;
        }

        // Started by name, a coroutine can be stopped by that name.
        public Coroutine StartCoroutine(string methodName, params object[] value)
        {
            Coroutine r = StartCoroutine((IEnumerator)Host.Call(this, methodName, value));
            if (r != null)
                r.method = methodName;
            return r;
        }
        public void StopCoroutine(string methodName) { Host.routines.RemoveAll(r => r.owner == this && r.method == methodName); }

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Timer { owner = this, method = methodName, at = Time.now + time });
        }
        public bool IsInvoking(string methodName) { return Host.invokes.Any(i => i.owner == this && i.method == methodName); }
        public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal int frame;
        internal double at;

        // Steps to the next yield: "yield return 0" waits a frame, WaitForSeconds waits scaled time.
        internal void Next()
        {
            if (!routine.MoveNext())
            {
                Host.routines.Remove(this);
                return;
            }
            frame = Time.frameCount + 1;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            // Any other yielded value, including a Coroutine, waits one frame. Unity instead waits
            // for a yielded coroutine to finish.
            at = wait != null ? Time.now + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }
}
