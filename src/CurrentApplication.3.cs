/*
 * Holds application-wide values: names, folder names, a scheme, an identifier, a project-name
 * length limit and a default culture.
 */
using System;
using System.Globalization;

internal static class CurrentApplication
{
    public const string Name = "AI Enterprise";
    public const string AgentName = "Agent";
    public const string ViewerFolderName = "Viewer";
    public const string AgentFolderName = "Agent";
    public const string Scheme = "ptai";
    public static Guid Id = new Guid("2CBC9E12-1985-4236-82CA-49CC83991A02");
    public const int ProjectNameMaxLength = 255;
    /// <summary>
    /// Built once, before the class is first used.
    /// </summary>
    public static CultureInfo DefaultLocale = new CultureInfo("en-US");
}
