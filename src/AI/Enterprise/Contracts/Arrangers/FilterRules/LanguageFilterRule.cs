/*
 * Rule that picks projects whose language value equals the configured one and orders them by name.
 * When no language is configured, it picks nothing.
 */
using AI.Enterprise.Contracts.Model.Project;
using System.Collections.Generic;
using System.Linq;
using Messages.DataContracts.PmTaint;

namespace AI.Enterprise.Contracts.Arrangers.FilterRules
{
    public class LanguageFilterRule : IFilterRule<ProjectWithBaseSourceInfoModel>
    {
        private readonly ProgrammingLanguages? _languages;

        public LanguageFilterRule(ProgrammingLanguages? languages)
        {
            _languages = languages;
        }

        public IEnumerable<ProjectWithBaseSourceInfoModel> Apply(IEnumerable<ProjectWithBaseSourceInfoModel> input) =>
            input
                .Where(project => _languages.HasValue && project.Languages == _languages)
                .OrderBy(x => x.Name);
    }
}
