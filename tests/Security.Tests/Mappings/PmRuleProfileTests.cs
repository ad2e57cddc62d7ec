/*
 * Checks how pattern-matching rules, their vulnerability types, rule files and import settings map
 * through the program's mapper. The ProgrammingLanguages flags value is split into an array toward
 * models and files and joined back on the way in, and strings from clients or imported files are
 * trimmed. The first fact reuses one rule through several maps, so later asserts depend on earlier
 * ones.
 */
using AI.Domain.Configs;
using AI.Domain.PmRuleVulnTypes;
using AI.Enterprise.Mappings.Projects.SettingsFile;
using AI.Enterprise.Models.Configs.PmRules;
using AI.Enterprise.Models.Configs.PmRules.Import;
using AI.Enterprise.Models.Configs.PmRules.ImportErrors;
using AI.Enterprise.Models.PmRuleVulnTypes;
using AI.Enterprise.PmRulesImport;
using AutoMapper;
using Messages.DataContracts.PmTaint;
using Messages.DataContracts.PmTaint.Files;
using Xunit;

namespace Security.Tests.Mappings;

public class PmRuleProfileTests
{
    private readonly IMapper _mapper = AiprojSettingsFileMapper.Create();

    [Fact]
    public void RulesSplitTheirLanguagesAndTrimWhatClientsSend()
    {
        var userId = Guid.NewGuid();
        var rule = new PmRule
        {
            Id = "r1", Name = "eval", ProgrammingLanguages = ProgrammingLanguages.CSharp | ProgrammingLanguages.Java, ModifiedByUserId = userId,
            VulnerabilityType = new PmRuleVulnType(Guid.NewGuid(), "Injection", PmRuleVulnCreationType.User, "d"),
        };
        var model = _mapper.Map<PmRuleModel>(rule);
        // CSharp | Java is split into one array entry per set flag, in this order.
        Assert.Equal(new[] { ProgrammingLanguages.CSharp, ProgrammingLanguages.Java }, model.ProgrammingLanguages);
        Assert.Equal((userId, "Injection", PmRuleVulnCreationType.User), (model.ModifiedBy.Id, model.VulnerabilityType.Name, model.VulnerabilityType.CreationType));
        // With no modifying user id, ModifiedBy is null rather than an empty user model.
        rule.ModifiedByUserId = null;
        Assert.Null(_mapper.Map<PmRuleModel>(rule).ModifiedBy);

        // This update writes into the existing rule: Name and Value are trimmed, a null
        // ContactInfo overwrites the old one and null languages become None, while Id and
        // VulnerabilityType keep their earlier values.
        _mapper.Map(new PmRuleCreateUpdateModel { Name = " new ", Value = " x ", ContactInfo = null, ProgrammingLanguages = null }, rule);
        Assert.Equal(("r1", "new", "x", null, ProgrammingLanguages.None, "Injection"), (rule.Id, rule.Name, rule.Value, rule.ContactInfo, rule.ProgrammingLanguages, rule.VulnerabilityType.Name));

        rule.ProgrammingLanguages = ProgrammingLanguages.Go | ProgrammingLanguages.Php;
        var file = _mapper.Map<PmRuleFile>(rule);
        Assert.Equal(new[] { ProgrammingLanguages.Go, ProgrammingLanguages.Php }, file.ProgrammingLanguages);
        Assert.Equal("Injection", file.VulnerabilityType.Name);
        // Importing a file builds a new rule whose Id is a fresh GUID string and whose
        // VulnerabilityType is null, even though the file carried one; the language array is
        // joined back into Go | Php.
        var imported = _mapper.Map<PmRule>(file);
        Assert.True(Guid.TryParse(imported.Id, out _));
        Assert.Equal((ProgrammingLanguages.Go | ProgrammingLanguages.Php, null), (imported.ProgrammingLanguages, imported.VulnerabilityType));

        // Every string of the imported file model is trimmed, including the nested vulnerability
        // type's name.
        var fromFile = _mapper.Map<PmRuleFile>(new ImportedPmRuleFileModel { Name = " n ", Description = " d ", FilenameWildcard = " *.cs ", VulnerabilityType = new ImportedPmRuleVulnTypeFileModel { Name = " XSS " } });
        Assert.Equal(("n", "d", "*.cs", "XSS"), (fromFile.Name, fromFile.Description, fromFile.FilenameWildcard, fromFile.VulnerabilityType.Name));

        // The model's ConflictSolution is read back as Solution on the domain settings.
        var settings = _mapper.Map<ImportPmRulesSettings>(new ImportPmRulesSettingsModel { ConflictSolutions = new[] { new ImportConflictSolutionModel { PmRuleId = "r1", ConflictSolution = ImportConflictSolutionType.Replace } } });
        Assert.Equal(("r1", ImportConflictSolutionType.Replace), (settings.ConflictSolutions.Single().PmRuleId, settings.ConflictSolutions.Single().Solution));
        // The conflict holds the file mapped from the rule after the update, so its imported
        // rule's name is "new".
        var conflict = _mapper.Map<PmRuleImportConflictModel>(new PmRuleImportConflict { ImportedPmRule = file, ExistingPmRule = rule });
        Assert.Equal(("new", "r1"), (conflict.ImportedPmRule.Name, conflict.ExistingPmRule.Id));
    }

    [Fact]
    public void TheOlderRuleModelsSplitAndJoinTheLanguagesToo()
    {
        var rule = new PmRule { Id = "r2", ProgrammingLanguages = ProgrammingLanguages.Go | ProgrammingLanguages.Php, ModifiedByUserId = Guid.NewGuid() };
        // The older model is named in full because a type with the same name comes from the
        // PmRules namespace imported above; it too splits the languages and reads ModifiedBy from
        // ModifiedByUserId.
        var model = _mapper.Map<AI.Enterprise.Models.Configs.PmRuleModel>(rule);
        Assert.Equal(new[] { ProgrammingLanguages.Go, ProgrammingLanguages.Php }, model.ProgrammingLanguages);
        Assert.Equal(rule.ModifiedByUserId, model.ModifiedBy.Id);

        _mapper.Map(new AI.Enterprise.Models.Configs.PmRuleCreateUpdateModel { Name = "eval", ProgrammingLanguages = new[] { ProgrammingLanguages.Java } }, rule);
        Assert.Equal(("r2", "eval", ProgrammingLanguages.Java), (rule.Id, rule.Name, rule.ProgrammingLanguages));
    }

    [Fact]
    public void VulnerabilityTypesTakeTheirCreatorAndTrimImportedNames()
    {
        var type = new PmRuleVulnType(Guid.NewGuid(), "Injection", PmRuleVulnCreationType.User, "desc");
        var model = _mapper.Map<PmRuleVulnTypeModel>(type);
        Assert.Equal((type.Id, "Injection", "desc", PmRuleVulnCreationType.User), (model.Id, model.Name, model.Description, model.CreationType));

        // A null description stays null while the name is trimmed.
        var file = _mapper.Map<PmRuleVulnTypeFile>(new ImportedPmRuleVulnTypeFileModel { Name = " SQLi ", Description = null });
        Assert.Equal(("SQLi", null), (file.Name, file.Description));
        Assert.Equal("Injection", _mapper.Map<PmRuleVulnTypeFile>(type).Name);
    }
}
