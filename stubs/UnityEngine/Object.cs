// A stand-in for the Unity engine: objects, components, the hierarchy, Instantiate and Destroy,
// written from what src/ and the example call (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool Destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.Destroyed;

        // A destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => Alive(a) ? Alive(b) && ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => Clone(original, null, original.transform.localPosition, original.transform.rotation);
        public static GameObject Instantiate(GameObject original, Transform parent) => Clone(original, parent, original.transform.localPosition, original.transform.rotation);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Clone(original, null, position, rotation);

        // Removes the object at the end of the frame, or after that many seconds of game time.
        public static void Destroy(Object obj, float t = 0)
        {
            if (Alive(obj))
                Engine.Destroys.Add((obj, Time.GameTime + t));
        }

        static GameObject Clone(GameObject original, Transform parent, Vector3 local, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            Copy(original, map);
            foreach (Object copy in map.Values)
                Relink(copy, map);
            var clone = (GameObject)map[original];
            clone.name = original.name + "(Clone)";
            clone.IsPrefab = false;
            clone.transform.parent = null;
            if (parent != null)
                clone.transform.SetParent(parent);
            clone.transform.localPosition = local;
            clone.transform.rotation = rotation;
            foreach (Object copy in map.Values)
                if (copy is GameObject g)
                    Engine.Objects.Add(g);
            // Awake runs here on every copied script, even where the object is inactive, unlike
            // Unity, which holds Awake back until the object is active.
            foreach (Object copy in map.Values)
                if (copy is MonoBehaviour m)
                    Engine.Call(m, "Awake");
            return clone;
        }

        static void Copy(GameObject g, Dictionary<Object, Object> map)
        {
            map[g] = (Object)g.MemberwiseClone();
            foreach (Component c in g.Components)
            {
                var copy = (Component)c.MemberwiseClone();
                if (copy is MonoBehaviour m)
                    m.Started = false;
                map[c] = copy;
            }
            foreach (Transform child in g.transform.Children)
                Copy(child.gameObject, map);
        }

        // Points the copy's references to objects of the original's hierarchy at their counterparts.
        static void Relink(object copy, Dictionary<Object, Object> map)
        {
            for (Type t = copy.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(copy);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        f.SetValue(copy, mapped);
                    else if (value is IList list && value.GetType() != typeof(string))
                    {
                        Type element = value.GetType().IsArray ? value.GetType().GetElementType() : value.GetType().GetGenericArguments().FirstOrDefault();
                        if (element == null || !typeof(Object).IsAssignableFrom(element))
                            continue;
                        IList relinked = value is Array a ? (IList)a.Clone() : (IList)Activator.CreateInstance(value.GetType(), list);
                        for (int i = 0; i < relinked.Count; i++)
                            if (relinked[i] is Object e && map.TryGetValue(e, out Object m))
                                relinked[i] = m;
                        f.SetValue(copy, relinked);
                    }
                }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool ActiveSelf = true;
        internal bool IsPrefab;
        internal List<Component> Components = new List<Component>();

        public Transform transform { get; private set; }

        // A RectTransform among the types makes a UI object.
        public GameObject(string name = "GameObject", params Type[] components)
        {
            this.name = name;
            // Other types in the list are not added, unlike Unity, which adds one component of
            // each.
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            Components.Add(transform);
            Engine.Objects.Add(this);
        }

        internal bool InScene => !Destroyed && !transform.root.gameObject.IsPrefab;
        internal bool activeInHierarchy => ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => ActiveSelf = value;
        public bool CompareTag(string t) => tag == t;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            Components.Add(c);
            // Unity would also wait for the object to be active before calling Awake, but here it
            // is enough that the object is outside a prefab.
            if (c is MonoBehaviour m && InScene)
                Engine.Call(m, "Awake");
            return c;
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found)
                    return found;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            // Inactive objects are searched too, unlike Unity's default, which skips them.
            if (GetComponent<T>() is T found)
                return found;
            foreach (Transform child in transform.Children)
                if (child.gameObject.GetComponentInChildren<T>() is T inChild)
                    return inChild;
            return default;
        }

        // Calls the method of that name on every script of the object.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour m in Components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(m, methodName, value);
        }

        public void SendMessageUpwards(string methodName, object value = null)
        {
            for (Transform t = transform; t != null; t = t.parent)
                t.gameObject.SendMessage(methodName, value);
        }

        internal static IEnumerable<GameObject> Running => Engine.Objects.Where(g => g.InScene && g.activeInHierarchy);

        public static GameObject Find(string name) => Running.FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Running.FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Running.Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
        public void SendMessageUpwards(string methodName, object value = null) => gameObject.SendMessageUpwards(methodName, value);
    }

    public class Behaviour : Component
    {
        bool on = true;
        /// <summary>
        /// Switching it sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public virtual bool enabled { get => on; set => on = value; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool Started;

        // Runs the routine at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { Routine = routine, Owner = this };
            if (Engine.Advance(c))
                Engine.Coroutines.Add(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) => Engine.Coroutines.Remove(routine);

        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        public Transform parent { get; internal set; }
        internal List<Transform> Children = new List<Transform>();

        internal Vector3 LossyScale => parent == null ? localScale : Vector3.Scale(parent.LossyScale, localScale);

        public Vector3 position
        {
            // Only the parent's scale applies here, not its rotation, unlike Unity.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.LossyScale, localPosition);
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 s = parent.LossyScale, d = value - parent.position;
                localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
            }
        }

        public Vector3 up => rotation * new Vector3(0, 1, 0);
        public Transform root => parent == null ? this : parent.root;
        public Transform GetChild(int index) => Children[index];

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        // Keeps the world position.
        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent?.Children.Remove(this);
            parent = p;
            p?.Children.Add(this);
            position = world;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }

    public class Coroutine
    {
        internal IEnumerator Routine;
        internal MonoBehaviour Owner;
        internal double Until;
        internal bool Realtime;
    }

    public class WaitForSeconds
    {
        internal float Seconds;
        public WaitForSeconds(float seconds) => Seconds = seconds;
    }

    public class WaitForSecondsRealtime
    {
        internal float Seconds;
        public WaitForSecondsRealtime(float seconds) => Seconds = seconds;
    }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
}
