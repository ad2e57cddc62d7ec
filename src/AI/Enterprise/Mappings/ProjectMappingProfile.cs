/*
 * Registers AutoMapper maps that turn security project entities, active-scan items and scan-info
 * models into project models or entities, plus a two-way updater-info map.
 */
using Messages.DataContracts;
using AI.Domain.Scan;
using AI.Enterprise.Models.Project;
using AutoMapper;
using Messages.DataContracts.ScanSettings;
using AI.Enterprise.Models.ProjectWizard;
using Project = AI.Enterprise.Security.Entities.Project;

namespace AI.Enterprise.Mappings
{
    public class ProjectMappingProfile : Profile
	{
        public ProjectMappingProfile()
        {
            MapProject();
        }

        private void MapProject()
        {
            CreateMap<Project, ProjectModel>()
                .ReverseMap();

            // Active scan items supply only the project id and name, so SettingsId is set to
            // Guid.Empty and CreationDate and ProjectType keep their default values.
            CreateMap<ActiveScanItem, ProjectModel>()
                .ForMember(x => x.Id, opt => opt.MapFrom(x => x.ProjectId))
                .ForMember(x => x.Name, opt => opt.MapFrom(x => x.ProjectName))
                .ForMember(x => x.SettingsId, opt => opt.MapFrom(x => System.Guid.Empty))
                .ForMember(x => x.CreationDate, opt => opt.Ignore())
                .ForMember(x => x.ProjectType, opt => opt.Ignore());

            // LastScanDate comes from the Date member of LastScan, while FilePatterns and
            // ProjectType are left unset.
            CreateMap<ProjectWithScanInfoModel, Project>()
                .ForMember(dest => dest.FilePatterns, opt => opt.Ignore())
                .ForMember(dest => dest.ProjectType, opt => opt.Ignore())
                .ForMember(dest => dest.LastScanDate, opt => opt.MapFrom(source => source.LastScan.Date));

            CreateMap<UpdaterInfo, UpdaterInfoModel>().ReverseMap();
        }
    }
}
