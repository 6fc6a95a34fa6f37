// Stand-in for UnityEngine.Object, the base of every engine object: Unity's "fake null" (a
// destroyed object equals null and is false as a bool), Destroy, Instantiate and the object finds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            if (IsNull(x) || IsNull(y))
            {
                return IsNull(x) && IsNull(y);
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            return other == null ? destroyed : ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name;
        }

        public static void Destroy(Object obj)
        {
            DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
            {
                return;
            }
            if (obj is GameObject)
            {
                ((GameObject)obj).DestroyTree();
            }
            else if (obj is Component)
            {
                ((Component)obj).DestroyComponent();
            }
            else
            {
                obj.destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.keptOnLoad = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Instantiate((Object)original);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T clone = Instantiate(original);
            GameObject go = clone as GameObject ?? (clone as Component).gameObject;
            go.transform.SetParent(parent, false);
            return clone;
        }

        /// <summary>
        /// Clones the original's whole GameObject with its children and components. References that
        /// point into the original hierarchy point into the clone; serialized data is copied. The
        /// clone's active components get Awake and OnEnable.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            Object clone = Serialization.Clone(original, false);
            GameObject go = clone as GameObject ?? ((Component)clone).gameObject;
            go.name = go.name + "(Clone)";
            go.RefreshState();
            return clone;
        }

        /// <summary>
        /// The active scene objects of that type (assets and inactive objects are left out).
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var result = new List<T>();
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.destroyed || go.isAsset || !go.activeInHierarchy)
                {
                    continue;
                }
                if (go is T)
                {
                    result.Add(go as T);
                }
                foreach (Component c in go.components)
                {
                    if (c is T && (!(c is Behaviour) || ((Behaviour)c).enabled))
                    {
                        result.Add(c as T);
                    }
                }
            }
            return result.ToArray();
        }
    }
}
