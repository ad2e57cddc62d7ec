/*
 * Application-wide constants: display name, Guid identifier, folder names, a scheme string, a
 * 255-character project name limit and en-US culture.
 */
using System;
using System.Globalization;

static class CurrentApplication
{
    public const string Name = "AI Enterprise";
    public static Guid Id = new Guid("2cbc9e12-1985-4236-82ca-49cc83991a02");

    public const string ViewerFolderName = "Viewer";
    public const string AgentFolderName = "Agent";
    public const string Scheme = "ralriro";
    public const int ProjectNameMaxLength = 255;
    public static CultureInfo DefaultLocale = new CultureInfo("en-US");
}
