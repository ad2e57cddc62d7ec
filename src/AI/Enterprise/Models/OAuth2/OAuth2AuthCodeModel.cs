/*
 * Wraps an OAuth 2 authorisation code, which is fixed once constructed.
 */
namespace AI.Enterprise.Models.OAuth2
{
    public class OAuth2AuthCodeModel
    {
        public OAuth2AuthCodeModel(string code)
        {
            Code = code;
        }

        public string Code { get; }
    }
}
