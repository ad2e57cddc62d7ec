/*
 * User fields that an external provider's attributes can be mapped onto.
 */
namespace AI.Domain.ExternalAuth.Enums
{
    public enum UserMappingFieldType
    {
        LoginField,
        Name,
        Email
    }
}
