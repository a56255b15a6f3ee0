// Stand-in for UnityEngine.JsonUtility (Unity engine), through Newtonsoft.Json with Unity's field rules.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) => obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, UnityJson.Settings);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
            object o = Clone.New(type);
            JsonConvert.PopulateObject(json, o, UnityJson.Settings);
            return o;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite) => JsonConvert.PopulateObject(json, objectToOverwrite, UnityJson.Settings);
    }

    internal sealed class UnityJson : DefaultContractResolver
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityJson(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };

        private static readonly ObjRef objRef = new ObjRef();

        protected override List<MemberInfo> GetSerializableMembers(Type t) => Clone.Fields(t).ConvertAll(f => (MemberInfo)f);

        protected override JsonObjectContract CreateObjectContract(Type t)
        {
            JsonObjectContract c = base.CreateObjectContract(t);
            if (c.DefaultCreator == null && !t.IsAbstract) c.DefaultCreator = () => Clone.New(t);
            return c;
        }

        protected override JsonProperty CreateProperty(MemberInfo m, MemberSerialization ms)
        {
            JsonProperty p = base.CreateProperty(m, ms);
            p.Readable = p.Writable = true;
            Type t = p.PropertyType;
            if (typeof(Object).IsAssignableFrom(t)) p.Converter = objRef;
            else if ((t.IsArray && typeof(Object).IsAssignableFrom(t.GetElementType())) ||
                     (Clone.IsList(t) && typeof(Object).IsAssignableFrom(t.GetGenericArguments()[0]))) p.ItemConverter = objRef;
            return p;
        }

        // A UnityEngine.Object field is written as its name and read back from a name (see Resources.Resolve)
        // or from an inline object with "$type".
        private sealed class ObjRef : JsonConverter
        {
            public override bool CanConvert(Type t) => typeof(Object).IsAssignableFrom(t);

            public override void WriteJson(JsonWriter w, object value, JsonSerializer s)
            {
                // Object references are written as the object's name, or as null, unlike Unity's
                // JsonUtility, which writes them as an instance ID.
                if (value is Object o && o) w.WriteValue(o.name); else w.WriteNull();
            }

            public override object ReadJson(JsonReader r, Type t, object existing, JsonSerializer s)
            {
                switch (r.TokenType)
                {
                    case JsonToken.String: return Resources.Resolve((string)r.Value, t);
                    case JsonToken.StartObject: return Resources.FromJObject(JObject.Load(r), t, null);
                    default: r.Skip(); return null;
                }
            }
        }
    }
}
