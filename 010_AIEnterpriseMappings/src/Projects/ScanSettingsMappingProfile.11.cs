using AI.Domain.Common.ProjectAssessment;
using AI.Enterprise.Models.Projects.Requests;
using AI.Enterprise.Models.Projects.Responses;
using AutoMapper;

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
}
