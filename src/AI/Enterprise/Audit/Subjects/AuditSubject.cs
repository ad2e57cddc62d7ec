namespace AI.Enterprise.Audit.Subjects;

/// <summary>
/// A generic target subject; "obj" must be non-empty when logged or the event is rejected.
/// </summary>
public class AuditSubject : Dictionary<string, string>, IAuditSubject
{
    /// <summary>
    /// Object of the audit event: login - [id, destinationIp]
    /// </summary>
    public string Object
    {
        get => this.GetValueOrDefault("obj");
        set => this["obj"] = value;
    }

    /// <summary>
    /// Host of the destination.
    /// </summary>
    public string Destination
    {
        // Uses the CEF destination host key "dsthost".
        get => this.GetValueOrDefault("dsthost");
        set => this["dsthost"] = value;
    }

    /// <summary>
    /// Flag indicating if last subject info enrichment was successful.
    /// </summary>
    public bool Enriched { get; set; }
}
