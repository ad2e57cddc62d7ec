using System;
using Messages.DataContracts.Errors.Abstract;

namespace Messages.DataContracts.ScanError.Abstract
{
    /// <summary>
    /// An error of one scan: its kind (<see cref="ErrorType"/>, the name of the payload's class),
    /// its payload, level and message.
    /// </summary>
    public class ScanError
    {
        public Guid Id { get; set; }

        public Guid ScanResultId { get; set; }

        public string ErrorType { get; set; }

        public ErrorBase Error { get; set; }

        public bool IsCritical { get; set; }

        public ErrorLevel Level { get; set; }

        public string Message { get; set; }
    }
}
