using AI.Enterprise.Audit.Subjects;

namespace AI.Enterprise.Audit;

/// <summary>
/// Looks up the info providers the reporter uses to fill in and enrich subjects.
/// </summary>
public interface IAuditInfoProviderFactory
{
    /// <summary>
    /// Gets source subject info provider.
    /// </summary>
    /// <typeparam name="T">Type of subject that info provider can process.</typeparam>
    /// <returns>Info provider for specified subject type or throw exception.</returns>
    ISubjectInfoProvider<T> GetSourceSubjectInfoProvider<T>() where T : class, ISubject;

    /// <summary>
    /// Gets target subject info provider.
    /// </summary>
    /// <typeparam name="T">Type of subject that info provider can process.</typeparam>
    /// <returns>Info provider for specified subject type or throw exception.</returns>
    ISubjectInfoProvider<T> GetTargetSubjectInfoProvider<T>() where T : class, IAuditSubject;
}
