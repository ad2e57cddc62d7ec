namespace Messages.Common
{
    /// <summary>
    /// Progress of a long operation: its stage, an optional sub-stage and a percentage.
    /// </summary>
    public class Progress
    {
        public string Stage { get; set; }

        public string SubStage { get; set; }

        public byte Value { get; set; }
    }
}
