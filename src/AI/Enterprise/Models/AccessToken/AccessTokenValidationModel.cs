/*
 * A request body holding one string, the token value to check.
 */
namespace AI.Enterprise.Models.AccessToken
{
    public class AccessTokenValidationModel
    {
        public string Value { get; set; }
    }
}
