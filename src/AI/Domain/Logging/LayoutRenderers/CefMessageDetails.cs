/*
 * Per-event data that the CEF layout renderer looks for in a log event's properties under
 * PropertyKey, supplying signature ID, name and extension key/value pairs.
 */
using System.Collections.Immutable;

namespace AI.Domain.Logging.LayoutRenderers
{
    public class CefMessageDetails
    {
        public const string PropertyKey = "CefMessageDetails";

        public string SignatureID { get; init; } = "ServiceEvents";

        public string Name { get; init; } = "Service Events";

        public IReadOnlyDictionary<string, string> ExtKV { get; init; } = ImmutableDictionary<string, string>.Empty;

        public override string ToString()
        {
            return string.Empty;
        }
    }
}
