/*
 * Carries two path strings, the second named PathForWebInf, both null until set.
 */
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class WebInfNotFound : ErrorBase
    {
        public string FileToDecompile { get; set; }

        public string PathForWebInf { get; set; }
    }
}
