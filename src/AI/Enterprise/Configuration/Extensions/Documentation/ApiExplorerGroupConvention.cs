/*
 * Puts every MVC controller whose API explorer group is unset into the private group, so it is
 * documented only in the private Swagger document.
 */
using Microsoft.AspNetCore.Mvc.ApplicationModels;
using Microsoft.AspNetCore.Mvc.Controllers;
using static AI.Enterprise.Configuration.Extensions.Documentation.DocumentationConstants;

namespace AI.Enterprise.Configuration.Extensions.Documentation;

public class ApiExplorerGroupConvention : IControllerModelConvention
{
    public void Apply(ControllerModel controller)
    {
        ApiExplorerModel controllerExplorer = controller.ApiExplorer;
        // ??= keeps any group name a controller already declares.
        controllerExplorer.GroupName ??= PrivateGroupName;
    }
}
