namespace AI.Enterprise.Contracts.Update
{
	/// <summary>
	/// Keys used for error details, mostly in update and certificate errors. Values are matched as
	/// strings. Most are camelCase, but SourceVersionControlSystemErrorDetail is PascalCase.
	/// </summary>
	public static class ApiErrorDetailType
	{
		/// <summary>
		/// Размеры файлов пакета с обновлением не соответствуют значениям в манифесте
		/// </summary>
		public const string FilesSizeIsIncorrect = "filesSizeIsIncorrect";

		/// <summary>
		/// Хэши файлов пакета с обновлением не соответствуют значениям в манифесте
		/// </summary>
		public const string FilesHashesIsIncorrect = "filesHashesIsIncorrect";
		/// <summary>
		/// Detail keys for the product and version that an error refers to.
		/// </summary>
		public const string Product = "product";
		public const string Version = "version";
		/// <summary>
		/// Holds the server parameter validation results.
		/// </summary>
		public const string ServerParametersValidationResult = "serverParametersValidationResult";
		
		/// <summary>
		/// Подпись не прошла проверку надежности
		/// </summary>
		public const string SignIsIncorrect = "signIsIncorrect";
		/// <summary>
		/// Holds the exit code of the installer when it fails.
		/// </summary>
		public const string InstallerExitCode = "installerExitCode";
		public const string File = "file";
		public const string CertificateValidateInfo = "certificateValidateInfo";
		public const string TrackerKey = "trackerKey";
		/// <summary>
		/// Unlike its neighbours, this value is PascalCase.
		/// </summary>
		public const string SourceVersionControlSystemErrorDetail = "SourceVersionControlSystemErrorDetail";
		public const string ReportErrorText = "reportErrorText";
	}
}
