namespace AI.Common
{
    /// <summary>
    /// Settings of an inference core.
    /// </summary>
    public enum EnumInferCoreConfigKey
    {
        CPU_ThreadNum
    }
}
