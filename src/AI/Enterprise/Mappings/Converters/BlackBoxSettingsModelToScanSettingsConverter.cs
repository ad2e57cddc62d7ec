/*
 * Merges a black-box settings model into a scan settings object. If no settings object is
 * supplied, it starts from a defaulted one. It then sets or clears the black-box flag in the
 * shared application-type mask.
 */
using AI.Enterprise.Models.Scan.Settings.BlackBox;
using Messages.DataContracts.Enums;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Abstract;
using AutoMapper;

namespace AI.Enterprise.Mappings.Converters
{
    public class BlackBoxSettingsModelToScanSettingsConverter : ITypeConverter<BlackBoxSettingsModel, IScanSettings>
    {
        public IScanSettings Convert(BlackBoxSettingsModel source, IScanSettings destination, ResolutionContext context)
        {
            if (destination == null)
            {
                destination = ScanSettingsDefaults.SetDefaults(new ScanSettings());
            }

            context.Mapper.Map(source, destination.BlackBox);
            destination.Common.RunAutocheckAfterScan = source.RunAutocheckAfterScan;
            // Only the BlackBox bit changes, so any other scan types already in the mask stay set
            // whether the black-box part is activated or deactivated.
            destination.Common.ScanAppType = source.IsActive
                ? destination.Common.ScanAppType | ScanAppType.BlackBox
                : destination.Common.ScanAppType & ~ScanAppType.BlackBox;
            return destination;
        }
    }
}
