namespace AI.Domain.License
{
    /// <summary>
    /// How near the licence is to its end, as sent in LicenseExpirationMessage.
    /// </summary>
    public enum LicenseExpirationLevel
    {
    }
}
