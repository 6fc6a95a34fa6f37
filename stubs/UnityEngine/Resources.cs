// Stand-in for UnityEngine.Resources: Load builds an asset GameObject once from
// Resources/<path>.json beside the program and caches it. The format:
// { "name": "X", "active": true, "components": [ { "type": "TypeName", "field": value, ... } ],
//   "children": [ { ...same shape... }, { "prefab": "Other/Asset" } ] }
// A field of an engine object type takes a path inside the asset ("" is its root), "res:Path" for
// another asset, or, for art (Sprite, AudioClip), a blank placeholder of that name. An event field
// (Button.onClick, ...) takes the calls that the inspector wires:
// [ { "target": "path", "method": "Handler", "argument": "path or literal" } ].
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, GameObject> Cache = new Dictionary<string, GameObject>();

        public static T Load<T>(string path) where T : Object
        {
            GameObject go = Load(path) as GameObject;
            if (go == null || typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object))
            {
                return go as T;
            }
            // Every asset here is a GameObject, so a type such as Sprite or TextAsset is looked up
            // with GetComponent on the loaded object, while Unity's Resources.Load loads such
            // assets directly.
            return go.GetComponent(typeof(T)) as T;
        }

        public static Object Load(string path)
        {
            GameObject asset;
            if (Cache.TryGetValue(path, out asset) && asset != null)
            {
                return asset;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file))
            {
                return null;
            }
            var pending = new List<KeyValuePair<Component, JObject>>();
            asset = Build(JObject.Parse(File.ReadAllText(file)), null, pending);
            var serializer = JsonSerializer.Create(new JsonSerializerSettings
            {
                ContractResolver = new FieldResolver(),
                ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                Converters = { new ObjectReferenceConverter(asset), new EventConverter(asset) }
            });
            foreach (KeyValuePair<Component, JObject> entry in pending)
            {
                foreach (JProperty property in entry.Value.Properties().Where(p => p.Name != "type"))
                {
                    FieldInfo field = Serialization.FindField(entry.Key.GetType(), property.Name);
                    if (field == null)
                    {
                        // A JSON property that matches no serialized field makes the load fail
                        // here, while Unity quietly drops serialized data whose field no longer
                        // exists.
                        throw new InvalidDataException(path + ": " + entry.Key.GetType() + " has no serialized field " + property.Name);
                    }
                    field.SetValue(entry.Key, property.Value.ToObject(field.FieldType, serializer));
                }
                Serialization.FillNulls(entry.Key);
                var receiver = entry.Key as ISerializationCallbackReceiver;
                if (receiver != null)
                {
                    receiver.OnAfterDeserialize();
                }
            }
            Cache[path] = asset;
            return asset;
        }

        private static GameObject Build(JObject node, Transform parent, List<KeyValuePair<Component, JObject>> pending)
        {
            GameObject go;
            if (node["prefab"] != null)
            {
                string prefabPath = (string)node["prefab"];
                Object prefab = Load(prefabPath);
                if (prefab == null)
                {
                    throw new InvalidDataException("Nested prefab not found: " + prefabPath);
                }
                go = (GameObject)Serialization.Clone(prefab, true);
                go.name = (string)node["name"] ?? go.name;
            }
            else
            {
                go = new GameObject((string)node["name"] ?? "GameObject");
                go.isAsset = true;
                go.activeSelfValue = (bool?)node["active"] ?? true;
                foreach (JObject c in node["components"] ?? new JArray())
                {
                    string typeName = (string)c["type"];
                    Type type = FindType(typeName);
                    if (type == null)
                    {
                        // A component type that cannot be found makes the whole load fail here,
                        // while Unity keeps a missing-script entry and still loads the rest of the
                        // object.
                        throw new InvalidDataException("Unknown component type " + typeName);
                    }
                    Component component = type == typeof(Transform) ? go.transform : go.AddComponent(type);
                    pending.Add(new KeyValuePair<Component, JObject>(component, c));
                }
                foreach (JObject child in node["children"] ?? new JArray())
                {
                    Build(child, go.transform, pending);
                }
            }
            if (parent != null)
            {
                go.transform.SetParentQuietly(parent);
            }
            return go;
        }

        private static Type FindType(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
        }

        /// <summary>
        /// Unity's serialization rules for asset data: serialized fields only, by their names.
        /// </summary>
        private class FieldResolver : DefaultContractResolver
        {
            /// <summary>
            /// A serializable class of the game's is read by its fields, even when it is also a
            /// collection.
            /// </summary>
            protected override JsonContract CreateContract(Type objectType)
            {
                bool gameCollection = typeof(System.Collections.IEnumerable).IsAssignableFrom(objectType) && !objectType.IsArray
                    && objectType.IsDefined(typeof(SerializableAttribute), false) && (objectType.Namespace == null || !objectType.Namespace.StartsWith("System"));
                return gameCollection ? CreateObjectContract(objectType) : base.CreateContract(objectType);
            }

            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                return Serialization.SerializedFields(objectType).Cast<MemberInfo>().ToList();
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                property.PropertyName = member.Name;
                property.Ignored = false;
                property.Readable = true;
                property.Writable = true;
                return property;
            }
        }

        /// <summary>
        /// A converter that only reads: assets are never written.
        /// </summary>
        private abstract class ReadConverter : JsonConverter
        {
            public override bool CanWrite
            {
                get { return false; }
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Reads a reference to an engine object: a path in the asset being built, another asset,
        /// or a placeholder for art.
        /// </summary>
        private class ObjectReferenceConverter : ReadConverter
        {
            private readonly GameObject _root;

            public ObjectReferenceConverter(GameObject root)
            {
                _root = root;
            }

            public override bool CanConvert(Type objectType)
            {
                return typeof(Object).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JToken token = JToken.Load(reader);
                if (token.Type == JTokenType.Null)
                {
                    return null;
                }
                if (objectType != typeof(GameObject) && objectType != typeof(Object) && !typeof(Component).IsAssignableFrom(objectType))
                {
                    var art = (Object)Activator.CreateInstance(objectType, true);
                    if (token is JObject)
                    {
                        serializer.Populate(token.CreateReader(), art);
                        art.name = (string)token["name"];
                    }
                    else
                    {
                        art.name = (string)token;
                    }
                    return art;
                }
                string path = (string)token;
                Transform found = FindPath(_root, path);
                Object result = found == null ? null
                    : objectType == typeof(GameObject) || objectType == typeof(Object) ? found.gameObject
                    : (Object)found.GetComponent(objectType);
                if (result == null)
                {
                    // A reference that names nothing makes the load fail in this stub, while Unity
                    // loads a broken reference as one that compares equal to null.
                    throw new InvalidDataException("No " + objectType.Name + " at \"" + path + "\" in " + _root.name);
                }
                return result;
            }
        }

        private static Transform FindPath(GameObject root, string path)
        {
            if (path.StartsWith("res:"))
            {
                var asset = Load(path.Substring(4)) as GameObject;
                return asset == null ? null : asset.transform;
            }
            return root.transform.Find(path);
        }

        /// <summary>
        /// Reads an event's wired calls: the target is the component on the target object that
        /// has the method, else the object itself (SetActive); an argument of an engine object type is a path like any other.
        /// </summary>
        private class EventConverter : ReadConverter
        {
            private readonly GameObject _root;

            public EventConverter(GameObject root)
            {
                _root = root;
            }

            public override bool CanConvert(Type objectType)
            {
                return typeof(UnityEventBase).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                var result = (UnityEventBase)Activator.CreateInstance(objectType, true);
                foreach (JObject call in JArray.Load(reader))
                {
                    string path = (string)call["target"], method = (string)call["method"];
                    Transform target = FindPath(_root, path);
                    Object component = target == null ? null
                        : target.GetComponents<Component>().Cast<Object>().Concat(new Object[] { target.gameObject })
                            .FirstOrDefault(c => PersistentCall.FindMethod(c.GetType(), method) != null);
                    if (component == null)
                    {
                        throw new InvalidDataException("No " + method + " at \"" + path + "\" in " + _root.name);
                    }
                    var persistent = new PersistentCall { target = component, methodName = method };
                    JToken argument = call["argument"];
                    Type parameter = PersistentCall.FindMethod(component.GetType(), method).GetParameters().Select(p => p.ParameterType).FirstOrDefault();
                    if (argument != null && parameter != null && typeof(Object).IsAssignableFrom(parameter))
                    {
                        persistent.objectArgument = (Object)argument.ToObject(parameter, serializer);
                    }
                    else if (argument != null)
                    {
                        persistent.argument = (string)argument;
                    }
                    result.m_PersistentCalls.Add(persistent);
                }
                return result;
            }
        }
    }
}
