using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace AI.ScanAgent.Common.Interfaces
{
    /// <summary>
    /// Pipeline for .aiproj settings: parse, check the version, convert older versions, and
    /// validate against the schema.
    /// </summary>
    public interface ISettingsFileService
    {
        /// <summary>
        /// Parse settings from json
        /// </summary>
        /// <exception cref="Exceptions.InvalidSettingsException"/>
        JObject ParseJson(string json);

        /// <summary>
        /// Checks if given json version is actual
        /// </summary>
        /// <returns><value>true</value> if json version is actual; <value>false</value> - in case if json version is not actual and required to map </returns>
        /// <exception cref="Exceptions.InvalidProjectSettingsVersionException">Version is not valid</exception>
        bool IsCurrentVersion(JObject jSettings);

        /// <summary>
        /// Convert old json settings structure to the actual settings json structure
        /// </summary>
        /// <returns>Json in actual settings json structure</returns>
        JObject ConvertToCurrentVersion(JObject jSettings);

        /// <summary>
        /// Validate Aiproj by json schema
        /// </summary>
        /// <exception cref="Exceptions.InvalidSettingsException">Settings has invalid structure</exception>
        Task ValidateSettingsFileAsync(string json);
    }   
}
