// Stand-in for Unity (not Unity's code): objects, components and the transform hierarchy, as the scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored: unlike Unity, adding the class adds no required component.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

        // Copies the hierarchy with new components, their serialized fields pointing inside the copy.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original.transform, null, map);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Generic fields such as List<T> keep what the new component made, and
                        // arrays of non-Object values are shared with the original; Unity copies
                        // both.
                        if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsDefined(typeof(NonSerializedAttribute)) && !field.FieldType.IsGenericType)
                            field.SetValue(pair.Value, Map(field.GetValue(pair.Key), map));
                    }
                }
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf)
                Engine.Enable(copy, true);
            return copy;
        }

        static GameObject Clone(Transform original, Transform parent, Dictionary<Object, Object> map)
        {
            // The copy keeps the original's name; Unity appends (Clone) to the root copy's name.
            var copy = new GameObject(original.name) { tag = original.gameObject.tag, active = original.gameObject.active };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.localPosition;
            copy.transform.localScale = original.localScale;
            copy.transform.rotation = original.rotation;
            map[original.gameObject] = copy;
            map[original] = copy.transform;
            foreach (var component in original.gameObject.components.Skip(1))
                map[component] = copy.AddComponent(component.GetType());
            foreach (var child in original.children)
                Clone(child, copy.transform, map);
            return copy;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object[] array)
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++)
                    copy[i] = (Object)Map(copy[i], map);
                return copy;
            }
            return value is Object o && map.TryGetValue(o, out var mapped) ? mapped : value;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            // Unlike Unity, adding to an active object calls no Awake or OnEnable; only
            // Engine.Enable calls them.
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() where T : Component => components.OfType<T>().ToArray();

        /// <summary>
        /// Searches inactive children too, unlike Unity's default, which skips them.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public void SetActive(bool value)
        {
            if (value == active)
                return;
            if (!value && activeInHierarchy)
                Engine.Enable(this, false);
            active = value;
            if (value && activeInHierarchy)
                Engine.Enable(this, true);
        }

        // A path with '/' from a root; active objects only.
        public static GameObject Find(string path)
        {
            var names = path.Split('/');
            // A name without '/' matches only root objects here, while Unity finds an active
            // object of that name at any depth.
            var found = Engine.objects.FirstOrDefault(o => o.transform.parent == null && o.active && o.name == names[0])?.transform;
            foreach (var name in names.Skip(1))
                found = found?.children.FirstOrDefault(c => c.gameObject.active && c.name == name);
            return found?.gameObject;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string tag) => gameObject.tag == tag;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    // Position = parent position + parent scale x local position; rotation is kept and turns nothing.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Transform parent
        {
            get => parentTransform;
            // Setting parent keeps localPosition, so the world position moves with the new parent;
            // Unity's parent setter keeps the world position.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        internal Vector3 lossyScale => parent == null ? localScale : Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Scale(parent.lossyScale, localPosition);
            set
            {
                var scale = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
                var offset = parent == null ? value : value - parent.position;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void Rotate(Vector3 eulers) => rotation.eulerAngles += eulers;

        static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }
}
