using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using AI.Domain.Logging.LayoutRenderers;
using System.Collections;

namespace AI.Domain.Logging.Cef
{
    /// <summary>
    /// Microsoft.Extensions.Logging helpers that write one event carrying CEF header data
    /// (signature ID, name, extensions) as a structured property for the CEF layout.
    /// </summary>
    public static class LoggingExtensions
    {
        /// <summary>
        /// Writes Trace CEF log
        /// </summary>
        /// <param name="logger">Logger object</param>
        /// <param name="message">Log message</param>
        /// <param name="signatureID">Mandatory. This is a unique identifier per event-type. It can be a string or an integer.
        /// Specifies the signature ID that will be used as value within the corresponding field of the CEF syslog header. Can be an empty string.</param>
        /// <param name="name">The name is a human readable description of the event. The event name should not contain information that
        /// is specifically mentioned in other fields. Specifies the name that will be used as value within the
        /// corresponding field of the CEF syslog header. Can be an empty string.</param>
        /// <param name="extKV">Optional.Specifies the dictionary of the CEF Extension Key-Value pairs.</param>
        public static void CefTrace(
            this ILogger logger,
            string message, string signatureID, string name,
            IReadOnlyDictionary<string, string> extKV = null)
        {
            CefLog(logger, LogLevel.Trace, message, exception: null, signatureID, name, extKV);
        }

        /// <summary>
        /// Writes Debug CEF info log
        /// </summary>
        /// <param name="logger">Logger object</param>
        /// <param name="message">Log message</param>
        /// <param name="signatureID">Mandatory. This is a unique identifier per event-type. It can be a string or an integer.
        /// Specifies the signature ID that will be used as value within the corresponding field of the
        /// CEF syslog header. Can be an empty string.</param>
        /// <param name="name">The name is a human readable description of the event. The event name should not contain information that
        /// is specifically mentioned in other fields. Specifies the name that will be used as value within the
        /// corresponding field of the CEF syslog header. Can be an empty string.</param>
        /// <param name="extKV">Optional.Specifies the dictionary of the CEF Extension Key-Value pairs.</param>
        public static void CefDebug(
            this ILogger logger,
            string message, string signatureID, string name,
            IReadOnlyDictionary<string, string> extKV = null)
        {
            CefLog(logger, LogLevel.Debug, message, exception: null, signatureID, name, extKV);
        }

        /// <summary>
        /// Writes Information CEF log
        /// </summary>
        /// <param name="logger">Logger object</param>
        /// <param name="message">Log message</param>
        /// <param name="signatureID">Mandatory. This is a unique identifier per event-type. It can be a string or an integer.
        /// Specifies the signature ID that will be used as value within the corresponding field of the
        /// CEF syslog header. Can be an empty string.</param>
        /// <param name="name">The name is a human readable description of the event. The event name should not contain information that
        /// is specifically mentioned in other fields. Specifies the name that will be used as value within the
        /// corresponding field of the CEF syslog header. Can be an empty string.</param>
        /// <param name="extKV">Optional. Specifies the dictionary of the CEF Extension Key-Value pairs. </param>
        public static void CefInfo(
            this ILogger logger,
            string message, string signatureID, string name,
            IReadOnlyDictionary<string, string> extKV = null)
        {
            CefLog(logger, LogLevel.Information, message, exception: null, signatureID, name, extKV);
        }

        /// <summary>
        /// Writes Warning CEF log
        /// </summary>
        /// <param name="logger">Logger object</param>
        /// <param name="exception">Exception object</param>
        /// <param name="message">Log message</param>
        /// <param name="signatureID">Mandatory. This is a unique identifier per event-type. It can be a string or an integer.
        /// Specifies the signature ID that will be used as value within the corresponding field of the
        /// CEF syslog header. Can be an empty string.</param>
        /// <param name="name">The name is a human readable description of the event. The event name should not contain information that
        /// is specifically mentioned in other fields. Specifies the name that will be used as value within the
        /// corresponding field of the CEF syslog header. Can be an empty string.</param>
        /// <param name="extKV">Optional. Specifies the dictionary of the CEF Extension Key-Value pairs.</param>
        public static void CefWarn(
            this ILogger logger,
            Exception exception,
            string message, string signatureID, string name,
            IReadOnlyDictionary<string, string> extKV = null)
        {
            CefLog(logger, LogLevel.Warning, message, exception, signatureID, name, extKV);
        }

        /// <summary>
        /// Writes Warning CEF log
        /// </summary>
        /// <param name="logger">Logger object</param>
        /// <param name="exception">Exception object</param>
        /// <param name="signatureID">Mandatory. This is a unique identifier per event-type. It can be a string or an integer.
        /// Specifies the signature ID that will be used as value within the corresponding field of the
        /// CEF syslog header. Can be an empty string.</param>
        /// <param name="name">The name is a human readable description of the event. The event name should not contain information that
        /// is specifically mentioned in other fields. Specifies the name that will be used as value within the
        /// corresponding field of the CEF syslog header. Can be an empty string.</param>
        /// <param name="extKV">Optional. Specifies the dictionary of the CEF Extension Key-Value pairs.</param>
        public static void CefWarn(
            this ILogger logger,
            Exception exception, string signatureID, string name,
            IReadOnlyDictionary<string, string> extKV = null)
        {
            logger.CefWarn(exception, message: null, signatureID, name, extKV);
        }

