/*
 * Builds the black-box view model from a parsed settings file. IsActive comes from whether the
 * file's scan modules include BlackBox, whether or not a BlackBoxSettings section exists. Scalar
 * fields are copied directly. Nested parts (authentication, proxy, black and white address lists)
 * go through the same AutoMapper context, so their own maps or converters apply.
 */
using System.Linq;
using AI.Domain.ScanSettings.Enums;
using AI.Domain.SettingsFile;
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using AutoMapper;

namespace AI.Enterprise.Mappings.Projects.SettingsFile
{
    internal class FileToBlackBoxConverter : ITypeConverter<AiprojSettingsFile, BlackBoxSettingsModel>
    {
        public BlackBoxSettingsModel Convert(AiprojSettingsFile source, BlackBoxSettingsModel dest, ResolutionContext context)
        {
            if (source is null)
            {
                return dest;
            }

            // Without a BlackBoxSettings section the model carries only IsActive; every other
            // property keeps its default.
            if (source.BlackBoxSettings is null)
            {
                return new BlackBoxSettingsModel { IsActive = source.ScanModules.Contains(ScanModuleType.BlackBox) };
            }

                // AdditionalHttpHeaders becomes an array with one HttpHeaderModel per key/value
                // pair, in source order; a null header list leaves the property null rather than
                // empty. For example, headers X-A=1 and X-B=2 become two models, X-A first.
                var blackBoxSettingsModel = new BlackBoxSettingsModel
                {
                    IsActive = source.ScanModules.Contains(ScanModuleType.BlackBox),
                    RunAutocheckAfterScan = source.BlackBoxSettings.RunAutocheckAfterScan,
                    Site = source.BlackBoxSettings.Site,
                    SslCheck = source.BlackBoxSettings.SslCheck,
                    Level = source.BlackBoxSettings.Level,
                    ScanScope = source.BlackBoxSettings.ScanScope,
                    Authentication = context.Mapper.Map<AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication.BlackBoxAuthenticationFullModel>(source.BlackBoxSettings.Authentication),
                    AdditionalHttpHeaders = source.BlackBoxSettings?.AdditionalHttpHeaders?.Select(x => new AI.Enterprise.Models.Scan.Settings.BlackBox.Authentication.HttpHeaderModel() { Key = x.Key, Value = x.Value }).ToArray(),
                    ProxySettings = context.Mapper.Map<BlackBoxProxySettingsModel>(source.BlackBoxSettings.ProxySettings),
                    BlackListedAddresses = context.Mapper.Map<System.Collections.Generic.IReadOnlyCollection<AI.Enterprise.Models.Scan.Settings.BlackBox.BlackBoxAddressModel>>(source.BlackBoxSettings?.BlackListedAddresses),
                    WhiteListedAddresses = context.Mapper.Map<System.Collections.Generic.IReadOnlyCollection<AI.Enterprise.Models.Scan.Settings.BlackBox.BlackBoxAddressModel>>(source.BlackBoxSettings?.WhiteListedAddresses)
                };

                return blackBoxSettingsModel;
        }
    }
}
