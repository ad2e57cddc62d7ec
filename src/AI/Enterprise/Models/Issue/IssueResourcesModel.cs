/*
 * Bundles two read-only lookups keyed by string, one mapping to issue description models and one
 * to issue metadata, with no serialization attributes.
 */
using AI.Enterprise.Models.IssueDescription;
using Messages.DataContracts.Description.Abstract;
using System.Collections.Generic;

namespace AI.Enterprise.Models.Issue
{
    public class IssueResourcesModel
    {
        public IReadOnlyDictionary<string, IssueDescriptionModelBase> Descriptions { get; set; }
        public IReadOnlyDictionary<string, IssueBaseMetadata> Metadatas { get; set; }
    }
}
