using Newtonsoft.Json;

namespace AI.Enterprise.Models.Report;

/// <summary>
/// Параметры создания патча для WAF.
/// </summary>
public class WafPatchGenerateModel : BaseReportGenerateModel
{
}
