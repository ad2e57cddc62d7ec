using AI.Enterprise.Models.IssueDescription;

namespace Messages.DataContracts.Description.Abstract
{
    /// <summary>
    /// Converts the description and metadata of one issue kind between the domain objects and the
    /// API models.
    /// </summary>
    public interface IDescriptionConverter
    {
        void FillModelValue(IssueDescriptionModel model, DescriptionBaseValue description);

        DescriptionBaseValue DescriptionToDomainObject(IssueDescriptionModel model);

        void FillMetadataModel(IssueMetadataModel model, IssueBaseMetadata metadata);

        IssueBaseMetadata MetadataToDomainObject(IssueMetadataModel model);
    }
}
