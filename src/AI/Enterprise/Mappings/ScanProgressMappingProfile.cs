/*
 * Registers a two-way AutoMapper map between the domain ScanProgress and ScanProgressModel,
 * matching members by name.
 */
using AI.Domain.Scan;
using AI.Enterprise.Models.ScanScheduler;
using AI.Enterprise.Contracts;
using AutoMapper;

namespace AI.Enterprise.Mappings
{
    public class ScanProgressMappingProfile : Profile
    {
        public ScanProgressMappingProfile()
        {
            CreateMap<ScanProgress, ScanProgressModel>().ReverseMap();
        }
    }
}
