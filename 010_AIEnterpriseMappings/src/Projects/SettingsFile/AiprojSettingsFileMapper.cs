using AutoMapper;

namespace AI.Enterprise.Mappings.Projects.SettingsFile
{
    /// <summary>
    /// The mapper that the settings-file services take: an AutoMapper configuration with
    /// <see cref="AiprojSettingsFileMapperProfile"/>, made once where the program makes its services.
    /// </summary>
    public static class AiprojSettingsFileMapper
    {
        public static MapperConfiguration CreateConfiguration() =>
            new MapperConfiguration(cfg => cfg.AddProfile<AiprojSettingsFileMapperProfile>());

        public static IMapper Create() => CreateConfiguration().CreateMapper();
    }
}
