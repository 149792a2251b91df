// A plain stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform), not Unity itself: only the members the scripts call, plus what the host needs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Clones the whole tree as a prefab is cloned: references into the original tree point at the copy.
        public static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<object, object>();
            var copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            // Only fields that directly hold an object of the tree are redirected, and all fields,
            // private ones too, are copied as they stand; Unity copies serialized fields only and
            // also redirects references inside lists and arrays.
            foreach (var c in map.Values.OfType<Component>())
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (f.GetValue(c) is object v && map.TryGetValue(v, out var other))
                        f.SetValue(c, other);
            return copy;
        }

        static GameObject CloneTree(GameObject o, Transform parent, Dictionary<object, object> map)
        {
            var g = (GameObject)o.MemberwiseClone();
            g.components = new List<Component>();
            map[o] = g;
            foreach (var c in o.components)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = g;
                g.components.Add(k);
                map[c] = k;
            }
            g.transform.children = new List<Transform>();
            g.transform.parentTransform = parent;
            (parent?.children ?? Engine.roots).Add(g.transform);
            foreach (var child in o.transform.children)
                CloneTree(child.gameObject, g.transform, map);
            return g;
        }

        /// <summary>
        /// Unlike Unity, a component passed here stays in place, and a game object leaves its
        /// parent or the roots at once rather than at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g)
            {
                g.destroyed = true;
                (g.transform.parent?.children ?? Engine.roots).Remove(g.transform);
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf = true;
        internal bool destroyed;
        internal List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            Engine.roots.Add(transform);
            foreach (var t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Depth-first in child order; inactive objects are skipped, disabled components kept.
        public T[] GetComponentsInChildren<T>() => ActiveTree().SelectMany(g => g.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> ActiveTree() =>
            activeSelf ? transform.children.SelectMany(t => t.gameObject.ActiveTree()).Prepend(this) : Enumerable.Empty<GameObject>();

        string Path => transform.parent == null ? name : transform.parent.gameObject.Path + "/" + name;

        // An active object by name or by the end of its path ("Plantacao_1/00").
        public static GameObject Find(string name) =>
            Engine.roots.SelectMany(t => t.gameObject.ActiveTree()).FirstOrDefault(g => ("/" + g.Path).EndsWith("/" + name));
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(System.Collections.IEnumerator routine) => Engine.Resume(this, routine);
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        /// <summary>
        /// World position is the plain sum of local positions up the parents; parent scale and
        /// rotation are ignored, whereas Unity applies them.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Keeps the world position, as the engine does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                (parentTransform?.children ?? Engine.roots).Remove(this);
                parentTransform = value;
                (value?.children ?? Engine.roots).Add(this);
                position = p;
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
