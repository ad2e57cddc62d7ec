/*
 * Abstract base with no members; scan error payload types derive from it.
 */
namespace AI.Enterprise.Models.Scan.Error.ErrorBaseModels;

public abstract class ErrorBaseModel
{
}
