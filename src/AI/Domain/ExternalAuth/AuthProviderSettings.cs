/*
 * Empty abstract base type whose protected constructor permits creation only through derived
 * classes.
 */
namespace AI.Domain.ExternalAuth
{
    public abstract class AuthProviderSettings
    {
        protected AuthProviderSettings()
        {
        }
    }
}
