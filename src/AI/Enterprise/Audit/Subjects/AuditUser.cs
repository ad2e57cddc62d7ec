/*
 * Target subject describing a user. It is a dictionary keyed by the names in AuditUserFields, so
 * each property value becomes a record field of that name.
 */
namespace AI.Enterprise.Audit.Subjects;

public class AuditUser : Dictionary<string, string>, IAuditSubject
{
    public AuditUser(Guid id, string? @object = null)
        : this(id != Guid.Empty ? id.ToString() : string.Empty, @object)
    {
    }

    public AuditUser(string id, string? @object = null)
    {
        Id = id;
        // A null object still creates an obj entry holding null. CefAuditReporter then logs a
        // failure instead of the event unless enrichment fills the value in.
        Object = @object;
    }

    public string Id
    {
        get => this.GetValueOrDefault(AuditUserFields.Id);
        init => this[AuditUserFields.Id] = value;
    }

    public string Name
    {
        get => this.GetValueOrDefault(AuditUserFields.Name);
        set => this[AuditUserFields.Name] = value;
    }

    public string Email
    {
        get => this.GetValueOrDefault(AuditUserFields.Email);
        set => this[AuditUserFields.Email] = value;
    }

    public string Privileges
    {
        get => this.GetValueOrDefault(AuditUserFields.Privileges);
        set => this[AuditUserFields.Privileges] = value;
    }

    public string Object
    {
        get => this.GetValueOrDefault(AuditUserFields.Object);
        set => this[AuditUserFields.Object] = value;
    }

    public bool Enriched { get; set; }
}

/// <summary>
/// Object shares the obj key with AuditSubject.Object, so both target types report the object under
/// the same field. The other keys start with d, which keeps them apart from AuditInitiator's s keys
/// when the two maps are merged.
/// </summary>
public static class AuditUserFields
{
    public static readonly string Id = "duid";
    public static readonly string Name = "duser";
    public static readonly string Email = "demail";
    public static readonly string Privileges = "dpriv";
    public static readonly string Object = "obj";
}
