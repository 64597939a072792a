// Stands in for the Unity engine: scene objects, their components and the scene they live in.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// A new GameObject is a root of the scene; objects read from a prefab are assets outside it.
    /// </summary>
    public class GameObject : Object
    {
        internal static readonly List<GameObject> s_roots = new List<GameObject>();

        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        private Transform m_transform;

        public int layer;
        /// <summary>
        /// Any string is accepted here, while Unity throws when a tag that is not defined in the
        /// project is assigned.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (inScene)
            {
                s_roots.Add(this);
            }
        }

        public Transform transform
        {
            get
            {
                return m_transform;
            }
        }

        public bool activeSelf
        {
            get
            {
                return m_activeSelf;
            }
        }

        public bool activeInHierarchy
        {
            get
            {
                return m_activeSelf && (m_transform.parent == null || m_transform.parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            m_activeSelf = value;
            // Only Awake is called here; Unity also calls OnEnable when an object becomes active
            // and OnDisable when it becomes inactive, and this stub calls neither.
            Wake(this);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// A RectTransform replaces the Transform, keeping its parent and children.
        /// </summary>
        internal Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(m_transform is RectTransform))
                {
                    RectTransform rectTransform = new RectTransform();
                    rectTransform.m_gameObject = this;
                    rectTransform.TakePlaceOf(m_transform);
                    m_components[m_components.IndexOf(m_transform)] = rectTransform;
                    m_transform = rectTransform;
                }
                return m_transform;
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            component.m_gameObject = this;
            m_components.Add(component);
            if (activeInHierarchy && IsInScene)
            {
                Awake(component);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in m_components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>
        /// This searches inactive children and inactive objects too, while Unity's
        /// GetComponentInChildren without includeInactive returns only components on active
        /// objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < m_transform.childCount; i++)
            {
                found = m_transform.GetChild(i).gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        /// <summary>
        /// The first active scene object of that name.
        /// </summary>
        public static GameObject Find(string name)
        {
            // Names are compared whole, so a path such as "Parent/Child", which Unity's Find
            // follows down the hierarchy, matches nothing here.
            foreach (GameObject gameObject in ActiveSceneObjects())
            {
                if (gameObject.name == name)
                {
                    return gameObject;
                }
            }
            return null;
        }

        internal bool IsInScene
        {
            get
            {
                Transform root = m_transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                return s_roots.Contains(root.gameObject);
            }
        }

        /// <summary>
        /// Every active object of the scene, parents before their children.
        /// </summary>
        internal static List<GameObject> ActiveSceneObjects()
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject root in s_roots)
            {
                root.CollectActive(found);
            }
            return found;
        }

        private void CollectActive(List<GameObject> found)
        {
            if (m_activeSelf)
            {
                found.Add(this);
                foreach (Transform child in m_transform.m_children)
                {
                    child.gameObject.CollectActive(found);
                }
            }
        }

        /// <summary>
        /// Calls Awake, once, on every behaviour of an active scene object at or below this one.
        /// </summary>
        internal static void Wake(GameObject gameObject)
        {
            if (gameObject.activeInHierarchy && gameObject.IsInScene)
            {
                List<GameObject> found = new List<GameObject>();
                gameObject.CollectActive(found);
                foreach (GameObject node in found)
                {
                    foreach (Component component in node.m_components.ToArray())
                    {
                        Awake(component);
                    }
                }
            }
        }

        private static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour.m_awoken)
            {
                behaviour.m_awoken = true;
                Call(behaviour, "Awake");
            }
        }

        /// <summary>
        /// Calls a behaviour's own lifecycle method, private ones included, as Unity does.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string method)
        {
            for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (info != null)
                {
                    try
                    {
                        info.Invoke(behaviour, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    }
                    return;
                }
            }
        }

        internal void MarkDestroyed()
        {
            m_destroyed = true;
            foreach (Component component in m_components)
            {
                component.m_destroyed = true;
            }
            foreach (Transform child in m_transform.m_children)
            {
                child.gameObject.MarkDestroyed();
            }
        }
    }
}
