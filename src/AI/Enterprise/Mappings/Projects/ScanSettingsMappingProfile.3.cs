/*
 * Builds AutoMapper maps from scan-settings contracts and domain black-box settings to the
 * Enterprise settings models, and one map back to the domain. White-box switches are read from
 * bits of CommonSettings.ScanAppType, and proxy settings get defaults for a missing password or
 * port. Black-box authentication is translated in both directions by switching on the credential
 * type, so both switches must cover the same types.
 */
using System.Linq;

using AI.Enterprise.Models.ProjectWizard;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication;
using AutoMapper;

namespace AI.Enterprise.Mappings.Projects;

public class ScanSettingsMappingProfile : Profile
{
	public ScanSettingsMappingProfile()
	{
		// Each flag is read from the ScanAppType bit set. UsePmAnalysis is true only when the
		// entry-point flag is set and the taint settings also request it.
		CreateMap<Messages.DataContracts.ScanSettings.ScanSettings, WhiteBoxSettingsModel>()
			.ForMember(x => x.UsePmAnalysis, x => x.MapFrom(src => src.CommonSettings.ScanAppType.HasFlag(Messages.DataContracts.Enums.ScanAppType.RemoteControlledSourceCodeEntryPoint) &&
				                                                       src.PmTaintSettings.UsePmAnalysis))
			.ForMember(x => x.ScanSpecificModules, x => x.MapFrom(src => src.CommonSettings.ScanAppType.HasFlag(Messages.DataContracts.Enums.ScanAppType.BuildArtifactMlScan)))
			.ForMember(x => x.PersonalDataAnalysisIsEnabled, x => x.MapFrom(src => src.CommonSettings.ScanAppType.HasFlag(Messages.DataContracts.Enums.ScanAppType.PersonalDataAnalysis)))
			.ForMember(x => x.IsPiiAnalysis, x => x.MapFrom(src => src.CommonSettings.ScanAppType.HasFlag(Messages.DataContracts.Enums.ScanAppType.PiiScan)));


		// Host becomes ConnectionUrl, a null password becomes an empty string and a null port
		// becomes 3128, so the model never carries null for these; a port of 8080 passes through
		// unchanged.
		CreateMap<Domain.ScanSettings.BlackBox.BlackBoxProxySettings, BlackBoxProxySettingsModel>()
			.ForMember(x => x.IsEnabled, x => x.MapFrom(p => p.IsEnabled))
			.ForMember(x => x.ConnectionUrl, x => x.MapFrom(p => p.Host))
			.ForMember(x => x.ProxyPassword, x => x.MapFrom(p => p.Password ?? string.Empty))
			.ForMember(x => x.ProxyPort, x => x.MapFrom(p => p.Port ?? 3128));

		// The whole model is built in ConstructUsing, and ForAllMembers Ignore stops AutoMapper
		// from then filling members by name, which would otherwise overwrite what the switch
		// produced.
		CreateMap<Domain.ScanSettings.BlackBox.BlackBoxAuthentication, BlackBoxAuthenticationFullModel>()
			.ConstructUsing((auth, _) =>
			{
				if (auth == null)
				{
					return null;
				}

				var model = new BlackBoxAuthenticationFullModel();

				// Only the sub-model for the credential type is filled and the others stay null.
				// Any other type leaves all three null, but Type is still set.
				switch (auth.AuthItem.Credentials.Type)
				{
					case Domain.ScanSettings.BlackBox.Enums.AuthType.Form:
					{
						// Key names come from the Name of each credential and the entered values
						// from Value. Address, XPath and template are trimmed through ?. so a null
						// stays null, while a null password becomes an empty string.
						model.Form = new BlackBoxFormAuthenticationModel
						{
							LoginKey = auth.AuthItem.Credentials.Login.Name,
							PasswordKey = auth.AuthItem.Credentials.Password.Name,
							Login = auth.AuthItem.Credentials.Login.Value,
							Password = auth.AuthItem.Credentials.Password.Value ?? string.Empty,
							FormAddress = auth.AuthItem.FormUrl?.Trim(),
							FormXPath = auth.AuthItem.FormXpath?.Trim(),
							ValidationTemplate = auth.AuthItem.RegexpOfSuccess?.Trim(),
							FormDetection = auth.AuthItem.FormDetection
						};

						break;
					}
					case Domain.ScanSettings.BlackBox.Enums.AuthType.Http:
					{
						// HTTP credentials carry only values and no key names; the test URL is
						// trimmed and a null password becomes empty.
						model.Http = new BlackBoxHttpAuthenticationModel
						{
							Login = auth.AuthItem.Credentials.Login.Value,
							Password = auth.AuthItem.Credentials.Password.Value ?? string.Empty,
							ValidationAddress = auth.AuthItem.TestUrl?.Trim()
						};
						break;
					}
					case Domain.ScanSettings.BlackBox.Enums.AuthType.Cookies:
					{
						model.Cookie =  new BlackBoxRawCookieAuthenticationModel
						{
							ValidationAddress = auth.AuthItem.TestUrl,
							ValidationTemplate = auth.AuthItem.RegexpOfSuccess,
							Cookie = auth.AuthItem.Credentials.Cookie
						};
						break;
					}
				}

				model.Type = auth.AuthItem.Credentials.Type;

				return model;
			})
			.ForAllMembers(x => x.Ignore());
		// Type is copied first and SetModelForAuthType then fills the sub-model for it. Unlike the
		// domain map, member conventions are not switched off, so AutoMapper still maps same-named
		// members afterwards.
		CreateMap<Messages.DataContracts.ScanSettings.BlackBoxSettings.BlackBoxAuthenticationSettings,
				BlackBoxAuthenticationFullModel>()
			.ConstructUsing(x => new BlackBoxAuthenticationFullModel
				{
					Type = x.AuthType
				}
				.SetModelForAuthType(x)
			);

		// Only AuthItem has a custom rule; other members of the domain type are matched by name.
		CreateMap<BlackBoxAuthenticationFullModel, Domain.ScanSettings.BlackBox.BlackBoxAuthentication>()
			.ForMember(x => x.AuthItem, x => x.MapFrom((src, _) =>
			{
				// The branches write straight into item.Credentials.Login and Password, so a new
				// AuthenticationItem must already hold these nested objects.
				var item = new Domain.ScanSettings.BlackBox.AuthenticationItem();

				// Only the sub-model named by Type is read, so it must be non-null. Type is copied
				// whichever branch runs.
				switch (src.Type)
				{
					case Domain.ScanSettings.BlackBox.Enums.AuthType.Form:
					{
						// Form values are copied as entered, with no trimming and no null-to-empty
						// step, unlike the Cookies branch below.
						item.Credentials.Login.Name = src.Form.LoginKey;
						item.Credentials.Login.Value = src.Form.Login;
						item.Credentials.Password.Name = src.Form.PasswordKey;
						item.Credentials.Password.Value = src.Form.Password;
						item.FormUrl = src.Form.FormAddress;
						item.FormXpath = src.Form.FormXPath;
						item.RegexpOfSuccess = src.Form.ValidationTemplate;
						item.FormDetection = src.Form.FormDetection;
						break;
					}
					case Domain.ScanSettings.BlackBox.Enums.AuthType.Http:
					{
						item.Credentials.Login.Value = src.Http.Login;
						item.Credentials.Password.Value = src.Http.Password;
						item.TestUrl = src.Http.ValidationAddress;
						break;
					}
					case Domain.ScanSettings.BlackBox.Enums.AuthType.Cookies:
					{
						// All three cookie fields are trimmed without null checks, so each must be
						// present.
						item.TestUrl = src.Cookie.ValidationAddress.Trim();
						item.RegexpOfSuccess = src.Cookie.ValidationTemplate.Trim();
						item.Credentials.Cookie = src.Cookie.Cookie.Trim();
						break;
					}
				}

				item.Credentials.Type = src.Type;

				return item;
			}));

		// Each custom header is indexed as a pair, element 0 the key and element 1 the value, so
		// ["X-Trace", "on"] becomes Key X-Trace and Value on; a null header list gives an empty
		// array rather than null.
		CreateMap<Messages.DataContracts.ScanSettings.ScanSettings, BlackBoxSettingsBaseModel>()
			.ForMember(x => x.Site, x => x.MapFrom(src => src.CommonSettings.Site))
			.ForMember(x => x.ScanLevel, x => x.MapFrom(src => src.BlackBoxSettings.Level))
			.ForMember(x => x.SslCheck, x => x.MapFrom(src => src.BlackBoxSettings.SslCheck))
			.ForMember(x => x.ScanScope, x => x.MapFrom(src => src.BlackBoxSettings.ScanScope))
			.ForMember(x => x.CustomHeaders, x => x.MapFrom(src => src.BlackBoxSettings.CustomHeaders != null ? src.BlackBoxSettings.CustomHeaders.Select(x => new HttpHeaderModel
				{
					Key = x[0],
					Value = x[1]
				}).ToArray() : System.Array.Empty<HttpHeaderModel>()
			));
	}
}
