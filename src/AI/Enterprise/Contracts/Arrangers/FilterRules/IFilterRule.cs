/*
 * Contract for a rule that selects a subset of its input and returns it in some order.
 */
using System.Collections.Generic;

namespace AI.Enterprise.Contracts.Arrangers.FilterRules
{
    public interface IFilterRule<T>
    {
        IEnumerable<T> Apply(IEnumerable<T> input);
    }
}
