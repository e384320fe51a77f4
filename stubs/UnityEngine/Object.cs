// Stand-in for the Unity engine: Object, the base of everything in a scene. Instantiate clones a
// whole hierarchy with its components; Destroy takes effect at the end of the frame (see Host).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// False for null and for an object that has been destroyed, as in Unity.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static Object Instantiate(Object original)
        {
            GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Clone(source, map);
            foreach (Object clone in map.Values)
            {
                if (clone is Component)
                {
                    Remap(clone, map);
                }
            }
            Host.Wake(copy);
            return map[original];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is Component ? ((Component)copy).transform : ((GameObject)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(map.Count == 0 ? source.name + "(Clone)" : source.name);
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                clone.awake = false;
                clone.started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform)
            {
                Transform childCopy = Clone(child.gameObject, map).transform;
                childCopy.SetParentLocal(copy.transform);
            }
            return copy;
        }

        /// <summary>
        /// Fields that point into the cloned hierarchy point into the copy, as in Unity.
        /// </summary>
        static void Remap(Object clone, Dictionary<Object, Object> map)
        {
            for (Type t = clone.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Object value = f.GetValue(clone) as Object;
                    if (value != null && map.ContainsKey(value))
                    {
                        f.SetValue(clone, map[value]);
                    }
                }
            }
        }

        public static void Destroy(Object obj)
        {
            Host.Destroy(obj);
        }

        /// <summary>
        /// Every active component of type T in the scene.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Host.objects)
            {
                // Takes at most one component per object through GetComponent, unlike Unity, which
                // returns every matching component, several on one object included.
                T c = go.inScene && go.activeInHierarchy ? go.GetComponent<T>() : null;
                if (c != null)
                {
                    found.Add(c);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Does nothing in this stub; in Unity it keeps the target alive when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public override string ToString()
        {
            return name;
        }
    }
}
