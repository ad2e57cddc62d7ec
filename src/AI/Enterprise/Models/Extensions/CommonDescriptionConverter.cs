using AI.Enterprise.Models.IssueDescription;
using Messages.DataContracts.Description;
using Messages.DataContracts.Description.Abstract;
using Messages.DataContracts.Description.DescriptionValue;

namespace AI.Enterprise.Models.Extensions;

public class CommonDescriptionConverter : IDescriptionConverter
{
    public void FillModelValue(IssueDescriptionModel model, DescriptionBaseValue description)
    {
        // This is a direct cast, so a description of another concrete type throws
        // InvalidCastException, while null passes through and is caught by the check below.
        var value = (DescriptionValue)description;
        if (value == null || model == null)
            return;
        
        model.Header = description.Header;
        model.DescriptionHtml = value.Html;
        model.DescriptionText = description.Description;
        model.DescriptionMarkdown = value.Markdown;
    }

    public DescriptionBaseValue DescriptionToDomainObject(IssueDescriptionModel model)
    {
        return model == null 
            ? null 
            : new DescriptionValue(model.Header, model.DescriptionText, model.DescriptionHtml)
            {
                Markdown = model.DescriptionMarkdown
            };
    }

    public void FillMetadataModel(IssueMetadataModel model, IssueBaseMetadata metadata)
    {
        // Metadata of any other type leaves the model untouched and raises no error.
        if (metadata is not IssueMetadata md)
            return;
        
        model.CweId = md.CweId;
        model.Nist = md.Nist;
        model.OwaspId = md.OwaspId;
        model.PciId = md.PciId;
    }

    public IssueBaseMetadata MetadataToDomainObject(IssueMetadataModel model)
    {
        return model == null 
            ? null 
            : new IssueMetadata(model.Identity, model.IssueType, model.Level, model.CweId, model.OwaspId, model.PciId, model.Nist);
    }
}
