/*
 * Registers an AutoMapper map from EnterpriseLicenseModel to EnterpriseLicensePreviousModel,
 * pairing members by name.
 */
using AI.Enterprise.Models.License;
using AutoMapper;

namespace AI.Enterprise.Mappings;

public class EnterpriseLicenseModelProfile : Profile
{
    public EnterpriseLicenseModelProfile() =>
        CreateMap<EnterpriseLicenseModel, EnterpriseLicensePreviousModel>();
}
