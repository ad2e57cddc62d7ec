/*
 * Byte-backed enum of credential authentication schemes; Unknown, value 0, is the default.
 */
namespace AI.Domain.IssueTracker.Credential;

public enum AuthType : byte
{
    Unknown,
    Basic,
    OAuth1A
}
