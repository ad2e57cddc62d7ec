/*
 * Filter rule that claims projects whose Languages value equals the configured one exactly, sorted
 * by name. A null setting claims nothing and leaves every project to later rules.
 */
using System.Collections.Generic;
using System.Linq;

using AI.Enterprise.Contracts.Model.Project;

using Messages.DataContracts.PmTaint;

namespace AI.Enterprise.Contracts.Arrangers.FilterRules;

public class LanguageFilterRule(ProgrammingLanguages? languages) : IFilterRule<ProjectWithBaseSourceInfoModel>
{
    private readonly ProgrammingLanguages? _languages = languages;

    public IEnumerable<ProjectWithBaseSourceInfoModel> Apply(IEnumerable<ProjectWithBaseSourceInfoModel> input)
        => input.Where(project => _languages.HasValue && project.Languages == _languages)
                .OrderBy(x => x.Name);
}
