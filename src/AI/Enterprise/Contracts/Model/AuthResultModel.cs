/*
 * Holds the result of an authentication: two tokens, an expiry time and whether the password must
 * be changed.
 */
using System;

namespace AI.Enterprise.Contracts.Model
{
    public class AuthResultModel
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        public DateTime ExpiredAt { get; set; }
        public bool NeedChangePassword { get; set; }
    }
}
