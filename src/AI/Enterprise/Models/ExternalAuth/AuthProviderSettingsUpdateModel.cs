/*
 * Form-data request for updating a provider. Certificates and keys arrive as uploaded files, and
 * JsonAsFormDataModelBinder binds the provider settings from a JSON form field.
 */
using AI.Domain.ExternalAuth.Enums;
using AI.Enterprise.Models.Permission;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;

namespace AI.Enterprise.Models.ExternalAuth
{
    public class AuthProviderSettingsUpdateModel
    {
        public IFormFile SigningCertificateFile { get; set; }
        public IFormFile SigningPrivateKeyFile { get; set; }
        public IFormFile CaCertificateFile { get; set; }
        public IFormFile AuthCertificateFile { get; set; }
        public IFormFile PrivateKeyFile { get; set; }

        [ModelBinder(BinderType = typeof(ModelBinders.JsonAsFormDataModelBinder))]
        public AuthProviderSettingsBaseModel Provider { get; set; }

        /// <summary>
        /// Only the provider name is trimmed, and a null Provider or Name is left as it is.
        /// </summary>
        public void TrimFields()
        {
            if (Provider != null)
            {
                Provider.Name = Provider.Name?.Trim();
            }
        }
    }
}
