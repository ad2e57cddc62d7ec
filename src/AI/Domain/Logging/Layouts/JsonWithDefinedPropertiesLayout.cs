/*
 * An NLog layout that turns each event into one JSON object: fixed fields for timestamp, level,
 * message and any exception, plus each configured property rendered through its own layout.
 * GetFormattedMessage first builds the default dictionary, then adds properties in configuration
 * order, and finally serializes the whole dictionary with ConvertJson.
 */
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.StructuredLogging.Json.Helpers;
using NLog.StructuredLogging.Json;

namespace AI.Domain.Logging.Layouts
{
    /// <summary>
    /// JSON layout where you can configure which properties you want
    /// </summary>
    [Layout("jsonwithdefproperties")]
    public class JsonWithDefinedPropertiesLayout : Layout
    {
        /// <summary>
        /// List of properties that we should output. Optionally with custom name and custom rendering layout
        /// </summary>
        [ArrayParameter(typeof(StructuredLoggingProperty), "property")]
        public IList<StructuredLoggingProperty> Properties { get; private set; }
        /// <summary>
        /// Properties starts empty; with no property configured, only the default fields are
        /// written.
        /// </summary>
        public JsonWithDefinedPropertiesLayout()
        {
            this.Properties = new List<StructuredLoggingProperty>();
        }

        /// <summary>
        /// Formats the log event message.
        /// </summary>
        /// <param name="logEvent">Informatioon about the Log Event</param>
        /// <returns>Formatted log message</returns>
        protected override string GetFormattedMessage(LogEventInfo logEvent)
        {
            var properties = CreateDefaultProperties(logEvent);
            foreach (var property in Properties)
            {
                AddRenderedValue(logEvent, properties, property);
            }

            return ConvertJson.Serialize(properties);
        }

        private static void AddRenderedValue(LogEventInfo source,
          IDictionary<string, object> dest, StructuredLoggingProperty property)
        {
            string renderedValue;
            // A layout that throws does not fail the whole event; the exception's type name and
            // message become that property's value instead.
            try
            {
                renderedValue = property.Layout.Render(source);
            }
            catch (Exception ex)
            {
                renderedValue = "Render failed: " + ex.GetType().Name + " " + ex.Message;
            }

            // Empty renderings are dropped, so the key is left out rather than written with an
            // empty value.
            if (string.IsNullOrEmpty(renderedValue))
            {
                return;
            }

            Mapper.HarvestStringToDictionary(dest, property.Name, renderedValue, "properties_");
        }

        private static Dictionary<string, object?> CreateDefaultProperties(LogEventInfo source)
        {
            var timeStampFormatted = NLog.StructuredLogging.Json.Helpers.Convert.ToUtcIso8601(source.TimeStamp);
            var dictionary = new Dictionary<string, object?>
            {
                { "TimeStamp", timeStampFormatted },
                { "Level", source.Level.ToString() }
            };

            // Both fields are written when the template differs from the formatted text. Example:
            // template "User {id}" with id 5 gives Message "User 5" and MessageTemplate "User
            // {id}". When the two are equal, only Message is written.
            if (!string.Equals(source.Message, source.FormattedMessage, StringComparison.Ordinal))
            {
                dictionary.Add("Message", source.FormattedMessage);
                dictionary.Add("MessageTemplate", source.Message);
            }
            else
            {
                dictionary.Add("Message", source.Message);
            }

            // All five exception fields are present only when the event carries an exception.
            // StackTrace is null for an exception that was never thrown.
            if (source.Exception != null)
            {
                dictionary.Add("Exception", source.Exception.ToString());
                dictionary.Add("ExceptionType", source.Exception.GetType().Name);
                dictionary.Add("ExceptionMessage", source.Exception.Message);
                dictionary.Add("ExceptionStackTrace", source.Exception.StackTrace);
                dictionary.Add("ExceptionFingerprint", ConvertException.ToFingerprint(source.Exception));
            }

            return dictionary;
        }
    }
}
