/*
 * Converts old-format scan settings into the new ScanSettings shape. It starts from a defaulted
 * object with the same Id, then copies the name and common settings. Each optional section
 * (black-box and per-language) is mapped through the shared AutoMapper context only when the old
 * settings enable it. Sections that are not enabled keep whatever SetDefaults put there.
 */
using AutoMapper;
using Messages.DataContracts.Enums;
using Messages.DataContracts.OldScanSettings;
using Messages.DataContracts.OldScanSettings.Abstract;
using Messages.DataContracts.ScanSettings;
using Messages.DataContracts.ScanSettings.Settings;
using OldScanSettings = Messages.DataContracts.OldScanSettings.ScanSettings;
using ScanSettings = Messages.DataContracts.ScanSettings.ScanSettings;
 
namespace AI.Enterprise.Mappings.SqLiteScanSettings
{
    public class ScanSettingsConverter : ITypeConverter<IScanSettings, ScanSettings>
    {
        /// <summary>
        /// The destination argument is ignored, so every call returns a freshly built object rather
        /// than updating an existing one.
        /// </summary>
        public ScanSettings Convert(IScanSettings scanSettings, ScanSettings destination, ResolutionContext context)
        {
            // An explicit cast: a different IScanSettings implementation throws
            // InvalidCastException, and null passes the cast but fails at the Id access.
            var oldSettings = (OldScanSettings)scanSettings;
            var result = ScanSettingsDefaults.SetDefaults(new ScanSettings(oldSettings.Id));
            result.Name = oldSettings.Name;
            result.CommonSettings = context.Mapper.Map<CommonSettings>(oldSettings.Common);
            // Black-box settings are gated by their own boolean, not by a ScanAppType flag.
            if (oldSettings.IsBlackBoxScanEnabled)
            {
                result.BlackBoxSettings = context.Mapper.Map<BlackBoxSettings>(oldSettings.BlackBox);
            }
            // HasFlag tests each bit separately, so ScanAppType DotNet|Java maps only the DotNet
            // and Java sections below.
            if (oldSettings.ScanAppType.HasFlag(ScanAppType.DotNet))
            {
                result.DotNetSettings = context.Mapper.Map<DotNetSettings>(oldSettings.DotNet);
            }
            if (oldSettings.ScanAppType.HasFlag(ScanAppType.Jsa))
            {
                result.JsaDotNetSettings = context.Mapper.Map<JsaDotNetSettings>(oldSettings.JsaDotNet);
            }
            if (oldSettings.ScanAppType.HasFlag(ScanAppType.JavaScript))
            {
                result.JavaScriptSettings = context.Mapper.Map<JavaScriptSettings>(oldSettings.JavaScript);
            }
            if (oldSettings.ScanAppType.HasFlag(ScanAppType.Java))
            {
                result.JavaSettings = context.Mapper.Map<JavaSettings>(oldSettings.Java);
            }
            if (oldSettings.ScanAppType.HasFlag(ScanAppType.Php))
            {
                result.PhpSettings = context.Mapper.Map<PhpSettings>(oldSettings.PHP);
            }
            if (oldSettings.ScanAppType.HasFlag(ScanAppType.Pm))
            {
                result.PmTaintSettings = context.Mapper.Map<PmTaintSettings>(oldSettings.PmTaint);
            }
            if (oldSettings.ScanAppType.HasFlag(ScanAppType.Python))
            {
                result.PythonSettings = context.Mapper.Map<PythonSettings>(oldSettings.Python);
            }
            return result;
        }
        
    }
}
