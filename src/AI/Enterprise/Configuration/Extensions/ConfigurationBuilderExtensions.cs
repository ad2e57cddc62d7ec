/*
 * Builds layered service configuration: a base JSON file and environment variables, then,
 * depending on the flags in ConfigurationSettings, a local cache file, a Consul key/value source
 * and any extra JSON files. The base sources are built once before the optional ones are added,
 * and the Consul address and token are read from that snapshot through a Configurator. The two
 * Consul overloads chain together, and the one that takes a URL and token does the actual
 * registration.
 */
using AI.Common;
using AI.Enterprise.Configuration.ConfigurationContracts;
using AI.Enterprise.Configuration.Providers;
using Microsoft.Extensions.Configuration;
using System;
using System.IO;
using System.Net.Http;
using Consul;
using Winton.Extensions.Configuration.Consul;
using AI.Common.PathUtils;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Configuration.Extensions;

public static class ConfigurationBuilderExtensions
{
    public const string SettingsFileName = "appsettings";
    /// <summary>
    /// Evaluates to "appsettings.Cache.json".
    /// </summary>
    public static string GetCachedSettingsFileName => $"{SettingsFileName}.Cache.json";

    public static IConfigurationBuilder AddCustomJsonConfiguration(
        this IConfigurationBuilder config,
        ConfigurationSettings confSettings)
    {
        config
            .AddJsonFile("appsettings.json", true, false)
            .AddEnvironmentVariables(); //Переменные окружения имеют максимально высокий приоритет. 
        // Build loads only the sources added so far, so the Consul connection values must come
        // from appsettings.json or environment variables, never from the cache or custom files.
        var serviceConfiguration = config.Build();
        if (confSettings.UseCache)
            AddCacheConfiguration(config);
        if (confSettings.UseConsul)
            AddConsulConfiguration(config, new Configurator(serviceConfiguration));
        // A null list makes the comparison false, so a missing CustomConfigs skips the loop just
        // like an empty one.
        if (confSettings.CustomConfigs?.Count > 0)
            foreach (CustomConfigurationFile file in confSettings.CustomConfigs)
            {
                // Each file is added in list order, after every other source.
                config.AddJsonFile(file.Path, file.IsOptional, file.ReloadOnChange);
            }
        return config;
    }

    public static IConfigurationBuilder AddConsulConfiguration(
        this IConfigurationBuilder config,
        IConfigurator configurator)
    {
        return AddConsulConfiguration(config, configurator.GetConsulUri(), configurator.GetConsulToken());
    }

    public static IConfigurationBuilder AddConsulConfiguration(
        this IConfigurationBuilder config,
        string consulUrl,
        Guid consulToken)
    {
        // With no URL the Consul source is not registered at all and the builder comes back
        // unchanged.
        if (string.IsNullOrEmpty(consulUrl))
            return config;
        // Loads the Consul key "services" as one JSON document.
        config.AddConsul("services", options =>
        {
            options.ConsulHttpClientHandlerOptions = handler =>
            {
                handler.UseProxy = false;
            };
            options.ConsulConfigurationOptions = cco =>
            {
                cco.Address = new Uri(consulUrl);
                // The Guid is written in its default hyphenated form.
                cco.Token = consulToken.ToString();
            };
            // Указываем параметры проверки файла СП
            options.ReloadOnChange = true; //отслеживание файла, чтобы перезагружать по требованию
            // A missing key does not stop the configuration from building.
            options.Optional = true;
            options.OnLoadException = exceptionContext => //в случае ошибки чтения конфигурации ошибка игнорируется и выводится в консоль
            {
                exceptionContext.Ignore = true;
                Console.WriteLine("failed load consul configuration. error:\r\n{0}", exceptionContext.Exception);
            };
            options.Parser = new JsonConfigurationParser(); // указываем что файл СП имеет JSON формат

        });
        return config;
    }

    public static IConfigurationBuilder AddCacheConfiguration(this IConfigurationBuilder config)
    {
        config.AddJsonFile(GetCachedSettingsFileName, true, false);
        return config;
    }
}
