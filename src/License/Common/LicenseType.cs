/*
 * Byte-sized license states; NoKey is zero, so default(LicenseType) reads NoKey.
 */
namespace License.Common
{
    public enum LicenseType : byte
    {
        NoKey,

        Valid,

        DateExpired,

        FileCountExpired,

        LineCountExpired
    }
}
