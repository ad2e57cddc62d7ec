/*
 * Subclass of ErrorBaseModel that adds no fields of its own.
 */
namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels
{
    public class AuthFailedModel : ErrorBaseModel { }
}
