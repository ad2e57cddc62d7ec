/*
 * Extension methods that turn issue descriptions and metadata into API models and back, choosing a
 * converter by IssueType. Each method returns null for null input and looks up its converter in
 * one static table. It throws if the type has no entry there; otherwise the chosen converter does
 * the field mapping.
 */
using System;
using System.Collections.Generic;
using AI.Enterprise.Models.IssueDescription;
using Messages.DataContracts.Description.Abstract;
using Messages.DataContracts.Description.DescriptionValue;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Models.Extensions
{
    public static class IssueDescriptionExtensions
    {
        /// <summary>
        /// One shared instance serves every table entry except Fingerprint.
        /// </summary>
        private static readonly IDescriptionConverter _commonConverter = new CommonDescriptionConverter();
        
        /// <summary>
        /// Any issue type missing from this table makes every method below throw, so a new
        /// IssueType needs an entry here. Only Fingerprint uses the component converter.
        /// </summary>
        private static readonly Dictionary<IssueType, IDescriptionConverter> _modelFillActions = new()
        {
            { IssueType.SAST_Vulnerability, _commonConverter },
            { IssueType.SAST_Vulnerability_Rule, _commonConverter },
            { IssueType.SAST_Vulnerability_Alert, _commonConverter },
            
            { IssueType.Config, _commonConverter },
            { IssueType.PM_Vulnerability, _commonConverter },
            
            { IssueType.Fingerprint, new ComponentDescriptionConverter() },
            { IssueType.DAST_Vulnerability, _commonConverter },
        };


        public static IssueDescriptionModel ToModel(this IssueDescriptionBase description, int localeId)
        {
            if (description == null)
                return null;
            
            // IssueType and Identity are set here so that the reverse methods can find the same
            // converter from the model alone.
            var result = new IssueDescriptionModel{ IssueType = description.IssueType, Identity = description.Key };

            if (!_modelFillActions.TryGetValue(description.IssueType, out var converter))
                throw new Exception($"Can't map value for \"{description.Key}\" description.");

            // The converter copies from the value read through the localeId indexer, and the model
            // itself records no locale.
            converter.FillModelValue(result, description[localeId]);

            return result;
        }

        public static DescriptionBaseValue ToDomainObject(this IssueDescriptionModel model)
        {
            if (model == null)
                return null;

            if (!_modelFillActions.TryGetValue(model.IssueType, out var converter))
                throw new Exception($"Can't map value for \"{model.Identity}\" description.");
                
            return converter.DescriptionToDomainObject(model);
        }

        public static IssueMetadataModel ToModel(this IssueBaseMetadata metadata)
        {
            if (metadata == null)
                return null;
            
            // Level is copied here for every type, because the converters fill only type-specific
            // fields.
            var result = new IssueMetadataModel{ IssueType = metadata.IssueType, Level = metadata.Level, Identity = metadata.Key };
            
            if (!_modelFillActions.TryGetValue(metadata.IssueType, out var converter))
                throw new Exception($"Can't map value for \"{metadata.Key}\" metadata.");
            
            converter.FillMetadataModel(result, metadata);
            
            return result;
        }

        public static IssueBaseMetadata ToDomainObject(this IssueMetadataModel model)
        {
            if (model == null)
                return null;
            
            if (!_modelFillActions.TryGetValue(model.IssueType, out var converter))
                throw new Exception($"Can't map value for \"{model.Identity}\" metadata.");
            
            return converter.MetadataToDomainObject(model);
        }
    }
}
