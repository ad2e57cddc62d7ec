// Перечень сервисов в составе системы, в отношении которых требуется отображнение Swagger-документации

using System.Collections.Generic;

namespace AI.Enterprise.Configuration.Extensions.Documentation;

/// <summary>
/// The list of services whose documentation routes are shown.
/// </summary>
public class ServicesDocumentationOption
{
    public IReadOnlyCollection<ServiceDocumentationRoute> Routes { get; set; }
}

public class ServiceDocumentationRoute
{
    public string EnterpriseServiceName { get; set; }
    public string Host { get; set; }
    public int Port { get; set; }
    /// <summary>
    /// The two flags are separate, so a route can expose the public view, the private view or both.
    /// </summary>
    public bool IsSwaggerRoute { get; set; }
    public bool IsPrivateSwaggerRoute { get; set; }
}
