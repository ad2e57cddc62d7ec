/*
 * Builds the project-wizard settings view from an IScanSettings instance. The parameterless
 * constructor serves deserialization. The other constructor copies fields from the settings,
 * builds white-box settings and starts black-box settings empty.
 */
using System;

namespace AI.Enterprise.Models.ProjectWizard
{
	using AI.Enterprise.Models.Scan.Settings.BlackBox;
	using AI.Domain.ScanSettings.Enums;

	using Messages.DataContracts.Enums;
	using Messages.DataContracts.Enums.Extensions;
	using Messages.DataContracts.ScanSettings.Abstract;

	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;

	using Utilities;

	using AI.Enterprise.Contracts.Serialization.JsonConverters;
	using AI.Enterprise.Models.Serialization.JsonConverters;

	#region Base

	public class BaseProjectSettingsModel
	{
		[JsonConstructor]
		public BaseProjectSettingsModel()
		{}

		public BaseProjectSettingsModel(Guid projectId, IScanSettings settings, string name = null)
		{
			// Null settings leave every property at its default, so projectId is dropped and
			// WhiteBox and BlackBox stay null.
			if (settings == null) return;

			var projectProgrammingLanguageGroup = settings.Common.ProgrammingLanguage.ToProgrammingLanguageGroup();

			Id                       = projectId;
			// Only null falls back to the settings' name, so an empty string passed in is kept.
			Name                     = name ?? settings.Name;
			ProgrammingLanguageGroup = projectProgrammingLanguageGroup;
			ProjectUrl               = settings.Common.Site;
			// True whenever the BlackBox flag is set, whatever other ScanAppType flags accompany
			// it.
			BlackBoxEnabled          = settings.Common.ScanAppType.HasFlag(ScanAppType.BlackBox);

			WhiteBox = new WhiteBoxSettingsModel(settings);
			BlackBox = new BlackBoxSettingsBaseModel();
		}

		public Guid Id { get; set; }

		[JsonConverter(typeof(WritingHtmlEscapeConverter))]
		public string Name { get; set; }

		[JsonConverter(typeof(StringEnumConverter))]
		public ProgrammingLanguageGroup ProgrammingLanguageGroup { get; set; }

		public string ProjectUrl { get; set; }

		public WhiteBoxSettingsModel WhiteBox { get; set; }
		public bool                  BlackBoxEnabled { get;      set; }
		public BlackBoxSettingsBaseModel   BlackBox { get; set; }

		public void TrimFields()
		{
			// The null-conditional keeps a missing name or URL null instead of throwing.
			Name = Name?.Trim();
			ProjectUrl = ProjectUrl?.Trim();
		}
	}

	#endregion
}
