/*
 * Pairs a file with an encoding name, both strings; the sole constructor needs both, so no
 * parameterless instance exists.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class EncodingError : ErrorBase
    {
        public EncodingError(string file, string encoding)
        {
            File = file;
            Encoding = encoding;
        }

        public string File { get; set; }

        public string Encoding { get; set; }
    }
}
