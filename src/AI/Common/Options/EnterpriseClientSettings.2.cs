/*
 * Immutable pair of user name and API URI. The private constructor builds only the shared Default
 * instance, whose two properties stay null.
 */
namespace AI.Common.Options
{
    public sealed class EnterpriseClientSettings
    {
        private EnterpriseClientSettings()
        {
        }

        public EnterpriseClientSettings(string userName, string apiUri)
        {
            UserName = userName;
            ApiUri = apiUri;
        }

        public string UserName { get; }
        public string ApiUri { get; }

        public static readonly EnterpriseClientSettings Default = new EnterpriseClientSettings();
    }
}
