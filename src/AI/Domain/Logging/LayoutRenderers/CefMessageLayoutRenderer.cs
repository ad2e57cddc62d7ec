/*
 * Renders a log event as one CEF line: a pipe-separated header of version, vendor, product, device
 * version, signature ID, name and severity, then space-separated key=value extensions. A
 * CefMessageDetails object in the event properties supplies the signature ID, name and extra
 * extensions; without one, fixed defaults are written. The end, dsthost and obj extensions are
 * added unless the details already carry those keys, and msg is rendered last from the Text layout
 * unless the details supply it. InitializeLayoutRenderer must run before Append, because Append
 * relies on Hostname and Text being set there.
 */
using System.Globalization;
using System.Net;
using System.Text;
using NLog;
using NLog.LayoutRenderers;
using NLog.Layouts;
using Utilities.Common.Extensions;

namespace AI.Domain.Logging.LayoutRenderers
{
    [LayoutRenderer("cef-message")]
    public sealed class CefMessageLayoutRenderer : LayoutRenderer
    {
        /// <summary>
        /// Each of these characters inside an extension value gets a backslash before it, so a=b is
        /// written as a\=b.
        /// </summary>
        private static readonly HashSet<char> _escapedChars = new HashSet<char>
        {
            '\\', '=', '|'
        };

        /// <summary>
        /// Line breaks are replaced by a two-character text sequence instead of being prefixed, so
        /// an escaped value stays on one line.
        /// </summary>
        private static readonly Dictionary<char, string> _escapedNewLineChars = new Dictionary<char, string>
        {
            { '\r', @"\r" },
            { '\n', @"\n" }
        };

        /// <summary>
        /// Written as the number after "CEF:" in the header, so the default gives "CEF:0|". Being
        /// init-only, it can be set only when the object is created.
        /// </summary>
        public int Version { get; init; } = 0;

        public string DeviceVendor { get; set; } = "EXAMPLE VENDOR";

        public string DeviceProduct { get; set; } = "APPLICATION INSPECTOR";

        public string DeviceVersion { get; set; } = "1.0.0.0";

        public string DefaultObj { get; set; } = "srv";

        /// <summary>
        /// Written as the dsthost extension. When left null or empty, it is filled from DNS during
        /// initialization.
        /// </summary>
        public string Hostname { get; set; }

        public Layout Text { get; set; }

        protected override void InitializeLayoutRenderer()
        {
            base.InitializeLayoutRenderer();

            // An empty string counts as unset here, the same as null.
            if (string.IsNullOrEmpty(this.Hostname))
            {
                this.Hostname = Dns.GetHostName();
            }

            // Without a configured Text layout, msg carries the event's message.
            if (this.Text == null)
            {
                this.Text = new SimpleLayout
                {
                    Text = "${message}"
                };
            }
        }

        protected override void Append(StringBuilder builder, LogEventInfo logEvent)
        {
            // Header fields are appended as they are. Only extension values pass through
            // EscapeValue.
            builder.Append("CEF:").Append(this.Version).Append('|');
            builder.Append(this.DeviceVendor).Append('|');
            builder.Append(this.DeviceProduct).Append('|');
            builder.Append(this.DeviceVersion).Append('|');

            CefMessageDetails? cefMessageDetails = null;

            // The defaults are used both when the property is absent and when it holds an object
            // of another type. In both cases cefMessageDetails stays null, which the later checks
            // rely on.
            if (!logEvent.Properties.TryGetValue(CefMessageDetails.PropertyKey, out var cefMessageDetailsObj) || (cefMessageDetails = cefMessageDetailsObj as CefMessageDetails) is null)
            {
                builder.Append("ServiceEvents").Append('|');
                builder.Append("Service Events").Append('|');
            }
            else
            {
                builder.Append(cefMessageDetails.SignatureID).Append('|');
                builder.Append(cefMessageDetails.Name).Append('|');
            }

            builder.Append(LogLevelToSeverity(logEvent.Level)).Append('|');

            // Becomes true once any extension has been written, so every later extension is
            // preceded by a single space.
            var first = false;

            if (cefMessageDetails is null || !cefMessageDetails.ExtKV.ContainsKey("end"))
            {
                // The timestamp comes from DateTime.UtcNow at render time, not from the event, and
                // is formatted with the invariant culture.
                builder.Append("end").Append('=').AppendFormat(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fffzz}", DateTime.UtcNow);

                first = true;
            }

            if (cefMessageDetails is null || !cefMessageDetails.ExtKV.ContainsKey("dsthost"))
            {
                if (first)
                {
                    builder.Append(' ');
                }

                builder.Append("dsthost").Append('=').Append(this.Hostname);
                first = true;
            }

            if (cefMessageDetails is null || !cefMessageDetails.ExtKV.ContainsKey("obj"))
            {
                if (first)
                {
                    builder.Append(' ');
                }

                builder.Append("obj").Append('=').Append(this.DefaultObj);
                first = true;
            }

            if (cefMessageDetails is not null)
            {
                // Entries with null or empty values are skipped. Keys are written unescaped,
                // values are escaped, and order follows the dictionary's enumeration.
                foreach (var kv in cefMessageDetails.ExtKV.Where(x => !x.Value.IsNullOrEmpty()))
                {
                    if (first)
                    {
                        builder.Append(' ');
                    }

                    builder.Append(kv.Key).Append('=');
                    EscapeValue(builder, kv.Value);

                    first = true;
                }
            }

            // A msg supplied in ExtKV has already been written above, so Text is not rendered. If
            // Text renders empty, output ends without a msg key.
            if (cefMessageDetails is null || !cefMessageDetails.ExtKV.ContainsKey("msg"))
            {
                var renderedText = this.Text.Render(logEvent);
                if (renderedText.IsNullOrEmpty())
                {
                    return;
                }

                if (first)
                {
                    builder.Append(' ');
                }

                builder.Append("msg").Append('=');
                EscapeValue(builder, this.Text.Render(logEvent));
            }


        }

        /// <summary>
        /// Maps NLog ordinals Trace 0 through Fatal 5 to severities 1 through 6; Off, or any other
        /// ordinal, gives 0. Example: Error has ordinal 4, so its severity is 5.
        /// </summary>
        private static int LogLevelToSeverity(LogLevel logLevel)
        {
            var ordinal = logLevel.Ordinal;

            return ordinal switch
            {
                0 => 1,
                1 => 2,
                2 => 3,
                3 => 4,
                4 => 5,
                5 => 6,
                _ => 0
            };
        }

        /// <summary>
        /// Appends runs of plain text as slices between special characters, instead of appending
        /// one character at a time. A null or empty value appends nothing. Example: a|b followed by
        /// CR LF and then c becomes a\|b\r\nc, with the backslashes written literally.
        /// </summary>
        private static void EscapeValue(StringBuilder builder, string? value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return;
            }

            var span = value.AsSpan();
            var start = 0;

            for (var i = 0; i < span.Length; i++)
            {
                if (_escapedNewLineChars.TryGetValue(span[i], out var escapedNewLineChar))
                {
                    builder.Append(span.Slice(start, i - start));
                    builder.Append(escapedNewLineChar);
                    start = i + 1;
                    continue;
                }

                if (!_escapedChars.Contains(span[i]))
                {
                    continue;
                }

                builder.Append(span.Slice(start, i - start));
                builder.Append('\\');
                builder.Append(span[i]);
                start = i + 1;
            }

            // Appends the tail after the last escaped character, or the whole value when nothing
            // needed escaping.
            if (start != span.Length)
            {
                builder.Append(span.Slice(start, span.Length - start));
            }
        }
    }
}
