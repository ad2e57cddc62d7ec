/*
 * Immutable pair of user name and API URI; Default is built with the private constructor, so both
 * of its properties are null.
 */
namespace AI.Common.Options
{
    public sealed class EnterpriseClientSettings
    {
        public static readonly EnterpriseClientSettings Default = new EnterpriseClientSettings();

        public EnterpriseClientSettings(string userName, string apiUri)
        {
            UserName = userName;
            ApiUri = apiUri;
        }

        private EnterpriseClientSettings() { }

        public string UserName { get; }

        public string ApiUri { get; }
    }
}
