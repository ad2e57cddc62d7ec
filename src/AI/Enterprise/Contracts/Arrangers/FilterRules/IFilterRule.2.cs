/*
 * Selects and orders the subset of input elements that a rule claims.
 */
using System.Collections.Generic;

namespace AI.Enterprise.Contracts.Arrangers.FilterRules;

public interface IFilterRule<T>
{
    IEnumerable<T> Apply(IEnumerable<T> input);
}
