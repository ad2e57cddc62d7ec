/*
 * Form-data request for testing OpenID settings, with a CA certificate upload and settings bound
 * from a JSON form field.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;



namespace AI.Enterprise.Models.ExternalAuth
{
    public sealed class OpenIdTestModel
    {
        public IFormFile CaCertificateFile { get; set; }

        [ModelBinder(BinderType = typeof(ModelBinders.JsonAsFormDataModelBinder))]
        public OpenIdSettingsModel OpenIdSettings { get; set; }
    }
}
