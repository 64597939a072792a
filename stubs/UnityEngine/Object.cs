// Stands in for the Unity engine: the base of everything the engine owns, and its copying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A destroyed object compares equal to null and converts to false, as in Unity.
    /// </summary>
    public class Object
    {
        internal bool m_destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object obj)
        {
            return obj != null;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aIsNull = a is null || a.m_destroyed;
            bool bIsNull = b is null || b.m_destroyed;
            return aIsNull || bIsNull ? aIsNull && bIsNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Instantiate(original, null);
        }

        /// <summary>
        /// A GameObject or Component is copied with its whole hierarchy, placed under parent (or at
        /// the scene's root) and woken; any other object is copied plainly.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = CopyNode(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            root.name = source.name + "(Clone)";
            root.transform.SetParent(parent);
            return (T)map[original];
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform transform = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
            transform.position = position;
            transform.rotation = rotation;
            return copy;
        }

        private static GameObject CopyNode(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.m_activeSelf = source.activeSelf;
            map[source] = copy;
            foreach (Component component in source.m_components)
            {
                map[component] = copy.AddComponent(component.GetType());
            }
            foreach (Transform child in source.transform.m_children)
            {
                CopyNode(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(object source, object copy, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo field in source.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                field.SetValue(copy, CopyValue(field.GetValue(source), map));
            }
        }

        /// <summary>
        /// References into the copied hierarchy point at their copies, lists are copied, and other
        /// plain objects get fresh instances with their public fields copied, so that no runtime
        /// listener comes along.
        /// </summary>
        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object mapped) ? mapped : obj;
            }
            if (value == null || value is string || value.GetType().IsValueType || value is Delegate)
            {
                return value;
            }
            object copy = Activator.CreateInstance(value.GetType());
            if (value is IList list)
            {
                foreach (object item in list)
                {
                    ((IList)copy).Add(CopyValue(item, map));
                }
                return copy;
            }
            CopyFields(value, copy, map);
            return copy;
        }

        /// <summary>
        /// Destroys at once: a destroyed GameObject leaves its parent, and it and everything under it
        /// compare equal to null from then on.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.transform.Detach();
                gameObject.MarkDestroyed();
            }
            else if (obj is Component component)
            {
                component.gameObject.m_components.Remove(component);
                component.m_destroyed = true;
            }
            else if (obj is not null)
            {
                obj.m_destroyed = true;
            }
        }
    }
}
