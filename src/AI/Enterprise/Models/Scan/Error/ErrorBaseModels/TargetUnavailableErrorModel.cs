/*
 * Sealed scan error payload with no fields; the type is the message.
 */
namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public sealed class TargetUnavailableErrorModel : ErrorBaseModel
{
}
