/*
 * Holds a project's id, name, settings id and creation date. The empty constructor lets
 * deserializers set the properties one by one, while the four-argument constructor sets all of
 * them at once.
 */
using System;
using AI.Enterprise.Contracts.Serialization.JsonConverters;
using Newtonsoft.Json;

namespace AI.Enterprise.Contracts.Model
{
    public class ProjectModel
    {
        public ProjectModel()
        {
        }

        public ProjectModel(Guid id, string name, Guid settingsId, DateTime creationDate)
        {
            Id = id;
            Name = name;
            SettingsId = settingsId;
            CreationDate = creationDate;
        }

        public Guid Id { get; set; }

        /// <summary>
        /// Only Name goes through WritingHtmlEscapeConverter; the other properties use default JSON
        /// handling.
        /// </summary>
        [JsonConverter(typeof(WritingHtmlEscapeConverter))]
        public string Name { get; set; }

        public Guid SettingsId { get; set; }

        public DateTime CreationDate { get; set; }
    }
}
