/*
 * Maps a localized issue description onto the API model that matches its issue type, taking the
 * description value for one locale.
 */
using Messages.DataContracts.Description.DescriptionValue;
using Messages.DataContracts.Description.Abstract;
using System;

using Messages.DataContracts;
using Messages.DataContracts.Enums;

using AI.Enterprise.Contracts.Model;

namespace AI.Enterprise.Contracts.Extensions
{
    public static class IssueDescriptionExtensions
    {
        /// <summary>
        /// Returns null for a null description. Vulnerability, PatternMatching, ConfigurationFlaw,
        /// SecretsLeak and VulnerableComponent become an IssueDescriptionModel, with the locale's
        /// value cast to DescriptionValue. BinaryFingerprint becomes a
        /// FingerprintIssueDescriptionModel, with the value cast to FingerprintDescriptionValue.
        /// Any other issue type throws an Exception that quotes the description key.
        /// </summary>
        public static IssueDescriptionModelBase? ToModel(this IssueDescriptionBase description, int localeId) =>
            description == null
                ? null
                : description.IssueType switch
                {
                    IssueType.Vulnerability or
                        IssueType.PatternMatching or
                        IssueType.ConfigurationFlaw or
                        IssueType.SecretsLeak or
                        IssueType.VulnerableComponent => new IssueDescriptionModel
                        {
                            IssueType = description.IssueType,
                            DescriptionValue = (DescriptionValue)description[localeId],
                            Identity = description.Key
                        },
                    IssueType.BinaryFingerprint => new FingerprintIssueDescriptionModel
                    {
                        IssueType = description.IssueType,
                        DescriptionValue = (FingerprintDescriptionValue)description[localeId],
                        Identity = description.Key
                    },
                    _ => throw new Exception($"Can't map value for \"{description.Key}\" description.")
                };
    }
}
