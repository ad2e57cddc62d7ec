/*
 * Converts fingerprint (component) descriptions and metadata between domain objects and API
 * models. Only the header and text travel with the description. The metadata carries the component
 * name, CVE, CWE and two CVSS blocks.
 */
using AI.Enterprise.Models.IssueDescription;
using Messages.DataContracts.Description;
using Messages.DataContracts.Description.Abstract;
using Messages.DataContracts.Description.Common;
using Messages.DataContracts.Description.DescriptionValue;

namespace AI.Enterprise.Models.Extensions;

public class ComponentDescriptionConverter : IDescriptionConverter
{
    public void FillModelValue(IssueDescriptionModel model, DescriptionBaseValue description)
    {
        // This is a direct cast, so a non-fingerprint description throws InvalidCastException,
        // while null returns without changing the model.
        var value = (FingerprintDescriptionValue)description;
        if (value == null || model == null)
            return;
        
        model.Header = description.Header;
        model.DescriptionText = description.Description;
    }

    public DescriptionBaseValue DescriptionToDomainObject(IssueDescriptionModel model)
    {
        // The model does not carry the three remaining fields, so they are filled with empty
        // strings.
        return model == null 
            ? null 
            : new FingerprintDescriptionValue(model.Header, model.DescriptionText, string.Empty, string.Empty, string.Empty);
    }

    public void FillMetadataModel(IssueMetadataModel model, IssueBaseMetadata metadata)
    {
        if (metadata is not IssueFingerprintMetadata fingerprint)
            return;
        
        model.CweId = fingerprint.CweId;
        // Both CVSS models are always created, and when the domain CVSS data is null their vector
        // and score are null instead.
        model.Component = new IssueComponentMetadataModel
        {
            ComponentName = fingerprint.ComponentName,
            CveId = fingerprint.CveId,
            Cvss2 = new CvssModel
            {
                BaseVector = fingerprint.Cvss2?.Base,
                BaseScore = fingerprint.Cvss2?.BaseScore
            },
            Cvss3 = new CvssModel
            {
                BaseVector = fingerprint.Cvss3?.Base,
                BaseScore = fingerprint.Cvss3?.BaseScore
            }
        };
    }

    public IssueBaseMetadata MetadataToDomainObject(IssueMetadataModel model)
    {
        return model == null
            ? null
            : new IssueFingerprintMetadata(
                model.Identity,
                model.IssueType,
                model.Level,
                model.Component?.ComponentName,
                model.Component?.CveId,
                model.CweId,
                CvssToDomainObject(model.Component?.Cvss2),
                CvssToDomainObject(model.Component?.Cvss3));
    }
    
    /// <summary>
    /// FillMetadataModel always creates both CvssModel objects, so a model filled that way maps
    /// back to non-null CvssData whose vector and score may be null. The last two arguments are
    /// always empty strings.
    /// </summary>
    private static CvssData CvssToDomainObject(CvssModel model)
    {
        return model == null 
            ? null 
            : new CvssData(model.BaseVector, model.BaseScore, string.Empty, string.Empty);
    }
}
