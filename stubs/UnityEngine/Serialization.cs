// Stand-in for the Unity engine's serializer: which fields Unity serializes, the field copy that
// Instantiate makes, and JsonUtility handed on to Newtonsoft.Json with a contract resolver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Unity's rule: public or [SerializeField] instance fields, inherited ones too, that are
        /// neither readonly nor [NonSerialized], of a type Unity can serialize.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] fields;
            if (fieldCache.TryGetValue(type, out fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializable(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        /// <summary>
        /// Nested containers pass here, since an array or List element is tested again by the same
        /// rule, so a List of Lists or an array of arrays counts as serializable; Unity's
        /// serializer skips nested and multidimensional container types.
        /// </summary>
        static bool IsSerializable(Type type)
        {
            if (type.IsArray) return IsSerializable(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(type.GetGenericArguments()[0]);
            if (type.IsPrimitive || type.IsEnum || type == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(type)) return true;
            return type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && !type.IsInterface && !type.IsAbstract;
        }

        internal static object New(Type type)
        {
            var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (var field in SerializedFields(source.GetType()))
            {
                field.SetValue(target, CopyValue(field.GetValue(source), map));
            }
        }

        /// <summary>References to objects inside the copied hierarchy point at their copies; plain
        /// serializable classes, arrays and lists are copied by value, as Unity does.</summary>
        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            var obj = value as Object;
            if (obj != null)
            {
                Object copy;
                return map.TryGetValue(obj, out copy) ? copy : obj;
            }
            var type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string) return value;
            var array = value as Array;
            if (array != null)
            {
                var newArray = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                return newArray;
            }
            var list = value as IList;
            if (list != null)
            {
                var newList = (IList)Activator.CreateInstance(type);
                foreach (var item in list) newList.Add(CopyValue(item, map));
                return newList;
            }
            var target = type.IsValueType ? RuntimeHelpers.GetUninitializedObject(type) : New(type);
            CopyFields(value, target, map);
            return target;
        }
    }

    /// <summary>Newtonsoft.Json contract that follows Unity's field rules; a Sprite is written as its name.</summary>
    internal class UnityContractResolver : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            return Serialization.SerializedFields(objectType).Cast<MemberInfo>().ToList();
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            property.Readable = true;
            property.Writable = true;
            return property;
        }

        protected override JsonObjectContract CreateObjectContract(Type objectType)
        {
            var contract = base.CreateObjectContract(objectType);
            contract.OverrideCreator = null;
            contract.CreatorParameters.Clear();
            contract.DefaultCreator = () => Serialization.New(objectType);
            contract.DefaultCreatorNonPublic = false;
            return contract;
        }

        protected override JsonConverter ResolveContractConverter(Type objectType)
        {
            // A Sprite goes to JSON as its name string and comes back as a new Sprite built from
            // that name, where Unity's JsonUtility writes an object reference as an instance id.
            if (objectType == typeof(Sprite)) return new SpriteConverter();
            return base.ResolveContractConverter(objectType);
        }

        class SpriteConverter : JsonConverter
        {
            public override bool CanConvert(Type objectType)
            {
                return objectType == typeof(Sprite);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                return reader.Value == null ? null : new Sprite((string)reader.Value);
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                writer.WriteValue(((Sprite)value).name);
            }
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        /// <summary>
        /// Json.NET here accepts any type it can build, a MonoBehaviour included, while Unity's
        /// FromJson takes only plain classes and structs and rejects types derived from
        /// UnityEngine.Object.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, settings);
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }
    }
}
