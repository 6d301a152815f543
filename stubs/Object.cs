// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour, MonoBehaviour
// and Transform. Only what the game's scripts call, and what a host needs to build and drive a scene.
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
        internal bool destroyed;

        /// <summary>
        /// As in Unity, a removed object compares equal to null and tests false.
        /// </summary>
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        static bool IsNull(Object o) => o is null || o.destroyed;

        /// <summary>
        /// Copies the object, its children and its components' field values into the scene, where the
        /// copy wakes. A reference to an object inside the copied hierarchy points at its copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = original.Copy(null, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in map.Values.OfType<Component>())
            {
                component.Remap(map);
            }
            Engine.Wake(copy);
            return copy;
        }

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.InScene && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        bool inScene;

        public GameObject(string name = "GameObject") : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            Attach(transform);
            Engine.objects.Add(this);
        }

        /// <summary>
        /// A prefab: a GameObject kept out of the scene, copied into it by Instantiate.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal bool InScene => transform.root.gameObject.inScene;

        /// <summary>
        /// SetActive here only wakes behaviours that have not had Awake yet; it calls no OnEnable
        /// or OnDisable, unlike Unity, which does.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = Attach(new T());
            Engine.Wake(this);
            return component;
        }

        T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        /// <summary>
        /// A tag not defined in the project gives an empty array here, or null from
        /// FindGameObjectWithTag, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.tag == tag && g.InScene && g.activeInHierarchy).ToArray();
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// Calls the named method on each MonoBehaviour of this object: how a host plays animation
        /// events, trigger contacts and visibility changes.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // When no behaviour has the method, nothing happens, unlike Unity, whose default
            // options log an error.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Call(methodName, value == null ? Array.Empty<object>() : new[] { value });
            }
        }

        internal GameObject Copy(Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (var component in components.Skip(1))
            {
                map[component] = copy.Attach(component.Clone());
            }
            foreach (var child in transform.children)
            {
                child.gameObject.Copy(copy.transform, map);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t is not null; t = t.parent)
            {
                var component = t.gameObject.GetComponent<T>();
                if (component != null)
                {
                    return component;
                }
            }
            return default;
        }

        /// <summary>
        /// A built-in component's own work each frame (the navmesh agent's movement).
        /// </summary>
        internal virtual void Tick(float deltaTime) { }

        internal virtual Component Clone() => (Component)MemberwiseClone();

        internal void Remap(Dictionary<Object, Object> map)
        {
            for (var type = GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var value = field.GetValue(this);
                    if (value is Object o && map.TryGetValue(o, out var copy))
                    {
                        field.SetValue(this, copy);
                    }
                    else if (value is Object[] array)
                    {
                        var copies = (Object[])array.Clone();
                        for (int i = 0; i < copies.Length; i++)
                        {
                            if (copies[i] is not null && map.TryGetValue(copies[i], out var element))
                            {
                                copies[i] = element;
                            }
                        }
                        field.SetValue(this, copies);
                    }
                }
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.Schedule(this, () => Call(methodName), null, time, false);
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Call(methodName));
        public void StopAllCoroutines() => Engine.StopCoroutines(this);

        internal override Component Clone()
        {
            var copy = (MonoBehaviour)base.Clone();
            copy.awoken = copy.started = false;
            return copy;
        }

        /// <summary>
        /// Calls an instance method by name, whatever its access, among those taking the arguments
        /// given; does nothing where there is none.
        /// </summary>
        internal object Call(string name, params object[] args)
        {
            var key = (GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var type = GetType(); method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                }
                methods[key] = method;
            }
            return method?.Invoke(this, args);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;

        /// <summary>
        /// Setting the parent keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                var r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root => parentTransform is null ? this : parentTransform.root;

        public Vector3 position
        {
            // There is no scale: a child's world position is the parent's position plus its
            // rotated local position, whereas Unity also applies the parent's scale.
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : parentTransform.rotation.Inverse() * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value.Normalized() : parentTransform.rotation.Inverse() * value.Normalized();
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            if ((worldPosition - position).magnitude > 0)
            {
                rotation = Quaternion.LookRotation(worldPosition - position);
            }
        }
    }
}
