using AI.Enterprise.Mappings.Projects.SettingsFile;
using Xunit;

namespace Security.Tests.SettingsFile;

public class AiprojMapperConfigurationTests
{
    [Fact]
    public void ProfileConfigurationIsValid()
    {
        AiprojSettingsFileMapper.CreateConfiguration().AssertConfigurationIsValid();
    }
}
