/*
 * Adds output parameters and a session id to the base request; a missing sessionId becomes
 * Guid.Empty.
 */
using Newtonsoft.Json;

using System;

namespace AI.Enterprise.Models.PreviousVersion.Report
{
    public class ReportGenerateModel : BaseReportGenerateModel
    {
        [JsonProperty("parameters")]
        public UserReportParametersModel Parameters { get; set; }
        
        [JsonProperty("sessionId")]
        public Guid SessionId { get; set; }
    }
}
