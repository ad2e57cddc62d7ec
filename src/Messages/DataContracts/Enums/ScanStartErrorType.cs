/*
 * Declares ScanStartErrorType as an enum with no named members; its values come only from casts.
 */
namespace Messages.DataContracts.Enums
{
    public enum ScanStartErrorType
    {
    }
}
