/*
 * Source subject of an audit event. It is a dictionary whose keys are record field names, with
 * typed properties that read and write those keys. Internal is a shared instance, already
 * enriched, so providers are not asked to enrich it.
 */
namespace AI.Enterprise.Audit.Subjects;

public class AuditInitiator : Dictionary<string, string>, ISubject
{
    /// <summary>
    /// Anonymous identity.
    /// </summary>
    public static AuditInitiator Internal { get; } = new() { Name = "Internal", Enriched = true };

    public AuditInitiator()
    {
    }

    /// <summary>
    /// An empty Guid becomes an empty id, which LogAsync then drops from the record.
    /// </summary>
    public AuditInitiator(Guid id)
        : this(id != Guid.Empty ? id.ToString() : string.Empty)
    {
    }

    public AuditInitiator(string id)
    {
        Id = id;
    }

    public string Id
    {
        // Returns null when the key is absent.
        get => this.GetValueOrDefault("suid");
        init => this["suid"] = value;
    }

    public string Name
    {
        get => this.GetValueOrDefault("suser");
        set => this["suser"] = value;
    }

    public string Email
    {
        get => this.GetValueOrDefault("semail");
        set => this["semail"] = value;
    }

    public string Privileges
    {
        get => this.GetValueOrDefault("spriv");
        set => this["spriv"] = value;
    }

    public bool Enriched { get; set; }
}
