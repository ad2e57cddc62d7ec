/*
 * Orders a collection by a list of filter rules, after collapsing duplicates in the input. Each
 * rule in turn picks from the elements no earlier rule claimed, and its picks are appended.
 * Whatever no rule claims goes last, through an overridable ordering hook.
 */
using System.Collections.Generic;
using System.Linq;

using AI.Enterprise.Contracts.Arrangers.FilterRules;

namespace AI.Enterprise.Contracts.Arrangers;

public abstract class BaseArranger<T>
{
    private readonly IReadOnlyCollection<IFilterRule<T>> _rules;

    protected BaseArranger(IReadOnlyCollection<IFilterRule<T>> rules)
    {
        _rules = rules;
    }

    protected virtual IEnumerable<T> OrderNotArrangedByRulesElements(IEnumerable<T> elements) => elements;

    public IReadOnlyCollection<T> Arrange(IEnumerable<T> input)
    {
        var elements = input.ToHashSet();
        var result = new List<T>();
        foreach (IFilterRule<T> rule in _rules)
        {
            // The rule's output is materialized before removal because the rule may lazily
            // enumerate the same set that the loop then modifies.
            List<T> ruleResult = rule.Apply(elements).ToList();
            result.AddRange(ruleResult);
            foreach (T element in ruleResult)
            {
                elements.Remove(element);
            }
        }

        result.AddRange(OrderNotArrangedByRulesElements(elements));

        return result;
    }
}
