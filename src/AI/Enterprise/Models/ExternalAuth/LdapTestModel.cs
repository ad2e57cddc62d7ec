/*
 * Form-data request for testing LDAP settings. It holds three uploaded certificate or key files
 * plus LDAP settings bound from a JSON form field.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;



namespace AI.Enterprise.Models.ExternalAuth
{
    public sealed class LdapTestModel
    {
        public IFormFile CaCertificateFile { get; set; }
        public IFormFile AuthCertificateFile { get; set; }
        public IFormFile PrivateKeyFile { get; set; }

        [ModelBinder(BinderType = typeof(ModelBinders.JsonAsFormDataModelBinder))]
        public LdapSettingsModel Ldap { get; set; }
    }
}
