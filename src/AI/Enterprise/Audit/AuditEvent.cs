/*
 * Identifies an audit event by a class and a name. Tuples convert both ways, and a single string
 * is used as both parts.
 */
namespace AI.Enterprise.Audit;

public record struct AuditEvent(string Class, string Name)
{
    /// <summary>
    /// For example, new AuditEvent("Authentication") has class "Authentication" and name
    /// "Authentication".
    /// </summary>
    public AuditEvent(string Class) : this(Class, Class)
    {
    }

    /// <summary>
    /// Sign-in events (the LDAP provider's failed logins).
    /// </summary>
    public static AuditEvent Authentication { get; } = new("Authentication");

    public static implicit operator (string Class, string Name)(AuditEvent value) => (value.Class, value.Name);

    public static implicit operator AuditEvent((string Class, string Name) value) => new(value.Class, value.Name);

    public static implicit operator AuditEvent(string value) => new(value, value);
}
