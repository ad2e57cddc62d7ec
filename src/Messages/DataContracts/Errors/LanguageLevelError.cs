/*
 * Pairs a file with a language level string it flags as unsupported; both come through the sole
 * constructor, so there is no parameterless way to create it.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class LanguageLevelError : ErrorBase
    {
        public LanguageLevelError(string file, string unsupportedLanguageLevel)
        {
            File = file;
            UnsupportedLanguageLevel = unsupportedLanguageLevel;
        }

        public string File { get; set; }

        public string UnsupportedLanguageLevel { get; set; }
    }
}
