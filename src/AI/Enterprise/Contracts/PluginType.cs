/*
 * Lists plugin kinds; None is the zero default value.
 */
namespace AI.Enterprise.Contracts;

public enum PluginType
{
    None,
    VsCode,
    IntelliJ
}
