using AI.Enterprise.Audit.Subjects;

namespace AI.Enterprise.Audit;

/// <summary>
/// Supplies and completes subjects of one type for the audit reporter.
/// </summary>
public interface ISubjectInfoProvider<T> where T : class, ISubject
{
    /// <summary>
    /// Get subject type from current context.
    /// </summary>
    /// <returns>Subject type.</returns>
    Task<T> GetSubjectInfoFromContextAsync();

    /// <summary>
    /// Enrich subject with additional information.
    /// </summary>
    /// <param name="subject">Subject that has to be enriched.</param>
    Task EnrichSubjectInfoAsync(T subject);

    /// <summary>
    /// Check whether additional subject info enrichment can be done.
    /// Subject can't be enriched if required params, e.g. connection id, isn't provided. 
    /// </summary>
    /// <returns>True if additional info enrichment can be done, else otherwise.</returns>
    bool CanEnrichSubjectInfoFromCurrentContext();
}
