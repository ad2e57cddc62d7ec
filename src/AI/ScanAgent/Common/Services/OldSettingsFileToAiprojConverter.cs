/*
 * Migrates project settings JSON in the old format: the text must deserialize strictly into the
 * old settings type, which is then mapped to the new format and serialized back to JSON. On a
 * mismatch it logs and returns null instead of throwing.
 */
using AI.Common.Interfaces;
using AI.Enterprise.Mappings.Extensions;
using AutoMapper;
using Messages.DataContracts;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace AI.ScanAgent.Common.Services
{
    public class OldSettingsFileToAiprojConverter : IConverter
    {
        private readonly ILogger _logger;
        private readonly IMapper _mapper;

        public OldSettingsFileToAiprojConverter(ILogger logger, IMapper mapper)
        {
            _logger = logger;
            _mapper = mapper;
        }

        public string ConvertToAiproj(string json)
        {
            try
            {
                var settings = new JsonSerializerSettings
                {
                    MissingMemberHandling = MissingMemberHandling.Error,
                };
                var oldSettingsFile = JsonConvert.DeserializeObject<OldSettingsFile>(json, settings);
                // Logged only after the strict parse has succeeded, so the warning appears only
                // for files that match the old format.
                _logger.LogWarning("The configuration file is out of date. Starting the file " +
                                   "migration and attempting to convert the outdated parameters according to the new format");
                return JsonConvert.SerializeObject(oldSettingsFile.ConvertToNewFormat(_mapper));
            }
            catch (JsonSerializationException e)
            {
                _logger.LogDebug(e.Message);
                if (!string.IsNullOrWhiteSpace(e.Path))
                {
                    _logger.LogError($"At least one parameter '{e.Path}' does not match the old format");
                }
            }

            return null;
        }
    }
}
