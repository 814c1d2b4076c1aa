// Plain stand-in for the Unity engine: objects, components and 2D transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Clone(original, null);
            Transform t = copy is GameObject g ? g.transform : (copy as Component).transform;
            t.position = position;
            t.eulerAngles = rotation.eulerAngles;
            return copy;
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (obj) Host.destroys.Add((obj, Time.time + t));
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>
        /// Copies the whole hierarchy with new components that get the original's public and
        /// [SerializeField] values; references inside the hierarchy point at their copies.
        /// </summary>
        static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            if (parent) copy.transform.SetParent(parent, false);
            // Engine classes have all their fields copied, public or not, and scripts have every
            // public or [SerializeField] field copied whatever its type; Unity copies only fields
            // it can serialize.
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (t.Assembly == typeof(Object).Assembly || f.IsPublic || f.IsDefined(typeof(SerializeField)))
                            f.SetValue(pair.Value, Map(f.GetValue(pair.Key), map));
            Host.Activate(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            if (source.transform is RectTransform) copy.AddComponent<RectTransform>();
            Transform from = source.transform, to = copy.transform;
            to.localPosition = from.localPosition;
            to.localZ = from.localZ;
            to.localScale = from.localScale;
            map[source] = copy;
            map[from] = to;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            foreach (Transform child in from.children)
                CopyTree(child.gameObject, map).transform.SetParent(to, false);
            return copy;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is Array a)
            {
                var c = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) c.SetValue(Map(a.GetValue(i), map), i);
                return c;
            }
            if (value is IList l && value.GetType().IsGenericType)
            {
                var c = (IList)Activator.CreateInstance(value.GetType());
                foreach (object x in l) c.Add(Map(x, map));
                return c;
            }
            // Any other value, such as a plain class instance or a dictionary, is returned as is,
            // so the copy shares it with the original; Unity gives a [Serializable] class field
            // its own instance and copies no dictionary.
            return value;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, prefab;
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = Attach(new Transform());
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && !prefab && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            // Only activation wakes scripts here: turning an object off calls no OnDisable, unlike
            // Unity.
            if (!was) Host.Activate(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var require = type.GetCustomAttribute<RequireComponent>();
            if (require != null && components.All(c => !require.type.IsInstanceOfType(c))) AddComponent(require.type);
            if (type == typeof(RectTransform))
            {
                var old = transform;
                components.Remove(old);
                transform = Attach(new RectTransform { localPosition = old.localPosition, localZ = old.localZ, localScale = old.localScale });
                transform.SetParent(old.parent, false);
                old.SetParent(null, false);
                foreach (Transform child in old) child.SetParent(transform, false);
                return transform;
            }
            Component c = Attach((Component)Activator.CreateInstance(type, true));
            if (activeInHierarchy && !Host.building) Host.Wake(c);
            return c;
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so changing it calls neither OnEnable nor OnDisable, as
        /// Unity's enabled property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Time.time + time));

        public void StartCoroutine(IEnumerator routine)
        {
            // The routine then resumes once a frame whatever it yields, so a yielded wait
            // instruction does not delay it in this stub, unlike Unity.
            if (routine.MoveNext()) Host.coroutines.Add((this, routine));
        }
    }

    /// <summary>2D transform: position, z rotation and scale compose with the parent's.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        internal float localZ;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        float worldZ => (parentTransform is null ? 0 : parentTransform.worldZ) + localZ;
        public Vector3 lossyScale => parentTransform is null ? localScale : Scale(parentTransform.lossyScale, localScale);

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + Rotate(Scale(parentTransform.lossyScale, localPosition), parentTransform.worldZ);
            set
            {
                if (parentTransform is null) { localPosition = value; return; }
                Vector3 s = parentTransform.lossyScale, v = Rotate(value - parentTransform.position, -parentTransform.worldZ);
                localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
            }
        }

        public Vector3 eulerAngles { get => new Vector3(0, 0, Wrap(worldZ)); set => localZ = value.z - (worldZ - localZ); }
        public Vector3 localEulerAngles { get => new Vector3(0, 0, Wrap(localZ)); set => localZ = value.z; }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 pos = position, scale = lossyScale;
            float z = worldZ;
            parentTransform?.children.Remove(this);
            parentTransform = newParent ? newParent : null;
            parentTransform?.children.Add(this);
            if (!worldPositionStays) return;
            position = pos;
            eulerAngles = new Vector3(0, 0, z);
            Vector3 s = parentTransform is null ? Vector3.one : parentTransform.lossyScale;
            localScale = new Vector3(scale.x / s.x, scale.y / s.y, scale.z / s.z);
        }

        /// <summary>
        /// Enumerates a copy of the child list, so a loop may reparent or destroy children, as
        /// AddComponent does; Unity's enumerator reads the live children by index and can skip
        /// some.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        static float Wrap(float z) => ((z % 360) + 360) % 360;
        static Vector3 Rotate(Vector3 v, float z)
        {
            float c = Mathf.Cos(z * Mathf.Deg2Rad), s = Mathf.Sin(z * Mathf.Deg2Rad);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Equal to the local position here, whereas Unity measures it from the anchors.
        /// </summary>
        public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SerializeField : Attribute { }
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
