/*
 * Extends the user report options with the path where the report is saved.
 */
using System.Text.Json.Serialization;
using Messages.DataContracts;
using AI.Domain.Report;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Report
{
    public sealed class UserReportParametersModel : UserReportParametersBaseModel
    {
        public string SaveAsPath { get; set; }
    }
}
