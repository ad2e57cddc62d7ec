/*
 * Converts an access token or a user into an InitiatorModel that records who started an action.
 * Both overloads return null for null input instead of throwing.
 */
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Security.Model;

namespace AI.Enterprise.Security.Extensions
{
	public static class InitiatorModelExtensions
	{
		public static InitiatorModel ToInitiatorModel(this AccessTokenModel accessToken)
		{
			if (accessToken != null)
			{
				// For a token, Id and RelatedEntityId both carry the token's own Id, and Email is
				// left unset.
				return new InitiatorModel
				{
					Id = accessToken.Id,
					Name = accessToken.Name,
					Type = InitiatorType.AccessToken,
					RelatedEntityId = accessToken.Id,
				};
			}

			return null;
		}

		public static InitiatorModel ToInitiatorModel(this User user)
		{
			if (user != null)
			{
				return new InitiatorModel
				{
					Id = user.Id,
					Name = user.Name,
					RelatedEntityId = user.Id,
					Email = user.Email,
					Type = InitiatorType.User,
				};
			}

			return null;
		}
	}
}
