/*
 * Arranger for projects with source info that sorts the projects no rule picked by name and places
 * them after the rule-picked ones.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Enterprise.Contracts.Arrangers.FilterRules;
using AI.Enterprise.Contracts.Model.Project;

namespace AI.Enterprise.Contracts.Arrangers
{
    public class ProjectWithSourceInfoArranger : BaseArranger<ProjectWithBaseSourceInfoModel>
    {
        public ProjectWithSourceInfoArranger(
            IReadOnlyCollection<IFilterRule<ProjectWithBaseSourceInfoModel>> rules)
            : base(rules)
        {
        }

        /// <summary>
        /// Without this override, the leftovers would keep hash set order.
        /// </summary>
        protected override IEnumerable<ProjectWithBaseSourceInfoModel> OrderNotArrangedByRulesElements(
            IEnumerable<ProjectWithBaseSourceInfoModel> elements) =>
            elements.OrderBy(x => x.Name);
    }
}
