/*
 * Previous-version project settings: id, name, language group, project URL, and the white-box and
 * black-box setting blocks. Name is serialized through WritingHtmlEscapeConverter, and
 * StringEnumConverter writes the language group as its enum name.
 */
using AI.Enterprise.Contracts.Serialization.JsonConverters;
using AI.Domain.ScanSettings.Enums;
using AI.Enterprise.Models.PreviousVersion.ProjectWizard;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Serialization.JsonConverters;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using System;

namespace AI.Enterprise.Models.PreviousVersion.ProjectWizard
{
    [Obsolete]
    public class BaseProjectSettingsModel
    {
        public Guid Id { get; set; }

        [JsonConverter(typeof(WritingHtmlEscapeConverter))]
        public string Name { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public LegacyProgrammingLanguageGroup ProgrammingLanguageGroup { get; set; }

        public string ProjectUrl { get; set; }

        public WhiteBoxSettingsModel WhiteBox { get; set; }

        /// <summary>
        /// Kept apart from BlackBox; nothing here ties the flag to whether BlackBox is set.
        /// </summary>
        public bool BlackBoxEnabled { get; set; }

        public BlackBoxSettingsBaseModel BlackBox { get; set; }
    }
}
