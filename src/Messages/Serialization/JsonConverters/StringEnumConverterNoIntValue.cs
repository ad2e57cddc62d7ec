using Newtonsoft.Json.Converters;

namespace Messages.Serialization.JsonConverters
{
    /// <summary>
    /// Enum names only: a number in the JSON is refused instead of being read as a value.
    /// </summary>
    public sealed class StringEnumConverterNoIntValue : StringEnumConverter
    {
        public StringEnumConverterNoIntValue()
        {
            AllowIntegerValues = false;
        }
    }
}
