/*
 * Subclass of ErrorBaseModel with no added members of its own.
 */
namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels
{
    public class ConnectionErrorModel : ErrorBaseModel { }
}
