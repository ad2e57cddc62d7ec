namespace AI.Enterprise.Contracts.Model.Initiator
{
	/// <summary>
	/// Integer values identify the kind of initiator, so new kinds need new numbers.
	/// </summary>
	public enum InitiatorType
	{
		/// <summary>
		/// Пользователь, авторизовавшийся с логином/паролем
		/// </summary>
		User = 0,

		/// <summary>
		/// Access-токен
		/// </summary>
		AccessToken = 1,

		/// <summary>
		/// Действия, инициированные системой
		/// </summary>
		System = 2,
	}
}
