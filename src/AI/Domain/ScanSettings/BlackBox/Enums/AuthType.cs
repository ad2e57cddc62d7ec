namespace AI.Domain.ScanSettings.BlackBox.Enums
{
    /// <summary>
    /// How the black-box scanner signs in to the site under test.
    /// </summary>
    public enum AuthType
    {
        None,
        Form,
        Http,
        Cookie
    }
}
