namespace Messages.DataContracts
{
    /// <summary>
    /// Who last updated a project's sources: a user (name and email) or an access token.
    /// </summary>
    public class UpdaterInfo
    {
        public string TokenName { get; set; }

        public string Email { get; set; }

        public string UserName { get; set; }
    }
}
