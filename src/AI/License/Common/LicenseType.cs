/*
 * Byte-sized license status: no key, valid, or an expiry kind.
 */
namespace AI.License.Common;

public enum LicenseType : byte
{
    NoKey,

    Valid,

    DateExpired,

    FileCountExpired,

    LineCountExpired
}
