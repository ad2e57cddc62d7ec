/*
 * Tries each converter in the given order and returns the first non-null result. Later converters
 * are not called after a hit, and if none succeeds, or the list is empty, it throws
 * InvalidSettingsException.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Domain.Exceptions;
using AI.Common.Interfaces;

namespace AI.ScanAgent.Common.Services
{
    public class ConverterComposer : IConverter
    {
        private readonly IReadOnlyCollection<IConverter> _converters;

        public ConverterComposer(params IConverter[] converters)
        {
            _converters = converters;
        }

        public string ConvertToAiproj(string json) =>
            _converters
                .Select(x => x.ConvertToAiproj(json))
                .FirstOrDefault(x => x != null)
            ?? throw new InvalidSettingsException("Invalid project settings");
    }
}
