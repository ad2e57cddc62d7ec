/*
 * Maps Swagger document names to titles, descriptions and version numbers. A document name is "v"
 * plus a version number. Only "v12" (current), "v11" (previous) and, for titles and descriptions,
 * "private" are recognised; any other name yields an empty string.
 */
namespace AI.Enterprise.Configuration.Extensions.Documentation;

public static class DocumentationConstants
{
    public const string PublicGroupName = "public";
    public const string PrivateGroupName = "private";
    public const string NotificationsGroupName = "notifications";
    public const string NotificationsTitle = "Notifications";

    /// <summary>
    /// Ordinal, case-sensitive comparison.
    /// </summary>
    public static bool IsPrivateApiDocument(this string documentName)
        => PrivateGroupName == documentName;

    public static string GetTitle(this string documentName)
    {
        // For example, "v12" yields "Current API v12".
        var currentApiDocumentName = GetDocumentName("12");
        if (documentName == currentApiDocumentName)
            return $"Current API {currentApiDocumentName}";
        var previousApiDocumentName = GetDocumentName("11");
        if (documentName == previousApiDocumentName)
            return $"Previous API {previousApiDocumentName}";
        if (documentName == PrivateGroupName)
            return $"Current private API";
        // Names such as "public" or "notifications" get an empty title here.
        return string.Empty;
    }

    public static string GetDescription(this string documentName)
    {
        if (documentName == GetDocumentName("12"))
            return "API path is case sensitive. To specify the API version in your request, add v{version} after api/ in the address. For example, api/v12/auth.";
        if (documentName == GetDocumentName("11"))
            return "API path is case sensitive. This API version is out of date. Its support will end after the next update. If you still want to use it, specify the version in the address.";
        if (documentName == PrivateGroupName)
            return "Only for communicating microservices and internal clients";
        return string.Empty;
    }

    /// <summary>
    /// Adds the prefix without validation: "12" becomes "v12", and any input is prefixed the same
    /// way.
    /// </summary>
    public static string GetDocumentName(this string apiVersion)
    {
        return $"v{apiVersion}";
    }

    /// <summary>
    /// Reverses GetDocumentName for the two known versions only; "private" and other names give an
    /// empty string.
    /// </summary>
    public static string GetVersionNumber(this string documentName)
    {
        if (documentName == GetDocumentName("12"))
            return "12";
        if (documentName == GetDocumentName("11"))
            return "11";
        return string.Empty;
    }
}
