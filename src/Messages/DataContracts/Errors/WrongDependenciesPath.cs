/*
 * Same shape as NotExistDependenciesPath, a ScanAppType plus a path; only the type tells them
 * apart.
 */
using Messages.DataContracts.Enums;
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class WrongDependenciesPath : ErrorBase
    {
        public ScanAppType AppType { get; set; }

        public string Path { get; set; }
    }
}
