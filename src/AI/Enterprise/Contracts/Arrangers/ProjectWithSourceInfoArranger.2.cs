/*
 * Arranges projects by the supplied rules, then appends the projects no rule claimed, sorted by
 * name. Both rules shown here also sort their own groups by name.
 */
using System.Collections.Generic;
using System.Linq;

using AI.Enterprise.Contracts.Arrangers.FilterRules;
using AI.Enterprise.Contracts.Model.Project;

namespace AI.Enterprise.Contracts.Arrangers;

public class ProjectWithSourceInfoArranger(IReadOnlyCollection<IFilterRule<ProjectWithBaseSourceInfoModel>> rules)
    : BaseArranger<ProjectWithBaseSourceInfoModel>(rules)
{
    protected override IEnumerable<ProjectWithBaseSourceInfoModel> OrderNotArrangedByRulesElements(IEnumerable<ProjectWithBaseSourceInfoModel> elements)
        => elements.OrderBy(x => x.Name);
}
