/*
 * Byte-sized license error kinds; Unknown is zero, the default value.
 */
namespace License.Exceptions
{
    public enum LicenseErrorType : byte
    {
        Unknown,

        NotFound,

        Expired
    }
}
