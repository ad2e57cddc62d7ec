/*
 * Fixed application identity values: names, folder names, URI scheme, project-name length limit,
 * identifier GUID and default culture.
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
    public const int ProjectNameMaxLength = 255;

    public static Guid Id = new Guid("2cbc9e12-1985-4236-82ca-49cc83991a02");

    /// <summary>
    /// The fixed en-US culture, independent of the machine's current culture settings.
    /// </summary>
    public static CultureInfo DefaultLocale = new CultureInfo("en-US");
}
