using System.Threading;
using System.Threading.Tasks;
using AI2 = Messages.AI2;

namespace AI.CredentialsContracts
{
    /// <summary>
    /// Moves report mail sender secrets between mail parameters and the store for a project.
    /// </summary>
    public interface IMailCredentialsProvider
    {
        /// <summary>
        /// Unseal the Mail Settings.
        /// </summary>
        /// <param name="settings">Report mail Sender Parameters.</param>
        /// <param name="cancellationToken">Stop the process.</param>
        /// <returns>Task.</returns>
        Task UnsealCredentialsAsync(AI2.ReportMailSenderParameters settings, System.Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Unseal the Mail Settings, it ignores any errors.
        /// </summary>
        /// <param name="settings">Report mail Sender Parameters.</param>
        /// <param name="cancellationToken">Stop the process.</param>
        /// <returns>Task.</returns>
        Task SoftUnsealCredentialsAsync(AI2.ReportMailSenderParameters settings, System.Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Store the Mail Settings.
        /// </summary>
        /// <param name="settings">Report mail Sender Parameters.</param>
        /// <param name="cancellationToken">Stop the process.</param>
        /// <returns>Task.</returns>
        Task StoreCredentialsAsync(AI2.ReportMailSenderParameters settings, System.Guid projectId, CancellationToken cancellationToken = default);

        /// <summary>
        /// Seal the Mail Settings.
        /// </summary>
        /// <param name="settings">Report mail Sender Parameters.</param>
        /// <param name="cancellationToken">Stop the process.</param>
        /// <returns>Task.</returns>
        Task SealCredentialsAsync(AI2.ReportMailSenderParameters settings, CancellationToken cancellationToken = default);

        /// <summary>
        /// Prepares the mail settings for a standalone run.
        /// </summary>
        Task PrepareCredentialsAsync(AI2.ReportMailSenderParameters settings, System.Guid projectId, CancellationToken cancellationToken = default);
    }
}
