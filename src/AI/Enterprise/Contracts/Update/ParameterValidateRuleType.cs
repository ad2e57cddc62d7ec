/*
 * Validation rule kinds numbered from 1, so the default value zero matches none of them.
 */
namespace AI.Enterprise.Contracts.Update
{
	public enum ParameterValidateRuleType
	{
		RequiredField = 1,
		Regex = 2,
		Port = 3
	}
}
