/*
 * Turns issue descriptions into view models chosen by issue type, and bundles such models with
 * issue metadata in string-keyed dictionaries. ToModel returns null for a null input. Fingerprint
 * issues get a fingerprint-specific model, and the other five listed types get the general model.
 * Any other type throws.
 */
using AI.Enterprise.Contracts.Model;
using System;
using System.Collections.Generic;

using Messages.DataContracts.Description.DescriptionValue;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Models.PreviousVersion.IssueDescription
{
	using Messages.DataContracts.Description.Abstract;

	public static class IssueDescriptionExtensions
	{
		/// <summary>
		/// localeId goes straight to the description's indexer, and the entry it returns is cast to
		/// the value type the chosen model expects: FingerprintDescriptionValue for Fingerprint,
		/// DescriptionValue for the rest.
		/// </summary>
		public static IssueDescriptionModelBase ToModel(this IssueDescriptionBase description, Int32 localeId)
		{
			return description == null
				? null
				: description.IssueType switch
				{
					IssueType.Taint => new IssueDescriptionModel
					{
						IssueType         = description.IssueType,
						DescriptionValue  = (DescriptionValue)description[localeId],
						Identity          = description.Key,
					},
					IssueType.Segment => new IssueDescriptionModel
					{
						IssueType        = description.IssueType,
						DescriptionValue = (DescriptionValue)description[localeId],
						Identity         = description.Key,
					},
					IssueType.Fingerprint => new FingerprintIssueDescriptionModel
					{
						IssueType        = description.IssueType,
						DescriptionValue = (FingerprintDescriptionValue)description[localeId],
						Identity         = description.Key,
					},
					IssueType.DataLeak => new IssueDescriptionModel
					{
						IssueType        = description.IssueType,
						DescriptionValue = (DescriptionValue)description[localeId],
						Identity         = description.Key,
					},
					IssueType.BlackBox => new IssueDescriptionModel
					{
						IssueType        = description.IssueType,
						DescriptionValue = (DescriptionValue)description[localeId],
						Identity         = description.Key,
					},
					IssueType.Sca => new IssueDescriptionModel
					{
						IssueType        = description.IssueType,
						DescriptionValue = (DescriptionValue)description[localeId],
						Identity         = description.Key,
					},
					_ => throw new Exception($"Can't map value for \"{description.Key}\" description.")
				};
		}
	}

	/// <summary>
	/// Both dictionaries stay null until assigned, because the class sets no defaults.
	/// </summary>
	public class IssueResourcesModel
	{
		public IReadOnlyDictionary<String, IssueDescriptionModelBase> Descriptions { get; set; }
		public IReadOnlyDictionary<String, IssueBaseMetadata>         Metadatas    { get; set; }
	}
}
