namespace AI.Common
{
    /// <summary>
    /// Values of the "LiverEchoTexture" description.
    /// </summary>
    public enum EnumDesLiverEchoTextureValue
    {
    }
}