        /// <summary>
        /// Writes Warning CEF log
        /// </summary>
        /// <param name="logger">Logger object</param>
        /// <param name="message">Log message</param>
        /// <param name="signatureID">Mandatory. This is a unique identifier per event-type. It can be a string or an integer.
        /// Specifies the signature ID that will be used as value within the corresponding field of the
        /// CEF syslog header. Can be an empty string.</param>
        /// <param name="name">The name is a human readable description of the event. The event name should not contain information that
        /// is specifically mentioned in other fields. Specifies the name that will be used as value within the
        /// corresponding field of the CEF syslog header. Can be an empty string.</param>
        /// <param name="extKV">Optional. Specifies the dictionary of the CEF Extension Key-Value pairs.</param>
        public static void CefWarn(
            this ILogger logger,
            string message, string signatureID, string name,
            IReadOnlyDictionary<string, string> extKV = null)
        {
            logger.CefWarn(exception: null, message, signatureID, name, extKV);
        }

        /// <summary>
        /// Writes Error CEF log
        /// </summary>
        /// <param name="logger">Logger object</param>
        /// <param name="exception">Exception object</param>
        /// <param name="message">Log message</param>
        /// <param name="signatureID">Mandatory. This is a unique identifier per event-type. It can be a string or an integer.
        /// Specifies the signature ID that will be used as value within the corresponding field of the
        /// CEF syslog header. Can be an empty string.</param>
        /// <param name="name">The name is a human readable description of the event. The event name should not contain information that
        /// is specifically mentioned in other fields. Specifies the name that will be used as value within the
        /// corresponding field of the CEF syslog header. Can be an empty string.</param>
        /// <param name="extKV">Optional. Specifies the dictionary of the CEF Extension Key-Value pairs.</param>
        public static void CefError(
            this ILogger logger,
            Exception exception, string message, string signatureID, string name,
            IReadOnlyDictionary<string, string> extKV = null)
        {
            CefLog(logger, LogLevel.Error, message, exception, signatureID, name, extKV);
        }

        /// <summary>
        /// Writes Error CEF log
        /// </summary>
        /// <param name="logger">Logger object</param>
        /// <param name="exception">Exception object</param>
        /// <param name="signatureID">Mandatory. This is a unique identifier per event-type. It can be a string or an integer.
        /// Specifies the signature ID that will be used as value within the corresponding field of the
        /// CEF syslog header. Can be an empty string.</param>
        /// <param name="name">The name is a human readable description of the event. The event name should not contain information that
        /// is specifically mentioned in other fields. Specifies the name that will be used as value within the
        /// corresponding field of the CEF syslog header. Can be an empty string.</param>
        /// <param name="extKV">Optional. Specifies the dictionary of the CEF Extension Key-Value pairs.</param>
        public static void CefError(
            this ILogger logger,
            Exception exception, string signatureID, string name,
            IReadOnlyDictionary<string, string> extKV = null)
        {
            logger.CefError(exception, message: null, signatureID, name, extKV);
        }

        /// <summary>
        /// Writes Error CEF log
        /// </summary>
        /// <param name="logger">Logger object</param>
        /// <param name="message">Log message</param>
        /// <param name="signatureID">Mandatory. This is a unique identifier per event-type. It can be a string or an integer.
        /// Specifies the signature ID that will be used as value within the corresponding field of the
        /// CEF syslog header. Can be an empty string.</param>
        /// <param name="name">The name is a human readable description of the event. The event name should not contain information that
        /// is specifically mentioned in other fields. Specifies the name that will be used as value within the
        /// corresponding field of the CEF syslog header. Can be an empty string.</param>
        /// <param name="extKV">Optional. Specifies the dictionary of the CEF Extension Key-Value pairs.</param>
        public static void CefError(
            this ILogger logger,
            string message, string signatureID, string name,
            IReadOnlyDictionary<string, string> extKV = null)
        {
            logger.CefError(exception: null, message, signatureID, name, extKV);
        }

