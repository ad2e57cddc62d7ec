/*
 * Declares no members; PmRule and PmRuleFile hold it as nullable.
 */
namespace Messages.DataContracts.PmTaint
{
    public enum DataFormat
    {
    }
}
