/*
 * Requests a WAF patch using only the common report request fields.
 */
namespace AI.Enterprise.Contracts.Report
{
    public class WafPatchGenerateModel : BaseReportGenerateModel
    {
    }
}
