namespace Messages.DataContracts.PmTaint.Files
{
    /// <summary>
    /// The vulnerability type of a rule in a rules file.
    /// </summary>
    public class PmRuleVulnTypeFile
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }
}
