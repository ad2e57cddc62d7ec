namespace AI.Domain.Configs
{
    /// <summary>
    /// What to do with the imported rule that conflicts with the existing rule <see cref="PmRuleId"/>.
    /// </summary>
    public class ImportConflictSolution
    {
        public string PmRuleId { get; set; }

        public ImportConflictSolutionType Solution { get; set; }
    }
}
