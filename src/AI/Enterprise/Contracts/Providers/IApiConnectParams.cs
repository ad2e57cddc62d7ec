namespace AI.Enterprise.Contracts.Providers
{
    /// <summary>
    /// Параметры подключения к API
    /// </summary>
    public interface IApiConnectParams : IApiUrlProvider
    {
        /// <summary>
        /// Токен доступа
        /// </summary>
        string AccessToken { get; }
    }
}
