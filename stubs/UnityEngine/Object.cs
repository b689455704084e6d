// Stand-in for the Unity engine, which is not rebuilt here: the object model the game's scripts use
// (objects, components, behaviours and their messages, transforms), done plainly. Host.cs steps it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.destroyed ? b is null || b.destroyed : !(b is null) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Unlike Unity, which copies the whole hierarchy and points references inside it at the
        /// copies, this copies only the root's components, each as a shallow memberwise copy, and
        /// leaves out children; the original must be a GameObject here.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)");
            copy.SetActive(false);
            copy.tag = source.tag;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Skip(1))
            {
                var clone = (Component)c.MemberwiseClone();
                if (clone is Behaviour b) b.awake = b.started = false;
                copy.Attach(clone);
            }
            copy.SetActive(true);
            return copy as T;
        }

        /// <summary>
        /// Destroying a component here destroys its whole GameObject at the frame's end, where
        /// Unity removes only that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add(obj as GameObject ?? ((Component)obj).gameObject);

        public static void DontDestroyOnLoad(Object target)
        {
            var t = (target as GameObject ?? ((Component)target).gameObject).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }

        public static Object FindObjectOfType(Type type) =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awake, started;

        public bool enabled
        {
            get => on;
            set => Engine.Change(gameObject, () => on = value);
        }
        public bool isActiveAndEnabled => on && !destroyed && gameObject.activeInHierarchy;

        // Calls a message method (private too) by name, as the engine does.
        internal object Call(string method, object arg = null)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return null;
            try { return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Advance(new Engine.Routine { owner = this, body = routine });
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
        public void Invoke(string methodName, float time) =>
            Engine.invokes.Add(new Engine.Routine { owner = this, method = methodName, until = Engine.now + time });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == this);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, where Unity's new GameObject gets a plain
            // Transform.
            components.Add(new RectTransform { gameObject = this });
            all.Add(this);
        }

        public void SetActive(bool value) => Engine.Change(this, () => active = value);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Component c;
            Engine.constructing = true;
            try { c = (Component)Activator.CreateInstance(type); }
            finally { Engine.constructing = false; }
            return Attach(c);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            Engine.Change(this, () => components.Add(c));
            return c;
        }

        // Calls the method on each behaviour of this object that has it (private too).
        public void SendMessage(string methodName, object value = null)
        {
            // Methods that no behaviour has are skipped silently here, where Unity by default logs
            // an error for a message with no receiver.
            foreach (var b in components.OfType<Behaviour>().ToList()) b.Call(methodName, value);
        }

        // Finds an active object by name; "A/B/C" walks children by name from a root named A.
        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            if (path.Length == 1) return all.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
            var found = all.FirstOrDefault(g => g.transform.parent == null && g.name == path[0] && g.activeSelf);
            for (int i = 1; found != null && i < path.Length; i++)
                found = found.transform.children.Select(t => t.gameObject).FirstOrDefault(g => g.name == path[i] && g.activeSelf);
            return found;
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 position
        {
            // Parent scale is ignored both ways here, unlike Unity, whose position scales the
            // local offset by the parent's scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        // Finds a child by name, active or not; "B/C" walks down the children by name.
        public Transform Find(string n)
        {
            Transform found = this;
            foreach (var name in n.Split('/')) found = found?.children.FirstOrDefault(t => t.gameObject.name == name);
            return found;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

        // Keeps the world position and rotation, as Unity does by default.
        public void SetParent(Transform p)
        {
            // Only world position and rotation are kept here; localScale stays as it was, where
            // Unity adjusts it to keep the world scale.
            var (pos, rot) = (position, rotation);
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            (position, rotation) = (pos, rot);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }

    // The engine's own bookkeeping: messages on activation, coroutines, invokes, deferred destroys.
    static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string method;
            public double until;
            public int frame;
            public WWW www;
        }

        internal static List<Routine> routines = new List<Routine>(), invokes = new List<Routine>();
        internal static List<GameObject> doomed = new List<GameObject>();
        internal static double now;
        internal static int frame;
        internal static bool constructing;

        static IEnumerable<Behaviour> Behaviours(GameObject g) => g.Tree().SelectMany(o => o.components).OfType<Behaviour>();
        internal static List<Behaviour> Running(GameObject g) => Behaviours(g).Where(b => b.isActiveAndEnabled).ToList();

        // Makes the change, then calls Awake on first activation, and OnEnable or OnDisable where a
        // behaviour's state changed.
        internal static void Change(GameObject g, Action change)
        {
            var was = Running(g);
            change();
            foreach (var b in Behaviours(g).ToList())
            {
                if (b.destroyed) continue;
                if (!b.awake && b.gameObject.activeInHierarchy)
                {
                    b.awake = true;
                    b.Call("Awake");
                }
                bool on = b.isActiveAndEnabled;
                if (on && !was.Contains(b)) b.Call("OnEnable");
                if (!on && was.Contains(b))
                {
                    b.Call("OnDisable");
                    if (!b.gameObject.activeInHierarchy) routines.RemoveAll(r => r.owner == b);
                }
            }
        }

        // Runs a coroutine to its next yield and notes what it waits for.
        internal static void Advance(Routine r)
        {
            routines.Remove(r);
            if (!r.body.MoveNext()) return;
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds w ? now + w.seconds : 0;
            r.www = r.body.Current as WWW;
            routines.Add(r);
        }

        internal static void RunDue()
        {
            foreach (var i in invokes.Where(i => i.until <= now + 1e-4).ToList())
                if (invokes.Remove(i)) i.owner.Call(i.method);
            foreach (var r in routines.ToList())
            {
                if (!routines.Contains(r) || r.frame == frame || r.until > now + 1e-4) continue;
                r.www?.Wait();
                Advance(r);
            }
        }

        internal static void Kill(GameObject g)
        {
            // Only OnDisable is sent here; OnDestroy, which Unity calls on behaviours as their
            // object is destroyed, is not.
            foreach (var b in Running(g)) b.Call("OnDisable");
            foreach (var o in g.Tree().ToList())
            {
                o.destroyed = true;
                o.components.ForEach(c => c.destroyed = true);
                GameObject.all.Remove(o);
            }
            routines.RemoveAll(r => r.owner.destroyed);
            invokes.RemoveAll(r => r.owner.destroyed);
            g.transform.parent?.children.Remove(g.transform);
        }
    }
}
