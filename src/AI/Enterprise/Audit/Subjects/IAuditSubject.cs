using System.Collections;

namespace AI.Enterprise.Audit.Subjects;

/// <summary>
/// The dictionary entries are CEF key/value pairs; empty values are dropped when the event is
/// written.
/// </summary>
public interface ISubject : IDictionary<string, string>, ICollection<KeyValuePair<string, string>>, IEnumerable<KeyValuePair<string, string>>, IEnumerable
{
    /// <summary>
    /// When true, the reporter skips enrichment.
    /// </summary>
    bool Enriched { get; set; }
}

public interface IAuditSubject : ISubject
{
    /// <summary>
    /// Object of the audit event: login - [id, destinationIp]
    /// </summary>
    string Object { get; set; }
}
