/*
 * Writes the configuration sections a service type uses to a JSON file in the application base
 * directory. Save takes section names from ScopeContainer: every scope type when the service type
 * is None, otherwise the service's scopes without NoCache, with '/' turned into ':'. Each name is
 * cut at its first ':', so "backend/Kestrel" becomes "backend" and that whole top-level section is
 * copied. ConfigSectionToJsonObject copies each section recursively. With onStart set, nothing is
 * written unless Consul passes a connection test.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AI.Common.PathUtils;
using AI.Enterprise.Configuration.Containers;
using AI.Enterprise.Configuration.Helpers;
using AI.Enterprise.Configuration.Providers;

namespace AI.Enterprise.Configuration.Cache;

public class ConfigurationCacheService : IConfigurationCacheService
{
    public void Save(IConfigurator configurator, string fileName, bool onStart = false)
    {
        JObject json = new JObject();

        string[] allSettings;

        ServiceType serviceType = configurator.GetServiceType();
        if (serviceType is ServiceType.None)
        {
            allSettings = ScopeContainer.GetAllScopes()
                .Select(x => x.ToString())
                .ToArray();
        }
        else
        {
            // A section listed twice (authService reads AuthProviders twice) is saved once.
            allSettings = ScopeContainer.GetServiceScopes(serviceType)
                .Where(x => !x.NoCache)
                .Select(x => x.ScopeName.Replace("/", ":"))
                .Distinct()
                .ToArray();
        }

        if (onStart)
        {
            // The async Consul test is waited on synchronously; when it fails, Save returns before
            // the file is opened, so any earlier cache file is kept.
            bool isConsulAvailable = ConsulClientHelper.TestConnectionAsync(configurator).GetAwaiter().GetResult();
            if (!isConsulAvailable)
            {
                return;
            }
        }

        foreach (string section in allSettings)
        {
            string sectionName = section;
            if (section.Contains(":"))
            {
                sectionName = section.Split(':')[0];
            }

            IConfigurationSection configSection = configurator.Configuration.GetSection(sectionName);

            ConfigSectionToJsonObject(configSection, json);
        }

        SystemPath savePath = SystemPathTools.AsPath(AppContext.BaseDirectory);
        savePath = savePath.Append(fileName);

        // FileMode.Create truncates an existing file, so each save replaces the whole cache.
        using var fileStream = savePath.OpenFile(FileMode.Create, FileAccess.Write);
        using var streamWriter = new StreamWriter(fileStream, System.Text.Encoding.UTF8, 1024, leaveOpen: true);
        using var jsonTextWriter = new JsonTextWriter(streamWriter);
        json.WriteTo(jsonTextWriter);
    }

    /// <summary>
    /// Leaves with a non-null Value become string properties; any other section becomes a nested
    /// object of its children, so configuration arrays come out as objects keyed "0", "1" and so
    /// on, and a missing section comes out as an empty object. JObject.Add throws if parentObject
    /// already has a property with the same key.
    /// </summary>
    private void ConfigSectionToJsonObject(IConfigurationSection configSection, JObject parentObject)
    {
        JProperty property = new JProperty(configSection.Key);
        
        if (configSection.Value != null)
        {
            property.Value = configSection.Value;
        }
        else
        {
            JObject childObject = new JObject();
            foreach (IConfigurationSection childSection in configSection.GetChildren())
            {
                ConfigSectionToJsonObject(childSection, childObject);
            }
            property.Value = childObject;
        }
        
        parentObject.Add(property);
    }
}
