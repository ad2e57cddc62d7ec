/*
 * Same single field as CoreRestartExhausted: a ScanAppType, zero-valued until assigned.
 */
using Messages.DataContracts.Enums;
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.Errors
{
    public class UnavailableDownloadDependency : ErrorBase
    {
        public ScanAppType AppType { get; set; }
    }
}
