/*
 * Wraps a single SAST rule held as its raw string text.
 */
namespace AI.Enterprise.Models.Configs
{
    public sealed class SastRuleModel
    {
        public string Rule { get; set; }
    }
}
