/*
 * Scan error payload without fields; the type itself carries the meaning.
 */
namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public class UnknownRequestErrorModel : ErrorBaseModel
{
}
