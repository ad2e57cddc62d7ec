/*
 * Holds subject info providers keyed by subject type, in separate tables for event sources and
 * event targets. Providers are registered fluently, with each call returning the factory for
 * chaining. They are looked up through the explicitly implemented interface, which casts the
 * stored object back to the typed provider.
 */
using AI.Enterprise.Audit.Subjects;

namespace AI.Enterprise.Audit;

public class AuditInfoProviderFactory : IAuditInfoProviderFactory
{
    private readonly Dictionary<Type, object> _auditSourceSubjectInfoProviders = new();
    private readonly Dictionary<Type, object> _auditTargetSubjectInfoProviders = new();

    public AuditInfoProviderFactory RegisterSourceInfoProvider<T>(ISubjectInfoProvider<T> provider)
        where T : class, ISubject
    {
        // Dictionary.Add throws if a provider for the same type is already registered, so each
        // type can be registered once per table.
        _auditSourceSubjectInfoProviders.Add(typeof(T), provider);
        return this;
    }

    public AuditInfoProviderFactory RegisterTargetInfoProvider<T>(ISubjectInfoProvider<T> provider)
        where T : class, IAuditSubject
    {
        _auditTargetSubjectInfoProviders.Add(typeof(T), provider);
        return this;
    }

    ISubjectInfoProvider<T> IAuditInfoProviderFactory.GetSourceSubjectInfoProvider<T>() where T : class
    {
        // Lookup is by exact type, so a provider registered for a base type does not serve a
        // derived type.
        if (_auditSourceSubjectInfoProviders.TryGetValue(typeof(T), out var provider))
        {
            return (ISubjectInfoProvider<T>)provider;
        }

        // An unregistered type throws rather than returning null, so every subject type that is
        // logged needs a registered provider.
        throw new InvalidOperationException(
            $"Can't get info provider for unknown source subject type '{typeof(T)}'");
    }

    ISubjectInfoProvider<T> IAuditInfoProviderFactory.GetTargetSubjectInfoProvider<T>() where T : class
    {
        if (_auditTargetSubjectInfoProviders.TryGetValue(typeof(T), out var provider))
        {
            return (ISubjectInfoProvider<T>)provider;
        }

        throw new InvalidOperationException(
            $"Can't get info provider for unknown target subject type '{typeof(T)}'");
    }
}
