/*
 * Choice for a conflicting imported rule: skip it, or replace the existing.
 */
namespace AI.Domain.Configs
{
    public enum ImportConflictSolutionType
    {
        Skip,
        Replace
    }
}
