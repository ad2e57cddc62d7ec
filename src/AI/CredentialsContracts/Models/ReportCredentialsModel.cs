/*
 * Report credential record keyed by Id and GlobalSettingsId rather than by a project Id.
 */
using System;

namespace AI.CredentialsContracts.Models
{
    public class ReportCredentialsModel
    {
        public Guid Id { get; set; }

        public Guid GlobalSettingsId { get; set; }

        public string Credentials { get; set; }
    }
}
