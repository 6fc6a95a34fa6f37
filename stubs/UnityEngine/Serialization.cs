// Stand-in for Unity's serialization, as Instantiate and asset loading use it: which fields are
// serialized (public or [SerializeField], of a serializable type), and the copy of a GameObject
// hierarchy with its components' serialized data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        private static readonly Dictionary<Type, FieldInfo[]> FieldsCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// The serialized fields of a type and its bases, up to the engine's own Object.
        /// </summary>
        public static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] result;
            if (!FieldsCache.TryGetValue(type, out result))
            {
                var fields = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                {
                    fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType)));
                }
                FieldsCache[type] = result = fields.ToArray();
            }
            return result;
        }

        public static FieldInfo FindField(Type type, string name)
        {
            return SerializedFields(type).FirstOrDefault(f => f.Name == name);
        }

        private static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            // Here an array or list whose elements are themselves arrays or lists still counts as
            // serialized, while Unity does not serialize such nested collections.
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0]);
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        /// <summary>
        /// As Unity reads an asset, no serialized field of a string, array, list or serializable
        /// class is left null: it is empty (to a nesting depth of 7).
        /// </summary>
        public static void FillNulls(object target, int depth = 0)
        {
            if (depth > 7)
            {
                return;
            }
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                Type t = f.FieldType;
                if (t.IsPrimitive || t.IsEnum || t.IsValueType || typeof(Object).IsAssignableFrom(t))
                {
                    continue;
                }
                object value = f.GetValue(target);
                if (value == null)
                {
                    value = t == typeof(string) ? string.Empty
                        : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
                        : t.IsAbstract || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null ? null
                        : Activator.CreateInstance(t, true);
                    f.SetValue(target, value);
                }
                var list = value as IList;
                if (list != null)
                {
                    foreach (object item in list)
                    {
                        if (item != null && !(item is string) && !(item is Object) && !item.GetType().IsValueType)
                        {
                            FillNulls(item, depth + 1);
                        }
                    }
                }
                else if (value != null && !(value is string))
                {
                    FillNulls(value, depth + 1);
                }
            }
        }

        /// <summary>
        /// Copies the whole GameObject of the original (a GameObject or a component) and returns
        /// the copy of the original. Asset copies stay assets and get no Awake.
        /// </summary>
        public static Object Clone(Object original, bool asAsset)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyTree(source, map, pairs, asAsset);
            foreach (KeyValuePair<Component, Component> pair in pairs)
            {
                var receiver = pair.Key as ISerializationCallbackReceiver;
                if (receiver != null)
                {
                    receiver.OnBeforeSerialize();
                }
                CopyFields(pair.Key, pair.Value, map);
                receiver = pair.Value as ISerializationCallbackReceiver;
                if (receiver != null)
                {
                    receiver.OnAfterDeserialize();
                }
            }
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs, bool asAsset)
        {
            var copy = new GameObject(source.name);
            copy.isAsset = asAsset;
            copy.activeSelfValue = source.activeSelfValue;
            copy.tag = source.tag;
            map[source] = copy;
            foreach (Component c in source.components)
            {
                Component cc = c is Transform ? copy.transform : (Component)Activator.CreateInstance(c.GetType(), true);
                if (!(c is Transform))
                {
                    cc.gameObject = copy;
                    copy.components.Add(cc);
                }
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map, pairs, asAsset);
                childCopy.transform.SetParentQuietly(copy.transform);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), map));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            // A null field stays null in the copy, while Unity's Instantiate goes through its
            // serializer, which writes no null for a serializable class field and so gives the
            // clone an empty instance there.
            if (value == null)
            {
                return null;
            }
            var o = value as Object;
            if (!ReferenceEquals(o, null))
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string)
            {
                return value;
            }
            var array = value as Array;
            if (array != null)
            {
                Array arrayCopy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return arrayCopy;
            }
            var list = value as IList;
            if (list != null)
            {
                var listCopy = (IList)Activator.CreateInstance(t);
                foreach (object item in list)
                {
                    listCopy.Add(CopyValue(item, map));
                }
                return listCopy;
            }
            // The copy keeps the value's runtime class, so an instance of a derived class stays
            // derived, while Unity without SerializeReference stores the field as its declared
            // type and drops the derived part.
            object copy = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(t, true)
                : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, copy, map);
            return copy;
        }
    }
}
