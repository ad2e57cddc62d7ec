/*
 * Sealed scan error payload with no fields; the type itself is the message.
 */
namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public sealed class DNSResolvingErrorModel : ErrorBaseModel
{
}
