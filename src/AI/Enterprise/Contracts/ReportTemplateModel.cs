/*
 * Transfer shape for a report template, including creator details and flags, with Type written in
 * JSON as its enum name; ToObject turns it into a ReportTemplate domain object.
 */
using AI.Domain.Report.Enums;
using AI.Domain.Report;
using AI.Enterprise.Contracts.Model;
using Messages.DataContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;

namespace AI.Enterprise.Contracts
{
    public class ReportTemplateModel
    {
        #region public properties
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Data { get; set; }

        public bool IsReadOnly { get; set; }

        public bool IsFavorite { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public ReportType Type { get; set; }

        public string OutputFileName { get; set; }

        public UserModel Creator { get; set; }

        public DateTime CreationDate { get; set; }
        #endregion public properties

        #region public methods
        /// <summary>
        /// Copies each field into a new ReportTemplate built with the same Id and reduces Creator
        /// to its id; a null Creator gives UserCreatorId Guid.Empty rather than failing.
        /// </summary>
        public ReportTemplate ToObject()
        {
            return new ReportTemplate(Id)
            {
                Name = Name,
                Data = Data,
                IsFavorite = IsFavorite,
                IsReadOnly = IsReadOnly,
                Type = Type,
                OutputFileName = OutputFileName,
                UserCreatorId = Creator?.Id ?? Guid.Empty,
                CreationDate = CreationDate
            };
        }
        #endregion public methods
    }
}
