/*
 * Classifies the initiator behind a token by asking an ITokenReader for the token's auth scope.
 */
using System;

using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Security.Jwt;

namespace AI.Enterprise.Security.Extensions
{
	public static class TokenExtensions
	{
		/// <summary>
		/// Exchange and AccessToken scopes both yield AccessToken, and any other scope falls
		/// through to User. A null reader, or a null, empty or whitespace token, throws
		/// ArgumentNullException.
		/// </summary>
		public static InitiatorType GetnInitiatorType(ITokenReader tokenReader, string token)
		{
			if (tokenReader is null)
			{
				throw new ArgumentNullException(nameof(tokenReader));
			}

			if (string.IsNullOrWhiteSpace(token))
			{
				throw new ArgumentNullException(nameof(token));
			}

			switch (tokenReader.GetAuthScopeType(token))
			{
				case AuthScopeType.Exchange:
				case AuthScopeType.AccessToken:
					{
						return InitiatorType.AccessToken;
					}
			}

			return InitiatorType.User;
		}
	}
}
