namespace AI.Domain.Tags
{
    /// <summary>
    /// A label of a scan agent or project constraint: its kind and its value (for an
    /// <see cref="TagType.Operating_system"/> tag, the agent's operating system).
    /// </summary>
    public class Tag
    {
        public TagType Type { get; set; }

        public string Value { get; set; }
    }
}
