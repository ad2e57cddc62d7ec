namespace AI.Enterprise.Contracts.Clients
{
    /// <summary>
    /// Клиент для получения весхранилищ из продукта ProductSourceControl
    /// </summary>
    public interface IVcsContentClient
    {
        /// <summary>
        /// This is the only method here with a required cancellation token and no InvokeOptions. It
        /// addresses a branch by projectId plus branchId.
        /// </summary>
        Task<bool> UpdateRepositoryAsync(Guid projectId, Guid branchId, CancellationToken cancellationToken);

        /// <summary>
        /// Получить доступные ветки
        /// </summary>
        Task<IReadOnlyCollection<string>> GetBranchesAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);

        /// <summary>
        /// Получить доступные проекты
        /// </summary>
        Task<IReadOnlyCollection<string>> GetSourceControlProjectsAsync(Guid projectId, CancellationToken cancellationToken = default, InvokeOptions options = InvokeOptions.None);
    }
}
