/*
 * Orders elements by running filter rules in sequence: each rule picks and orders elements from
 * those not yet placed, its picks are appended in turn, and elements no rule picked go last, in an
 * order a subclass may set.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Enterprise.Contracts.Arrangers.FilterRules;

namespace AI.Enterprise.Contracts.Arrangers
{
    public abstract class BaseArranger<T>
    {
        private readonly IReadOnlyCollection<IFilterRule<T>> _rules;

        protected BaseArranger(IReadOnlyCollection<IFilterRule<T>> rules)
        {
            _rules = rules;
        }

        public IReadOnlyCollection<T> Arrange(IEnumerable<T> input)
        {
            // The hash set drops duplicate inputs, so each element appears at most once in the
            // result.
            var notArrangedElements = input.ToHashSet();
            var orderedList = new List<T>();
            foreach (var rule in _rules)
            {
                // ToList fixes the rule's lazy result before the removals below change the set it
                // reads.
                var arrangedList = rule.Apply(notArrangedElements).ToList();
                orderedList.AddRange(arrangedList);
                foreach (var project in arrangedList)
                {
                    notArrangedElements.Remove(project);
                }
            }

            orderedList.AddRange(OrderNotArrangedByRulesElements(notArrangedElements));
            return orderedList;
        }

        protected virtual IEnumerable<T> OrderNotArrangedByRulesElements(IEnumerable<T> elements) =>
            elements;
    }
}
