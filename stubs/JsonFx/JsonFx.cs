// Stand-in for JsonFx.Json, a JSON package not served here (not JsonFx's code): the game's readers
// and writers hand on to Newtonsoft.Json. Public fields, and public properties with a setter of
// any access, are written under their JsonName and read back; JsonIgnore leaves a member out, enums
// are written by name, and a value read into object becomes Dictionary<string, object>, an array
// (typed where all its items share a type), string, bool, int, long or double.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace JsonFx.Json
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Enum | AttributeTargets.Class)]
    public class JsonNameAttribute : Attribute
    {
        public string Name { get; private set; }
        public JsonNameAttribute(string name) { Name = name; }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class JsonIgnoreAttribute : Attribute { }

    /// <summary>Writes a type as a plain JSON value of its own making (a dictionary, an array, a number...) and reads it back.</summary>
    public abstract class JsonConverter
    {
        public abstract bool CanConvert(Type type);
        public abstract object WriteJson(Type type, object value);
        public abstract object ReadJson(Type type, object value);
    }

    public class JsonReaderSettings
    {
        internal readonly List<JsonConverter> Converters = new List<JsonConverter>();

        public void AddTypeConverter(JsonConverter converter) { Converters.Add(converter); }
    }

    public class JsonWriterSettings
    {
        internal readonly List<JsonConverter> Converters = new List<JsonConverter>();

        public bool PrettyPrint { get; set; }

        public void AddTypeConverter(JsonConverter converter) { Converters.Add(converter); }
    }

    public class JsonReader
    {
        readonly string mJson;
        readonly JsonReaderSettings mSettings;

        public JsonReader(string json, JsonReaderSettings settings)
        {
            mJson = json;
            mSettings = settings ?? new JsonReaderSettings();
        }

        /// <summary>The value read as the given type, or null where the text isn't JSON of that type.</summary>
        public object Deserialize(Type type)
        {
            try
            {
                return JsonConvert.DeserializeObject(mJson, type, Bridge.Settings(mSettings.Converters, false));
            }
            catch (Exception e) when (e is JsonException || e is ArgumentException || e is InvalidCastException)
            {
                return null;
            }
        }
    }

    public class JsonWriter
    {
        readonly StringBuilder mOutput;
        readonly JsonWriterSettings mSettings;

        public JsonWriter(StringBuilder output, JsonWriterSettings settings)
        {
            mOutput = output;
            mSettings = settings ?? new JsonWriterSettings();
        }

        public void Write(object value)
        {
            mOutput.Append(JsonConvert.SerializeObject(value, Bridge.Settings(mSettings.Converters, mSettings.PrettyPrint)));
        }
    }

    static class Bridge
    {
        public static JsonSerializerSettings Settings(List<JsonConverter> converters, bool indented)
        {
            var settings = new JsonSerializerSettings
            {
                ContractResolver = new NamesResolver(),
                Formatting = indented ? Formatting.Indented : Formatting.None,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
            };
            settings.Converters.Add(new StringEnumConverter());
            settings.Converters.Add(new PlainObjectConverter());
            foreach (JsonConverter converter in converters)
                settings.Converters.Add(new TypeConverter(converter));
            return settings;
        }

        /// <summary>An array whose items all have one type becomes an array of that type.</summary>
        static Array TypedArray(object[] items)
        {
            Type[] types = items.Select(item => item == null ? null : item.GetType()).Distinct().ToArray();
            if (types.Length != 1 || types[0] == null)
                return items;
            Array typed = Array.CreateInstance(types[0], items.Length);
            Array.Copy(items, typed, items.Length);
            return typed;
        }

        /// <summary>JSON as plain values: objects as dictionaries, arrays as arrays.</summary>
        public static object Plain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return ((JObject)token).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
                case JTokenType.Array:
                    return TypedArray(token.Select(Plain).ToArray());
                case JTokenType.Integer:
                    long number = token.Value<long>();
                    return number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : number;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }
    }

    class NamesResolver : DefaultContractResolver
    {
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            JsonNameAttribute name = member.GetCustomAttribute<JsonNameAttribute>();
            if (name != null)
                property.PropertyName = name.Name;
            if (member.GetCustomAttribute<JsonIgnoreAttribute>() != null)
                property.Ignored = true;
            // as JsonFx: a property with a setter of any access is written and read back, one with
            // none (worked out from other values) is left out
            if (member is PropertyInfo info)
            {
                property.Writable = info.GetSetMethod(true) != null;
                property.Ignored |= !property.Writable;
            }
            return property;
        }
    }

    class PlainObjectConverter : Newtonsoft.Json.JsonConverter
    {
        public override bool CanConvert(Type objectType) { return objectType == typeof(object); }
        public override bool CanWrite { get { return false; } }
        public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return Bridge.Plain(JToken.ReadFrom(reader));
        }
        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer) { throw new NotSupportedException(); }
    }

    class TypeConverter : Newtonsoft.Json.JsonConverter
    {
        readonly JsonConverter mConverter;

        public TypeConverter(JsonConverter converter) { mConverter = converter; }

        public override bool CanConvert(Type objectType) { return mConverter.CanConvert(objectType); }

        public override object ReadJson(Newtonsoft.Json.JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return mConverter.ReadJson(objectType, Bridge.Plain(JToken.ReadFrom(reader)));
        }

        public override void WriteJson(Newtonsoft.Json.JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, mConverter.WriteJson(value.GetType(), value));
        }
    }
}
