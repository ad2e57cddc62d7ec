namespace Messages.DataContracts
{
    /// <summary>
    /// Version of one installed component, as listed in versions.json.
    /// </summary>
    public class ComponentVersion
    {
        public ComponentVersion(string name, string version)
        {
            Name = name;
            Version = version;
        }

        public string Name { get; }

        public string Version { get; }

        public override string ToString() => $"{Name} {Version}";
    }
}
