namespace Messages.DataContracts
{
    /// <summary>
    /// Version of one installed component (its type is the component's name), as listed in versions.json.
    /// </summary>
    public class ComponentVersion
    {
        public ComponentVersion(string type, string version)
        {
            Type = type;
            Version = version;
        }

        public string Type { get; }

        public string Version { get; }

        public override string ToString() => $"{Type} {Version}";
    }
}
