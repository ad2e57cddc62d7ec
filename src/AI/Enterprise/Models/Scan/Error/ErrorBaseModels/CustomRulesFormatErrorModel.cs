/*
 * Scan error payload with no fields; the type alone identifies it.
 */
namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class CustomRulesFormatErrorModel : ErrorBaseModel
{
}
