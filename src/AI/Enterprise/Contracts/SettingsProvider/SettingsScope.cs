/*
 * Holds settings for one AuthScopeType as a name-to-value map whose allowed names and value types
 * come from a static scheme, where only Common has entries. GetProperty<T> checks a name and type
 * against that scheme before casting the stored value. A private MessagePack formatter and a
 * private Json.NET converter, attached by the class attributes, apply the same scheme. Writing
 * throws on a scope the scheme lacks, an unknown name or a value of another runtime type. Reading
 * rebuilds each value as the type the scheme lists, so typed lookups succeed after a round trip.
 */
using MessagePack;
using MessagePack.Formatters;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AI.Enterprise.Contracts.SettingsProvider
{
    /// <summary>
    /// The custom formatter takes over MessagePack handling, writing the same two-element order
    /// that Key(0) and Key(1) describe.
    /// </summary>
    [MessagePackObject]
    [MessagePackFormatter(typeof(SettingsScopeFormatter))]
    [JsonConverter(typeof(SettingsScopeConverter))]
    public sealed class SettingsScope
    {
        #region Nested Types

        /// <summary>
        /// Scheme entry: a setting name and the exact CLR type its value must have; the
        /// one-argument constructor defaults the type to string.
        /// </summary>
        public sealed class SettingProperty
        {
            #region Properties
            public string Name { get; }

            public Type Type { get; }
            #endregion Properties

            #region Constructors
            public SettingProperty(string name): this(name, typeof(string))
            {
            }

            public SettingProperty(string name, Type type)
            {
                Name = name;
                Type = type;
            }
            #endregion Constructors
        }
        #endregion Nested Types

        #region Properties
        /// <summary>
        /// Both serializers write this as a number: MessagePack as a single byte, and JSON as an
        /// integer that is read back through a byte cast, so scope values must fit in 0–255.
        /// </summary>
        [Key(0)]
        public AuthScopeType Scope { get; }

        /// <summary>
        /// The constructor checks neither names nor types here; those checks happen in GetProperty
        /// and while serializing.
        /// </summary>
        [Key(1)]
        public IReadOnlyDictionary<string, object> Properties { get; }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// Builds the scheme once per type; ConnectionString uses the one-argument SettingProperty
        /// constructor, so its value must be a string, while the other three must be instances of
        /// exactly the listed classes.
        /// </summary>
        static SettingsScope()
        {
            SettingsScopeScheme = new Dictionary<AuthScopeType, IReadOnlyCollection<SettingProperty>>
            {
                [AuthScopeType.Common] = new[]
                {
                    new SettingProperty("ConnectionString"),
                    new SettingProperty("QueueSettings", typeof(QueueSettings)),
                    new SettingProperty("LicenseSettings", typeof(LicenseSettings)),
                    new SettingProperty("CveFeedProxySettings", typeof(BaseCveFeedSettings))
                }
            };
        }

        /// <summary>
        /// Keeps the given dictionary reference as is, so later changes to that dictionary show
        /// through Properties.
        /// </summary>
        public SettingsScope(AuthScopeType scope, IReadOnlyDictionary<string, object> properties)
        {
            Scope = scope;
            Properties = properties;
        }
        #endregion Constructors

        #region Public methods
        /// <summary>
        /// Returns the scheme list for the scope, or an empty array for a scope the scheme omits,
        /// so callers never get null.
        /// </summary>
        public static IReadOnlyCollection<SettingProperty> GetProperties(AuthScopeType scopeType)
        {
            if (SettingsScopeScheme.TryGetValue(scopeType, out var properties))
            {
                return properties;
            }

            return Array.Empty<SettingProperty>();
        }

        /// <summary>
        /// Example on a Common scope: GetProperty&lt;QueueSettings&gt;("QueueSettings") returns the
        /// stored object, while GetProperty&lt;object&gt;("QueueSettings") throws ArgumentException
        /// because the type must match exactly. An unknown name throws ArgumentException, and a
        /// listed name absent from Properties throws InvalidOperationException.
        /// </summary>
        public T GetProperty<T>(string propertyName)
        {
            // Name matching is case-sensitive, and unlike GetProperties the indexer throws
            // KeyNotFoundException when Scope has no scheme entry.
            var property = SettingsScopeScheme[Scope].FirstOrDefault(x => x.Name == propertyName);

            if (property is null)
            {
                throw new ArgumentException($"Unknown property name \"{propertyName}\" for settings scope \"{Scope}\".", nameof(propertyName));
            }

            if (property.Type != typeof(T))
            {
                throw new ArgumentException($"Invalid property type \"{typeof(T).Name}\" for property name \"{propertyName}\".", nameof(T));
            }

            if (Properties.TryGetValue(propertyName, out var value))
            {
                // A stored null casts to null for reference types.
                return (T)value;
            }

            throw new InvalidOperationException($"Can't find property \"{propertyName}\" in scope \"{Scope}\".");
        }
        #endregion Public methods

        #region Private methods
        /// <summary>
        /// Maps each scope to its allowed settings; it is assigned once in the static constructor
        /// and shared by GetProperty and both serializers.
        /// </summary>
        private static readonly IReadOnlyDictionary<AuthScopeType, IReadOnlyCollection<SettingProperty>> SettingsScopeScheme;

        private class SettingsScopeFormatter : IMessagePackFormatter<SettingsScope>
        {
            #region Public methods
            public void Serialize(ref MessagePackWriter writer, SettingsScope value, MessagePackSerializerOptions options)
            {
                // Layout: a two-element array holding the scope byte, then a map from setting name
                // to value.
                writer.WriteArrayHeader(2);

                writer.Write((byte)value.Scope);

                if (SettingsScopeScheme.TryGetValue(value.Scope, out var properties))
                {
                    // The map header count is Properties.Count, matching the one entry written per
                    // item below.
                    writer.WriteMapHeader(value.Properties.Count);

                    // The name-to-type lookup is rebuilt on every call; ToDictionary would throw
                    // if the scheme listed a name twice.
                    var orderedProperties = properties.ToDictionary(x => x.Name, x => x.Type);

                    foreach (var item in value.Properties)
                    {
                        writer.Write(item.Key);

                        // Accepts null for any listed name; otherwise the runtime type must equal
                        // the scheme type exactly, so a subclass instance is rejected.
                        if (orderedProperties.TryGetValue(item.Key, out var type) &&
                           (item.Value is null || item.Value.GetType() == type))
                        {
                            if (type == typeof(string))
                            {
                                writer.Write((string)item.Value);
                            }
                            else
                            {
                                // Non-string values go through the general serializer with the
                                // caller's options.
                                MessagePackSerializer.Serialize(ref writer, item.Value, options);
                            }
                        }
                        else
                        {
                            throw new ArgumentException($"Cant't find mapped setting type \"{item.Key}\".");
                        }
                    }
                }
                else
                {
                    throw new ArgumentException($"Cant't find mapped scope type \"{value.Scope}\".");
                }
            }

            public SettingsScope Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
            {
                // The array count is read but not compared; the code assumes the two-element
                // layout that Serialize writes.
                reader.ReadArrayHeader();

                var scopeType = (AuthScopeType)reader.ReadByte();

                if (SettingsScopeScheme.TryGetValue(scopeType, out var properties))
                {
                    var propertiesCount = reader.ReadMapHeader();

                    // Capacity comes from the map header; Add below throws if the same key appears
                    // twice.
                    var scopeProperties = new Dictionary<string, object>(propertiesCount);

                    var propertySchemeMap = properties.ToDictionary(x => x.Name, x => x.Type);

                    for (var i = 0; i < propertiesCount; ++i)
                    {
                        var key = reader.ReadString();

                        if (propertySchemeMap.TryGetValue(key, out var type))
                        {
                            object value = null;

                            if (type == typeof(string))
                            {
                                value = reader.ReadString();
                            }
                            else
                            {
                                // Deserializes as the scheme's type, so the value comes back as,
                                // for example, a QueueSettings instance that GetProperty can cast.
                                value = MessagePackSerializer.Deserialize(type, ref reader, options);
                            }

                            scopeProperties.Add(key, value);
                        }
                        else
                        {
                            throw new ArgumentException($"Cant't find mapped setting type \"{key}\".");
                        }
                    }

                    return new SettingsScope(scopeType, scopeProperties);
                }
                else
                {
                    throw new ArgumentException($"Cant't find mapped scope type \"{scopeType}\".");
                }
            }
            #endregion Public methods
        }

        private class SettingsScopeConverter : JsonConverter
        {
            #region Public methods
            /// <summary>
            /// Produces {"Scope": number, "Properties": {name: value, ...}} with the same checks as
            /// the MessagePack formatter.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                var src = (SettingsScope)value;

                if (SettingsScopeScheme.TryGetValue(src.Scope, out var properties))
                {
                    var jsonObject = new JObject
                    {
                        { "Scope", new JValue(src.Scope) }
                    };

                    var jsonProperties = new JObject();

                    var orderedProperties = properties.ToDictionary(x => x.Name, x => x.Type);

                    foreach (var item in src.Properties)
                    {
                        if (orderedProperties.TryGetValue(item.Key, out var type) &&
                            (item.Value is null || item.Value.GetType() == type))
                        {
                            if (type == typeof(string))
                            {
                                jsonProperties.Add(item.Key, new JValue((string)item.Value));
                            }
                            else
                            {
                                // Non-string values become nested JSON objects, using the outer
                                // serializer's settings.
                                jsonProperties.Add(item.Key, JObject.FromObject(item.Value, serializer));
                            }
                        }
                        else
                        {
                            throw new ArgumentException($"Cant't find mapped setting type \"{item.Key}\".");
                        }
                    }

                    jsonObject.Add("Properties", jsonProperties);

                    jsonObject.WriteTo(writer);
                }
                else
                {
                    throw new ArgumentException($"Cant't find mapped scope type \"{src.Scope}\".");
                }
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType == JsonToken.StartObject)
                {
                    // Loads the whole object into a token tree before any field is read.
                    var jsonObject = JToken.ReadFrom(reader);

                    // Scope must be numeric, as WriteJson writes it; a name string fails the
                    // integer conversion.
                    var scopeType = (AuthScopeType)(byte)(int)jsonObject["Scope"];

                    if (SettingsScopeScheme.TryGetValue(scopeType, out var properties))
                    {
                        // The Properties member is expected to be a JSON object.
                        var propertiesObject = (JObject)jsonObject["Properties"];

                        var scopeProperties = new Dictionary<string, object>();

                        var propertySchemeMap = properties.ToDictionary(x => x.Name, x => x.Type);

                        foreach (var property in propertiesObject.Properties())
                        {
                            var key = property.Name;

                            if (propertySchemeMap.TryGetValue(key, out var type))
                            {
                                object value = null;

                                if (type == typeof(string))
                                {
                                    // Strings are converted without the serializer; other types
                                    // use it so that its settings apply.
                                    value = property.Value.ToObject<string>();
                                }
                                else
                                {
                                    value = property.Value.ToObject(type, serializer);
                                }

                                scopeProperties.Add(key, value);
                            }
                            else
                            {
                                throw new ArgumentException($"Cant't find mapped setting type \"{key}\".");
                            }
                        }

                        return new SettingsScope(scopeType, scopeProperties);
                    }
                    else
                    {
                        throw new ArgumentException($"Cant't find mapped scope type \"{scopeType}\".");
                    }
                }
                else
                {
                    // Any token other than the start of an object is rejected.
                    throw new ArgumentException("Invalid format for settings scope.");
                }
            }

            /// <summary>
            /// Limits the converter to SettingsScope itself.
            /// </summary>
            public override bool CanConvert(Type objectType) => objectType == typeof(SettingsScope);
            #endregion Public methods
        }
        #endregion Private methods
    }
}
