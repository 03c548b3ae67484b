using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Syncfusion.Dashboard.JavaScript.Shared.Serializer
{
    /// <summary>
    /// Names the JSON key of a model property. The models carry these attributes; SerializeObject
    /// hands them on to Newtonsoft.Json.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class JsonPropertyAttribute : Attribute
    {
        public JsonPropertyAttribute()
        {
        }

        public JsonPropertyAttribute(string propertyName)
        {
            PropertyName = propertyName;
        }

        public string PropertyName { get; set; }
    }

    /// <summary>
    /// Names the converter that writes a model property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Enum, AllowMultiple = false)]
    public class JsonConverterAttribute : Attribute
    {
        public JsonConverterAttribute(Type converterType)
        {
            ConverterType = converterType;
        }

        public Type ConverterType { get; private set; }
    }

    /// <summary>
    /// Writes an enum by its name.
    /// </summary>
    public class StringEnumConverter : Newtonsoft.Json.Converters.StringEnumConverter
    {
    }

    /// <summary>
    /// Serializes a widget model to the JSON options of its client plugin: keys from the
    /// JsonProperty attributes, enums through their converters, and no property that is null or
    /// still at its DefaultValue.
    /// </summary>
    public class SerializeObject
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new ModelContractResolver(),
            DefaultValueHandling = DefaultValueHandling.Ignore,
            NullValueHandling = NullValueHandling.Ignore,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        public string SerializeToJson(object model)
        {
            return JsonConvert.SerializeObject(model, settings);
        }

        private class ModelContractResolver : DefaultContractResolver
        {
            public ModelContractResolver()
            {
                NamingStrategy = new CamelCaseNamingStrategy();
            }

            protected override JsonContract CreateContract(Type objectType)
            {
                // The models carry ExpandableObjectConverter for the designers; they are written as objects.
                JsonContract contract = base.CreateContract(objectType);
                if (contract is JsonStringContract && objectType.GetCustomAttribute<System.ComponentModel.TypeConverterAttribute>(true) != null
                    && Type.GetType(objectType.GetCustomAttribute<System.ComponentModel.TypeConverterAttribute>(true).ConverterTypeName) == typeof(System.ComponentModel.ExpandableObjectConverter))
                    return CreateObjectContract(objectType);
                return contract;
            }

            protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
            {
                // A name that is declared twice (a member hidden with "new") keeps the most derived one.
                IList<JsonProperty> properties = base.CreateProperties(type, memberSerialization)
                    .GroupBy(p => p.PropertyName).Select(g => g.First()).ToList();
                // A model may decide through ShouldSerialize<Name> for a property of its base class.
                foreach (JsonProperty property in properties)
                {
                    MethodInfo shouldSerialize = type.GetMethod("ShouldSerialize" + property.UnderlyingName, Type.EmptyTypes);
                    if (shouldSerialize != null && shouldSerialize.ReturnType == typeof(bool) && shouldSerialize.DeclaringType != property.DeclaringType)
                        property.ShouldSerialize = o => (bool)shouldSerialize.Invoke(o, null);
                }
                return properties;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                var name = member.GetCustomAttribute<JsonPropertyAttribute>(true);
                if (name != null && !string.IsNullOrEmpty(name.PropertyName))
                    property.PropertyName = name.PropertyName;
                var converter = member.GetCustomAttribute<JsonConverterAttribute>(true);
                if (converter != null)
                    property.Converter = (JsonConverter)Activator.CreateInstance(converter.ConverterType);
                // An options object holding only defaults is left out like any other default.
                if (property.ShouldSerialize == null && property.PropertyType.IsClass && property.PropertyType != typeof(string)
                    && !typeof(System.Collections.IEnumerable).IsAssignableFrom(property.PropertyType))
                {
                    IValueProvider value = property.ValueProvider;
                    property.ShouldSerialize = o => JsonConvert.SerializeObject(value.GetValue(o), settings) != "{}";
                }
                return property;
            }
        }
    }

    /// <summary>
    /// Holds the serializer that the host program sets for the widgets' data.
    /// </summary>
    public static class DataManagerConverter
    {
        public static object Serializer { get; set; }
    }

    /// <summary>
    /// Helpers of the models' ShouldSerialize methods.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// True when both objects hold equal values in every public readable property, nested
        /// option objects and lists compared the same way.
        /// </summary>
        public static bool PropertyCompare<T>(T first, T second)
        {
            return Same(first, second);
        }

        private static bool Same(object first, object second)
        {
            if (first == null || second == null)
                return ReferenceEquals(first, second);
            Type type = first.GetType();
            if (type != second.GetType())
                return false;
            if (!type.IsClass || first is string)
                return Equals(first, second);
            if (first is System.Collections.IEnumerable)
            {
                var left = ((System.Collections.IEnumerable)first).Cast<object>().ToList();
                var right = ((System.Collections.IEnumerable)second).Cast<object>().ToList();
                return left.Count == right.Count && left.Zip(right, Same).All(equal => equal);
            }
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.GetIndexParameters().Length == 0 && !Same(property.GetValue(first), property.GetValue(second)))
                    return false;
            }
            return true;
        }
    }
}
