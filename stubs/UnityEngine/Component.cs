// Stands in for the Unity engine: components, behaviours and the transform hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get
            {
                return m_gameObject;
            }
        }

        public Transform transform
        {
            get
            {
                return m_gameObject.transform;
            }
        }

        public override string name
        {
            get
            {
                return m_gameObject.name;
            }
            set
            {
                m_gameObject.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public bool CompareTag(string tag)
        {
            return m_gameObject.CompareTag(tag);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so setting it calls no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
    }

    /// <summary>
    /// Awake, Start and Update are found by name and called by the engine.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        /// <summary>
        /// Plain fields here, so moving a parent leaves its children's values unchanged, unlike
        /// Unity, where these are world values that follow the parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation;

        public Transform parent
        {
            get
            {
                return m_parent;
            }
            set
            {
                SetParent(value);
            }
        }

        public int childCount
        {
            get
            {
                return m_children.Count;
            }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        /// <summary>
        /// A null parent makes the object a root of the scene.
        /// </summary>
        public void SetParent(Transform parent)
        {
            Detach();
            m_parent = parent;
            if (parent == null)
            {
                GameObject.s_roots.Add(gameObject);
            }
            else
            {
                parent.m_children.Add(this);
            }
            GameObject.Wake(gameObject);
        }

        internal void Detach()
        {
            if (m_parent == null)
            {
                GameObject.s_roots.Remove(gameObject);
            }
            else
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = null;
        }

        internal void TakePlaceOf(Transform old)
        {
            position = old.position;
            rotation = old.rotation;
            m_parent = old.m_parent;
            if (m_parent != null)
            {
                m_parent.m_children[m_parent.m_children.IndexOf(old)] = this;
            }
            foreach (Transform child in old.m_children)
            {
                child.m_parent = this;
                m_children.Add(child);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;

        /// <summary>
        /// Its sizeDelta when set, else its parent's rect, and the screen's at the root.
        /// </summary>
        public Rect rect
        {
            get
            {
                if (sizeDelta.x != 0 || sizeDelta.y != 0)
                {
                    // x and y stay 0 in this stub, while Unity offsets the rect by its pivot.
                    return new Rect(0, 0, sizeDelta.x, sizeDelta.y);
                }
                RectTransform parentRect = parent as RectTransform;
                return parentRect != null ? parentRect.rect : new Rect(0, 0, Screen.width, Screen.height);
            }
        }
    }
}
