/*
 * Registers two-way AutoMapper maps, built once when the profile is constructed, between the
 * current scan result and scan statistic models and their previous-version counterparts.
 */
using AI.Enterprise.Models.ScanResult;
using AutoMapper;
using System;

namespace AI.Enterprise.Mappings.PreviousVersion;

[Obsolete]
public class PreviousScanResultMappingProfile : Profile
{
    public PreviousScanResultMappingProfile()
    {
        MapScanResult();
    }

    private void MapScanResult()
    {
        CreateMap<ScanResultModel, Models.PreviousVersion.ScanResult.ScanResultModel>().ReverseMap();
        CreateMap<ScanStatisticModel, Models.PreviousVersion.ScanResult.ScanStatisticModel>().ReverseMap();
    }
}
