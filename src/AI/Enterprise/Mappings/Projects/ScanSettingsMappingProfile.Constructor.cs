using AI.Enterprise.Models.Scan.Settings;
using AutoMapper;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Mappings.Projects;

public partial class ScanSettingsMappingProfile : Profile
{
    /// <summary>
    /// AutoMapper runs profile constructors at configuration time; mappings must be registered
    /// here.
    /// </summary>
    public ScanSettingsMappingProfile()
    {
        // MapScanSettings is defined in another part of this partial class.
        MapScanSettings();
    }

    /// <summary>
    /// The JSA scripting folder belongs to the JavaScript analysis engine (AIOne): a scan without it
    /// shows none.
    /// </summary>
    private static void HideJSASpecificOptions(ScanSettingsModel scanSettingsModel, ScanAppType scanAppType)
    {
        if (!scanAppType.HasFlag(ScanAppType.AIOne))
        {
            scanSettingsModel.JsaScriptingFolder = null;
        }
    }
}
