using AI.Enterprise.Mappings.Projects.SettingsFile;
using Xunit;

namespace Security.Tests.Mappings;

public class MappingConfigurationTests
{
    [Fact]
    public void ConfigurationIsValid()
    {
        AiprojSettingsFileMapper.CreateConfiguration().AssertConfigurationIsValid();
    }
}
