/*
 * Loads localized string tables that are embedded as manifest resources in an assembly and keyed
 * by language. The constructor scans the resource names once and indexes them by their language
 * suffix. Lookups then match a culture's two-letter language name against that index, open the
 * resource stream and deserialize an LZ4-compressed MessagePack string dictionary. Nothing is
 * cached, so every lookup reads the stream again.
 */
using System.Globalization;
using System.Reflection;
using AI.Localization.Contracts;
using AI.Localization.Providers.Exceptions;
using MessagePack;

namespace AI.Localization.Providers;

public sealed class AssemblyLocalizationResourcesProvider : ILocalizationResourcesProvider<string>
{
    private readonly Assembly _resourceAssembly;
    /// <summary>
    /// Maps the upper-cased language suffix to the full manifest resource name, with
    /// case-insensitive keys. The constructor fills it once and it is only read afterwards.
    /// </summary>
    private readonly IReadOnlyDictionary<string, string> _availableResources;

    public AssemblyLocalizationResourcesProvider(Assembly resourceAssembly, string relativePath = "LOCALEBIN")
    {
        _resourceAssembly = resourceAssembly ?? throw new ArgumentNullException(nameof(resourceAssembly));
        _availableResources = GetAvailableResources(resourceAssembly, relativePath);
    }

    public IReadOnlyCollection<CultureInfo> GetAvailableResourceCultures()
    {
        // Keys pass through ToLocale, so EN and RU become en-US and ru-RU, and any other suffix
        // goes to CultureInfo as written.
        return _availableResources.Select(x => new CultureInfo(ToLocale(x.Key))).ToArray();
    }

    public IReadOnlyDictionary<string, string> GetResources(CultureInfo culture)
    {
        // Only the language part is matched, so ru-RU and ru both find the RU entry.
        if (_availableResources.TryGetValue(culture.TwoLetterISOLanguageName, out var resourceName))
        {
            using var resultStream = _resourceAssembly.GetManifestResourceStream(resourceName);
            if (resultStream == null)
            {
                throw new LocalizationException($"failed load localization resources for '{culture}' culture");
            }
            
            // The resources must have been written with the same LZ4 block option. Deserialization
            // errors propagate here, unlike in TryGetResources.
            return MessagePackSerializer.Deserialize<IReadOnlyDictionary<string, string>>(resultStream, MessagePackSerializer.DefaultOptions.WithCompression(MessagePackCompression.Lz4Block));
        }

        throw new LocalizationException($"failed load localization resources for '{culture}' culture");
    }

    public bool TryGetResources(CultureInfo culture, out IReadOnlyDictionary<string, string>? resources)
    {
        resources = null;
        
        if (!_availableResources.TryGetValue(culture.TwoLetterISOLanguageName, out var resourceName))
        {
            return false;
        }

        try
        {
            using var resultStream = _resourceAssembly.GetManifestResourceStream(resourceName);
            if (resultStream == null)
            {
                return false;
            }
            
            resources = MessagePackSerializer.Deserialize<IReadOnlyDictionary<string, string>>(
                resultStream, MessagePackSerializer.DefaultOptions.WithCompression(MessagePackCompression.Lz4Block));
            
            return true;
        }
        catch (Exception)
        {
            // Any failure, including unreadable data, is reported as false instead of thrown.
            return false;
        }
    }
    
    internal static string ToLocale(string langId) => langId switch
    {
        "EN" => "en-US",
        "RU" => "ru-RU",
        _ => langId
    };

    private IReadOnlyDictionary<string, string> GetAvailableResources(Assembly resourceAssembly, string relativePath)
    {
        if (!string.IsNullOrWhiteSpace(relativePath))
        {
            relativePath = $"{relativePath}.";
        }

        var availableResources = new Dictionary<string, string>(2, StringComparer.OrdinalIgnoreCase);
        // Example: module AI.Texts.dll with relativePath LOCALEBIN gives the prefix
        // AI.Texts.Resources.LOCALEBIN., so the resource AI.Texts.Resources.LOCALEBIN.en yields
        // the key EN.
        var resourceNamePrefix = $"{Path.GetFileNameWithoutExtension(resourceAssembly.ManifestModule.Name)}.Resources.{relativePath}";
        
        foreach (var resourceName in resourceAssembly.GetManifestResourceNames().Where(x => x.StartsWith(resourceNamePrefix)))
        {
            var lang = resourceName[resourceNamePrefix.Length..];
            
            // A later name that upper-cases to the same key replaces the earlier one.
            availableResources[lang.ToUpper()] = resourceName;
        }
        
        return availableResources;
    }
}
