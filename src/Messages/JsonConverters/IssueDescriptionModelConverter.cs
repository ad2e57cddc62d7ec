/*
 * Builds an IssueDescriptionModel from JSON, picking the concrete description value type from the
 * issueType field.
 */
using AI.Enterprise.Contracts.Model;
using Newtonsoft.Json.Linq;
using Utilities.Common.Json.Converters;

namespace Messages.JsonConverters
{
	public class IssueDescriptionModelConverter : CustomJsonConverter<IssueDescriptionModel>
	{
		protected override IssueDescriptionModel Create(System.Type objectType, JObject jsonObject)
		{
			var model = new IssueDescriptionModel();

			// Without an identity property the model is returned with only its defaults, and
			// issueType is never read.
			var isUploadedToken = jsonObject["identity"];

			if (null != isUploadedToken)
			{
                model.Identity = isUploadedToken.ToString();
                var issueDescriptionType = (DataContracts.Enums.IssueType)jsonObject["issueType"].ToObject<DataContracts.Enums.IssueType>();
                model.IssueType = issueDescriptionType;

				// Five issue types share the general DescriptionValue shape, and
				// FileCryptocurrency uses FingerprintDescriptionValue. Any other type throws with
				// the type named in the message, so a new issue type needs a case here before its
				// descriptions can be read.
				switch (issueDescriptionType)
				{
				    case DataContracts.Enums.IssueType.Vulnerability:
				    case DataContracts.Enums.IssueType.License:
				    case DataContracts.Enums.IssueType.BadPractice:
				    case DataContracts.Enums.IssueType.Cve:
				    case DataContracts.Enums.IssueType.Secret:
                        model.DescriptionValue = jsonObject["descriptionValue"].ToObject<DataContracts.Description.DescriptionValue.DescriptionValue>();
                        break;
				
				    case DataContracts.Enums.IssueType.FileCryptocurrency:
                        model.DescriptionValue = jsonObject["descriptionValue"].ToObject<DataContracts.Description.DescriptionValue.FingerprintDescriptionValue>();
                        break;					
                                     
					default:
						throw new System.Exception(string.Format("Can't find converter for \"{0}\" description.", issueDescriptionType));
				}
			}

			return model;
		}
	}
}