        /// <summary>
        /// Writes Critical CEF log
        /// </summary>
        /// <param name="logger">Logger object</param>
        /// <param name="exception">Exception object</param>
        /// <param name="message">Log message</param>
        /// <param name="signatureID">Mandatory. This is a unique identifier per event-type. It can be a string or an integer.
        /// Specifies the signature ID that will be used as value within the corresponding field of the
        /// CEF syslog header. Can be an empty string.</param>
        /// <param name="name">The name is a human readable description of the event. The event name should not contain information that
        /// is specifically mentioned in other fields. Specifies the name that will be used as value within the
        /// corresponding field of the CEF syslog header. Can be an empty string.</param>
        /// <param name="extKV">Optional. Specifies the dictionary of the CEF Extension Key-Value pairs.</param>
        public static void CefCritical(
            this ILogger logger,
            Exception exception, string message, string signatureID, string name,
            IReadOnlyDictionary<string, string> extKV = null)
        {
            CefLog(logger, LogLevel.Critical, message, exception, signatureID, name, extKV);
        }

        /// <summary>
        /// Writes Critical CEF log
        /// </summary>
        /// <param name="logger">Logger object</param>
        /// <param name="exception">Exception object</param>
        /// <param name="signatureID">Mandatory. This is a unique identifier per event-type. It can be a string or an integer.
        /// Specifies the signature ID that will be used as value within the corresponding field of the
        /// CEF syslog header. Can be an empty string.</param>
        /// <param name="name">The name is a human readable description of the event. The event name should not contain information that
        /// is specifically mentioned in other fields. Specifies the name that will be used as value within the
        /// corresponding field of the CEF syslog header. Can be an empty string.</param>
        /// <param name="extKV">Optional. Specifies the dictionary of the CEF Extension Key-Value pairs.</param>
        public static void CefCritical(
            this ILogger logger,
            Exception exception, string signatureID, string name,
            IReadOnlyDictionary<string, string> extKV = null)
        {
            logger.CefCritical(exception, message: null, signatureID, name, extKV);
        }

        /// <summary>
        /// Writes Critical CEF log
        /// </summary>
        /// <param name="logger">Logger object</param>
        /// <param name="message">Log message</param>
        /// <param name="signatureID">Mandatory. This is a unique identifier per event-type. It can be a string or an integer.
        /// Specifies the signature ID that will be used as value within the corresponding field of the
        /// CEF syslog header. Can be an empty string.</param>
        /// <param name="name">The name is a human readable description of the event. The event name should not contain information that
        /// is specifically mentioned in other fields. Specifies the name that will be used as value within the
        /// corresponding field of the CEF syslog header. Can be an empty string.</param>
        /// <param name="extKV">Optional. Specifies the dictionary of the CEF Extension Key-Value pairs.</param>
        public static void CefCritical(
            this ILogger logger,
            string message, string signatureID, string name,
            IReadOnlyDictionary<string, string> extKV = null)
        {
            logger.CefCritical(exception: null, message, signatureID, name, extKV);
        }

        /// <summary>
        /// Writes any CEF log
        /// </summary>
        /// <param name="logger">Logger object</param>
        /// <param name="level">Log level</param>
        /// <param name="message">Log message</param>
        /// <param name="exception">Exception object</param>
        /// <param name="signatureID">Mandatory. This is a unique identifier per event-type. It can be a string or an integer.
        /// Specifies the signature ID that will be used as value within the
        /// corresponding field of the CEF syslog header. Can be an empty string.
        /// </param>
        /// <param name="name">The name is a human readable description of the event. The event name should not
        /// contain information that is specifically mentioned in other fields.
        /// Specifies the name that will be used as value within the corresponding field of the
        /// CEF syslog header. Can be an empty string.</param>
        /// <param name="extKV">Optional. Specifies the dictionary of the CEF Extension Key-Value pairs.</param>
        public static void CefLog(
            this ILogger logger,
            LogLevel level, string message, Exception exception,
            string signatureID, string name,
            IReadOnlyDictionary<string, string> extKV = null)
        {
            // Event id is left default, and the formatter returns only the message, so the CEF
            // details travel solely in the state properties. A null message renders as null text.
            logger.Log(
               level,
                default,                                                                    
                new CefLogEventInfo(message, new CefMessageDetails()
                {
                    SignatureID = signatureID,
                    Name = name,
                    ExtKV = extKV ?? new Dictionary<string, string>()
                }),
                exception,
                (state, e) => state.Message);                                                                  
        }

        /// <summary>
        /// Log state exposing exactly one property, "CefMessageDetails", which the CEF layout
        /// renderer reads; the message is kept apart from the property list.
        /// </summary>
        internal class CefLogEventInfo : IReadOnlyList<KeyValuePair<string, object>>
        {
            private readonly IReadOnlyList<KeyValuePair<string, object>> _properties;

            public CefLogEventInfo(string message, CefMessageDetails details)
            {
                Message = message;
                _properties = new List<KeyValuePair<string, object>>
                {
                    new("CefMessageDetails", details)
                };
            }

            public string Message { get; init; }

            public KeyValuePair<string, object> this[int index]
                => _properties[index];

            public int Count => _properties.Count;

            public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
                => _properties.GetEnumerator();

            IEnumerator IEnumerable.GetEnumerator()
                => GetEnumerator();
        }
    }
}
