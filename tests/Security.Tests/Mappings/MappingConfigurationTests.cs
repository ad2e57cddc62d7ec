using AI.Enterprise.Mappings;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AutoMapper;
using AutoMapper.Internal;
using Xunit;

namespace Security.Tests.Mappings;

public class MappingConfigurationTests
{
    // Members that a profile leaves unset by its own choice: convention maps onto a target with
    // members the source lacks, as the profile's comments say.
    private static readonly Dictionary<string, string[]> LeftUnset = new()
    {
        ["EnterpriseLicenseModel -> EnterpriseLicensePreviousModel"] = new[] { "Key" },
        // the agent's report options, which the API's report parameters do not carry
        // 023's token model has no login; the root profile leaves only the e-mail out by name
        ["AccessTokenModel -> InitiatorModel"] = new[] { "Login" },
        // the issue profile: the component's fingerprints are set after the map; the rating's level
        // and the advisory's references have no counterpart in the models to be read back from
        ["VulnerabilityFullModel -> IssueFingerprintSca"] = new[] { "FingerprintIds" },
        ["VulnerabilityFullModel -> IssueSca"] = new[] { "FingerprintIds" },
        ["CvssModel -> ScaCvssData"] = new[] { "Level" },
        ["PtOsvModel -> PtOsvData"] = new[] { "References" },
        // the older PM rule profile: its create model has no contact or vulnerability type
        ["PmRuleCreateUpdateModel -> PmRule"] = new[] { "ContactInfo", "VulnerabilityType" },
        ["UserReportParametersModel -> UserReportParameters"] = new[] { "FormatType", "CreatePdfPrintVersion", "IncludeSuppressedVulnerabilities", "IncludeDiscardedVulnerabilities", "IncludeSuspectedVulnerabilities" },
    };

    [Fact]
    public void EachProfileOfTheProgramsMapperIsValid()
    {
        var configuration = AiprojSettingsFileMapper.CreateConfiguration();

        foreach (var profileType in AiprojSettingsFileMapper.ProfileTypes.Append(typeof(InfrastructureMappingProfile)))
        {
            try
            {
                configuration.Internal().AssertConfigurationIsValid(profileType.FullName);
            }
            catch (AutoMapperConfigurationException e) when (e.Errors != null)
            {
                foreach (var error in e.Errors)
                {
                    var map = $"{error.TypeMap.SourceType.Name} -> {error.TypeMap.DestinationType.Name}";
                    Assert.True(LeftUnset.TryGetValue(map, out var unset), $"{profileType.Name}: {map}: {string.Join(", ", error.UnmappedPropertyNames)}");
                    Assert.Equal(unset, error.UnmappedPropertyNames);
                }
            }
        }
    }
}
